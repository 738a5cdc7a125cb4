/*
 * Static facade that reads XML config files into PlayerPrefs, drives two interstitial ad networks
 * and Chartboost rewarded video, and tracks each network's cache state in static flags. Init must
 * run first. It creates a persistent host object, loads the default config and then the
 * platform-specific one, and only then wires the network events, because the app IDs come from
 * that config. Callers pair CacheAd with ShowAd and CacheRewardedVideo with ShowRewardedVideo. The
 * networks' callbacks set the loading and haveAd flags that HasAd and HasRewardedVideo report.
 * Game code learns about rewards and the end of a video through the static events.
 */
using System;
using System.Xml.Linq;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using com.pygmymonkey.tools;

public class ExlAPI : MonoBehaviour
{
	
	/// <summary>
	/// AdMob interstitial state: loading is set when a request is sent and haveAd when the received
	/// event fires. Both are cleared on failure or after showing.
	/// </summary>
	static bool admob_loading = false;
	static bool admob_haveAd = false;
	
	/// <summary>
	/// Chartboost interstitial state for the "None" location, updated in the same way by the
	/// Chartboost cache callbacks.
	/// </summary>
	static bool cb_loading = false;
	static bool cb_haveAd = false;
	
	/// <summary>
	/// Chartboost rewarded video state for the "VideoSpot" location.
	/// </summary>
	static bool cbvid_loading = false;
	static bool cbvid_haveAd = false;

	/// <summary>
	/// Set once the "Quit" location interstitial has cached. QuitApp uses it to choose between
	/// showing that ad and quitting at once.
	/// </summary>
	static bool haveQuitAd = false;
	
	/// <summary>
	/// True from just before ShowRewardedVideo hands off to Chartboost until the video finishes or
	/// completes.
	/// </summary>
	static bool isRewardedVideoActive = false;
	
	static string admob_id;
	
	static string cb_id;
	static string cb_sign;
	
	private static ExlAPI _instance;
	
	static bool initDone = false;
	public static void Init()
	{
		// Repeat calls return here, so the host object and the event handlers are set up only
		// once.
		if(initDone)
		{
			return ;
		}
		
		
		GameObject gameParentObject = new GameObject();
		gameParentObject.name = "ExlAPI";
		
		_instance = gameParentObject.AddComponent<ExlAPI>();

		// Config must be loaded before InitIntegrations, because that method reads the ad network
		// IDs from it.
		LoadConfiguration();

		InitIntegrations();
		
		DontDestroyOnLoad(gameParentObject);
		
		
		initDone = true;
	}
	
	public static bool IsInitDone()
	{
		return initDone;
	}
	
