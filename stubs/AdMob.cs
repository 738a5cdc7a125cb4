// Stand-in for the AdMob ad plug-in: no network and no ads of its own. It answers a request a frame
// later, as the SDK's callbacks do, and writes to the log what it shows.
using System;
using UnityEngine;

public static class AdMob
{
	/// <summary>
	/// The host's part: false makes every request fail, as when the network has no ad to give.
	/// </summary>
	public static bool fill = true;
	static bool loaded;

	public static event Action interstitialReceivedAdEvent;
	public static event Action<string> interstitialFailedToReceiveAdEvent;

	public static void requestInterstital(string adUnitId, string testDeviceId)
	{
		Debug.Log("AdMob: requesting an interstitial for " + adUnitId);
		Player.Later(delegate
		{
			loaded = fill;
			if (fill) interstitialReceivedAdEvent?.Invoke();
			else interstitialFailedToReceiveAdEvent?.Invoke("No fill");
		});
	}

	public static void displayInterstital()
	{
		Debug.Log(loaded ? "AdMob: interstitial shown" : "AdMob: no interstitial loaded");
		loaded = false;
	}
}
