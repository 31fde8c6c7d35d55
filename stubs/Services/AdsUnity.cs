// Stand-in for the Unity Ads service on objAdsUnity: keeps whether its ad was shown and prints it.
using UnityEngine;

public class AdsUnity : MonoBehaviour
{
	public bool isShown;

	void ViewAdsUnity()
	{
		isShown = true;
		print("Unity ad shown");
	}
}