	/// <summary>
	/// Precache Interstitial Ad
	/// </summary>
	public static void CacheAd()
	{
		// Chartboost takes priority whenever its app ID is configured. AdMob is requested here
		// only when no Chartboost ID is set.
		if(!string.IsNullOrEmpty(cb_id))
		{
			if(!cb_haveAd || !cb_loading || !admob_haveAd || !admob_loading)
			{
				Chartboost.cacheInterstitial("None");
				cb_loading = true;
			}
		}
		else if(!string.IsNullOrEmpty(admob_id))
		{
			if(!admob_haveAd || !admob_loading)
			{
				Debug.Log("CacheAd");
				AdMob.requestInterstital(admob_id,admob_id);
				admob_loading = true;
			}
		}
	}
	/// <summary>
	/// Show Precached Ad. An Ad will show only after a CacheAd Call. afterwards a new Ad must be requested with CacheAd().
	/// </summary>
	public static void ShowAd()
	{
		// Does nothing until a cache callback has reported an ad.
		if(!HasAd()) return ;
		// Chartboost is preferred when both networks hold an ad. The flags are cleared, so a new
		// CacheAd is needed before the next show.
		if(cb_haveAd)
		{
			Chartboost.showInterstitial("None");
			cb_haveAd = false;
			cb_loading = false;
		}
		else if(admob_haveAd)
		{
			AdMob.displayInterstital();
			admob_haveAd = false;
			admob_loading = false;
		}
	}
	/// <summary>
	/// Has showable Ad
	/// </summary>
	/// <returns><c>true</c> if this instance has ad; otherwise, <c>false</c>.</returns>
	public static bool HasAd()
	{
		return admob_haveAd || cb_haveAd;
	}
	/// <summary>
	/// Precache RewardedVideo Ad. An Ad will can be shown only after a CacheRewardedVideo Call.
	/// </summary>
	public static void CacheRewardedVideo()
	{
		
		// Only Chartboost serves rewarded video. Without a Chartboost ID this does nothing, and
		// HasRewardedVideo stays false.
		if(!string.IsNullOrEmpty(cb_id))
		{
			if(!cbvid_haveAd || !cbvid_loading)
			{
			    Debug.Log("CacheVideoAd");
				Chartboost.cacheRewardedVideo("VideoSpot");
				cbvid_loading = true;
			}
		}
	}
	/// <summary>
	/// Only when RewardedVideo currently playing
	/// </summary>
	/// <returns><c>true</c> if this instance is rewarded video playing; otherwise, <c>false</c>.</returns>
	public static bool IsRewardedVideoPlaying()
	{
		return isRewardedVideoActive;
	}
	/// <summary>
	/// Has showable RewardedVideoAd
	/// </summary>
	/// <returns><c>true</c> if this instance has rewarded video; otherwise, <c>false</c>.</returns>
	public static bool HasRewardedVideo()
	{
		return cbvid_haveAd;
	}
	/// <summary>
	/// Show RewardedVideo. Only possible after cache call
	/// </summary>
	public static void ShowRewardedVideo()
	{
		if(!HasRewardedVideo()) return ;
		
		if(!string.IsNullOrEmpty(cb_id))
		{
		    Debug.Log("ShowVideoAd");
			// Subscribers are told before the video starts. The playing flag is raised before the
			// show call, so IsRewardedVideoPlaying is already true while it runs.
			if (OnShowRewardedVideo != null) OnShowRewardedVideo();	
			isRewardedVideoActive = true;
			Chartboost.showRewardedVideo("VideoSpot");
			cbvid_haveAd = false;
			cbvid_loading = false;
		}
	}
	
	
	/// <summary>
	/// Raised with the reward amount Chartboost reports when a rewarded video completes.
	/// </summary>
	public static event Action<int> OnReward;
	public static event Action OnShowRewardedVideo;	
	/// <summary>
	/// When the quit interstitial is shown, the app closes later from the
	/// didFinishInterstitialEvent handler, unless the user clicked the ad.
	/// </summary>
	public static void QuitApp()
	{
		// Show Quit Interstitial if available
		if(haveQuitAd)
		{
			Chartboost.showInterstitial("Quit");
		}
		else
		{
			// call quit normally if no quit ad is available
			Application.Quit();
		}
	}

	void QuitWithDelay(float delay)
	{
		// WaitForSeconds runs on scaled time, so a time scale of 0 would stop the delay from ever
		// ending.
		Time.timeScale = 1.0f;
		StartCoroutine(_QuitWithDelay(delay));
	}
	IEnumerator _QuitWithDelay(float delay)
	{
		yield return new WaitForSeconds(delay);
		Application.Quit();
	}
	
	
	public static bool HasGetMoreGames()
	{
		return GetConfig("sys.gmg", string.Empty).Length > 0;
	}
	public static void ShowGetMoreGames()
	{
		string gmg = GetConfig("sys.gmg", string.Empty);
		if(!string.IsNullOrEmpty(gmg))
		{
			// The value "chartboost", in any letter case, selects Chartboost's more-apps page. Any
			// other non-empty value is opened as a URL.
			if(gmg.ToLower() == "chartboost")
			{
				Chartboost.showMoreApps("None");
			}
			else
			{
				Application.OpenURL(GetConfig("sys.gmg", string.Empty));
			}
		}
	}
	// config api
	public static string GetConfig(string name, string def)
	{
	    // All config keys live in PlayerPrefs under the "_exl." prefix.
	    return PlayerPrefs.GetString("_exl."+name, def);	
	}
	
	public static int GetConfigInt(string name, int def)
	{
		// The default is passed as text, so a missing key converts back to def. A value such as
		// "abc" (FormatException) or "99999999999" (OverflowException) also yields def.
		string val = GetConfig(name, string.Empty+def);
		int result = def;
		try {
			result = Convert.ToInt32(val);
		} catch (OverflowException) {
			result = def;
		} 
		catch (FormatException) {
			result = def;
		}
		return result;
	}
	
	public static void SetConfig(string name, string val)
	{
		PlayerPrefs.SetString("_exl."+name, val);
	}
	
	
	
