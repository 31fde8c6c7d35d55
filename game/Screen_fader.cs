/*
 * After OnFadeIN, draws a full-screen black overlay whose alpha rises with frame time up to 1;
 * before the call nothing is drawn.
 */
using UnityEngine;

[System.Serializable]
public class Screen_fader : MonoBehaviour
{
	private bool pFade;
	private float pAlpha;

	public void OnFadeIN ()
	{
		pFade = true;
	}

	void Update ()
	{
		// Fully black one second after OnFadeIN.
		if (pFade)
			pAlpha = Mathf.Min(pAlpha + Time.deltaTime, 1f);
	}

	void OnGUI ()
	{
		if (!pFade)
			return;
		GUI.color = new Color(0, 0, 0, pAlpha);
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Texture2D.whiteTexture);
		GUI.color = Color.white;
	}
}
