// Stand-in for the sign-in service's profile window on ExampleWindowProfile: sign-in is not available here.
using UnityEngine;

/// <summary>
/// StartProfile shows a sign-in-unavailable screen; BACK hides it and sends ExitCoinsMenu.
/// </summary>
public class ProfileWindow : MonoBehaviour
{
	public bool isVisible;

	void StartProfile()
	{
		isVisible = true;
	}

	void OnGUI()
	{
		if (!isVisible)
			return;
		GUI.Box(new Rect(0, 0, Screen.width, Screen.height), "Profile");
		GUILayout.BeginArea(new Rect(Screen.width * 0.05f, Screen.height * 0.1f, Screen.width * 0.9f, Screen.height * 0.1f));
		GUILayout.Label("Sign-in is not available.");
		GUILayout.EndArea();
		if (GUI.Button(new Rect(Screen.width * 0.05f, Screen.height * 0.88f, Screen.width * 0.2f, Screen.height * 0.08f), "BACK"))
		{
			isVisible = false;
			GameObject.Find("0MENU_SCRIPT_ROOT").SendMessage("ExitCoinsMenu");
		}
	}
}
