// Stand-in for the ad plugin's banner observer: an ad service is not rebuilt; this logs what it is handed.
using UnityEngine;

public class AdBannerObserver
{
	public static void Initialize(string publisherId, string testDevice, float refreshRate)
	{
		Debug.Log("AdBannerObserver.Initialize: publisher " + publisherId + ", test device " + testDevice + ", refresh " + refreshRate + " s");
	}
}
