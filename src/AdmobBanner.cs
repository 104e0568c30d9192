/*
 * Passes the inspector-set publisher id, test device code and refresh rate to
 * AdBannerObserver.Initialize once, when the component starts.
 */
using System;
using UnityEngine;

[System.Serializable]
public class AdmobBanner : MonoBehaviour
{
	public string publisherId;
	public float refreshRate;
	public string testDevice;
	public AdmobBanner()
	{
		this.publisherId = "YOUR_ADMOB_PUBLISHER_ID";
		this.refreshRate = 60f;
		this.testDevice = "test_device_code_here";
	}

	public virtual void Start()
	{
		AdBannerObserver.Initialize(this.publisherId, this.testDevice, this.refreshRate);
	}
}