	private static void InitIntegrations()
	{
		admob_id = GetConfig("sys.admob-appid", string.Empty);
		
		cb_id = GetConfig("sys.chartboost-appid", string.Empty);
		cb_sign = GetConfig("sys.chartboost-signature", string.Empty);
		
		// AdMob
		AdMob.interstitialReceivedAdEvent += () => {
			admob_haveAd = true;
			admob_loading = false;
		};
			AdMob.interstitialFailedToReceiveAdEvent += (string error) => {
			admob_haveAd = false;
			admob_loading = false;
		};
		// ChartBoost
		
		if(!string.IsNullOrEmpty(cb_id) && !string.IsNullOrEmpty(cb_sign))
		{
			Chartboost.init(cb_id, cb_sign,cb_id, cb_sign, true);
			Chartboost.didCacheInterstitialEvent += (string location) => {
				// The quit ad is tracked apart from the regular interstitial, so caching it does
				// not make HasAd true.
				if(location == "Quit")
				{
					haveQuitAd = true;
				}
				else
				{
					cb_haveAd = true;
					cb_loading = false;
				}

			};
			Chartboost.didFailToCacheInterstitialEvent += (string location, string error) => {
				cb_haveAd = false;
				cb_loading = false;

				// When Chartboost cannot supply an interstitial, an AdMob request is made as a
				// fallback, so HasAd can still become true.
				if(!string.IsNullOrEmpty(admob_id) && (!admob_haveAd || !admob_loading))
				{
					AdMob.requestInterstital(admob_id,admob_id);
					admob_loading = true;
				}
			};

			Chartboost.didFinishInterstitialEvent += (string location, string reason) => {
				// Closing the quit ad, rather than clicking it, completes the app quit.
				if(location=="Quit" && reason != "click")
				{
					Application.Quit();
				}
			};

			//rewarded video ---
			Chartboost.didCacheRewardedVideoEvent += (string location) => {
				
				cbvid_haveAd = true;
				cbvid_loading = false;
			};
			Chartboost.didFailToLoadRewardedVideoEvent += (string location, string error) => {
				cbvid_haveAd = false;
				cbvid_loading = false;
			};
			
			// Both finish and complete clear the playing flag. OnExitRewardedVideo receives
			// Chartboost's reason string.
			Chartboost.didFinishRewardedVideoEvent += (string location, string reason) => {
				isRewardedVideoActive = false;
				if (OnExitRewardedVideo != null) OnExitRewardedVideo(reason);
			};
			
			Chartboost.didCompleteRewardedVideoEvent += (int reward) => {
				isRewardedVideoActive = false;
				if (OnReward != null) OnReward(reward);
			};

			ChartboostAndroid.setImpressionsUseActivities(true);
			// The quit interstitial is cached right away so that QuitApp can show it later.
			Chartboost.cacheInterstitial("Quit");

		
			if(GetConfig("sys.gmg", string.Empty).ToLower() == "chartboost")
			{
				Chartboost.cacheMoreApps("None");
			}
		}
	}
	
	
	
	/// <summary>
	/// Reads a TextAsset from Resources shaped as root &gt; config &gt; prop elements, each with
	/// name and value attributes, and writes every prop into PlayerPrefs through SetConfig. A
	/// missing file only logs a warning. Props lacking either attribute are skipped.
	/// </summary>
	private static void LoadConfig(string respath)
	{
		var textFile = Resources.Load(respath) as TextAsset;
		if(textFile == null)
		{
			Debug.LogWarning("Config file not found: "+respath);
			return ;
		}
		var xmlString = textFile.ToString();
		var xDocument = XDocument.Parse(xmlString);
		if(xDocument != null)
		{
			var root = xDocument.Root;
			
			var config = root.Element("config"); 
			if(config != null)
			{
				var props = config.Elements("prop");
				if(props != null)
				{
					foreach(var p in props)
					{
						if(p.Attributes() != null)
						{
							var nameProp = p.Attribute("name");
							var valueProp = p.Attribute("value");
							
							if(nameProp != null && valueProp != null)
							{
								SetConfig(nameProp.Value, valueProp.Value);
							}
						}
						
					}
				}
				
				Debug.Log("Config file loaded: "+respath);
			}
		}
	}
	
	private static void LoadConfiguration() {
		// First load default config then the platform specific one
		LoadConfig("Config/Default");
		// The platform file is loaded second, so its props overwrite default values that have the
		// same name.
		LoadConfig("Config/"+AppParameters.Get.platformType+"/"+AppParameters.Get.distributionPlatform);
	}
	
	
	public static event Action<string> OnExitRewardedVideo;
	
}
