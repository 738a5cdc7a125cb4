// Stand-in for the Chartboost ad SDK (Chartboost, ChartboostAndroid): no network and no ads of its
// own. It answers a frame later, as the SDK's callbacks do, and writes to the log what it shows.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Chartboost
{
	/// <summary>
	/// The host's part: false makes every cache request fail, as when the network has no ad to give.
	/// </summary>
	public static bool fill = true;
	/// <summary>
	/// The host's part: true makes the viewer click what is shown instead of closing it.
	/// </summary>
	public static bool viewerClicks;
	/// <summary>
	/// The host's part: what a watched rewarded video grants, as the publisher set it up.
	/// </summary>
	public static int reward = 10;
	static readonly HashSet<string> cached = new HashSet<string>();

	public static event Action<string> didCacheInterstitialEvent;
	public static event Action<string, string> didFailToCacheInterstitialEvent;
	public static event Action<string, string> didFinishInterstitialEvent;
	public static event Action<string> didCacheRewardedVideoEvent;
	public static event Action<string, string> didFailToLoadRewardedVideoEvent;
	public static event Action<string, string> didFinishRewardedVideoEvent;
	public static event Action<int> didCompleteRewardedVideoEvent;

	public static void init(string appId, string appSignature, string iosAppId, string iosAppSignature, bool autoCache)
	{
		Debug.Log("Chartboost: started for app " + appId);
	}

	public static void cacheInterstitial(string location)
	{
		Cache("interstitial", location, l => didCacheInterstitialEvent?.Invoke(l), (l, e) => didFailToCacheInterstitialEvent?.Invoke(l, e));
	}

	public static void cacheRewardedVideo(string location)
	{
		Cache("rewarded video", location, l => didCacheRewardedVideoEvent?.Invoke(l), (l, e) => didFailToLoadRewardedVideoEvent?.Invoke(l, e));
	}

	public static void cacheMoreApps(string location)
	{
		Cache("more apps", location, l => { }, (l, e) => { });
	}

	static void Cache(string kind, string location, Action<string> cachedEvent, Action<string, string> failedEvent)
	{
		Debug.Log("Chartboost: caching " + kind + " at " + location);
		Player.Later(delegate
		{
			if (!fill)
			{
				failedEvent(location, "No ad found");
				return;
			}
			cached.Add(kind + location);
			cachedEvent(location);
		});
	}

	public static void showInterstitial(string location)
	{
		if (!Show("interstitial", location)) return;
		Player.Later(() => didFinishInterstitialEvent?.Invoke(location, viewerClicks ? "click" : "close"));
	}

	public static void showRewardedVideo(string location)
	{
		if (!Show("rewarded video", location)) return;
		Player.Later(delegate
		{
			didCompleteRewardedVideoEvent?.Invoke(reward);
			didFinishRewardedVideoEvent?.Invoke(location, viewerClicks ? "click" : "close");
		});
	}

	public static void showMoreApps(string location)
	{
		Debug.Log("Chartboost: more apps shown at " + location);
	}

	/// <summary>
	/// Showing uses up what was cached at that location.
	/// </summary>
	static bool Show(string kind, string location)
	{
		bool have = cached.Remove(kind + location);
		Debug.Log("Chartboost: " + (have ? kind + " shown at " : "no " + kind + " cached at ") + location);
		return have;
	}
}

public static class ChartboostAndroid
{
	public static void setImpressionsUseActivities(bool useActivities)
	{
		// Android activities have no counterpart here.
	}
}
