// Stand-in for the banner ad service on objAds: keeps whether the banner is shown and prints it.
using UnityEngine;

public class AdsBanner : MonoBehaviour
{
	public bool isShown;

	void Show()
	{
		isShown = true;
		print("Banner ad shown");
	}

	void Hide()
	{
		isShown = false;
		print("Banner ad hidden");
	}
}
