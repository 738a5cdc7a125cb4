/*
 * Tests the ad and config library by stepping a simulated engine loop frame by frame. The shared
 * fixture runs the splash scene once per test class. Each test's constructor makes both ad
 * networks fill, shows every cached interstitial and the rewarded video, and advances a frame, so
 * no ad state carries over. Tests then cache, call Player.Frame and assert on ExlAPI state and on
 * the captured log. Static settings such as fill, viewerClicks and the sys.gmg config persist
 * across tests, so the constructor or the test itself resets them.
 */
using System;
using RALTADOR.ExtendedLibrary;
using UnityEngine;
using Xunit;

/// <summary>
/// Starts the game as the splash scene does: InitExLib initialises ExlAPI, which happens once per
/// process, and waits for an ad before it loads the menu.
/// </summary>
public class SplashFixture
{
	/// <summary>
	/// Seconds from adding InitExLib until the menu loaded; about 10 if the loop below gave up.
	/// </summary>
	public readonly float secondsToMenu;

	public SplashFixture()
	{
		Application.LoadLevel("splash");
		Player.Frame();
		// Initialisation runs on later frames, so the loop below steps frames until the menu
		// loads, for at most 10 seconds.
		new GameObject().AddComponent<InitExLib>();
		float start = Time.time;
		while (Application.loadedLevelName != "menu" && Time.time < start + 10) Player.Frame();
		secondsToMenu = Time.time - start;
	}
}

public class ExlApiTests : SceneTest, IClassFixture<SplashFixture>
{
	readonly SplashFixture splash;

	public ExlApiTests(SplashFixture splash)
	{
		this.splash = splash;
		Chartboost.fill = AdMob.fill = true;
		Chartboost.viewerClicks = false;
		while (ExlAPI.HasAd()) ExlAPI.ShowAd();
		// Showing the rewarded video and stepping one frame ends its playback, as the
		// rewarded-video test shows.
		ExlAPI.ShowRewardedVideo();
		Player.Frame();
	}

	[Fact]
	public void InitExLibLoadsTheMenuOnceAnAdIsCached()
	{
		Assert.True(ExlAPI.IsInitDone());
		// A value near 10 here means the fixture timed out rather than reaching the menu.
		Assert.InRange(splash.secondsToMenu, 0.9f, 1.2f);
	}

	[Fact]
	public void ConfigLoadsDefaultThenThePlatformFile()
	{
		Assert.Equal("chartboost-app-id", ExlAPI.GetConfig("sys.chartboost-appid", null));
		Assert.Equal("platform-admob-id", ExlAPI.GetConfig("sys.admob-appid", null));
		Assert.Equal(3, ExlAPI.GetConfigInt("test.count", 0));
		// sys.gmg holds the non-integer "chartboost" (restored at the end of the more-games test),
		// so the fallback 7 comes back, as it does for the missing key below.
		Assert.Equal(7, ExlAPI.GetConfigInt("sys.gmg", 7));
		Assert.Equal(7, ExlAPI.GetConfigInt("test.absent", 7));
	}

	[Fact]
	public void InterstitialShowsFromChartboostOrFallsBackToAdMob()
	{
		ExlAPI.CacheAd();
		Player.Frame();
		Assert.True(ExlAPI.HasAd());
		ExlAPI.ShowAd();
		Assert.False(ExlAPI.HasAd());
		Assert.Contains("Chartboost: interstitial shown at None", log.ToString());
		// With Chartboost not filling, no ad is ready after one frame; the AdMob fallback has it
		// after the second.
		Chartboost.fill = false;
		ExlAPI.CacheAd();
		Player.Frame();
		Assert.False(ExlAPI.HasAd());
		Player.Frame();
		Assert.True(ExlAPI.HasAd());
		ExlAPI.ShowAd();
		Assert.False(ExlAPI.HasAd());
		Assert.Contains("AdMob: interstitial shown", log.ToString());
	}

	[Fact]
	public void RewardedVideoPlaysThenRewardsAndExits()
	{
		bool shown = false;
		int reward = 0;
		string exit = null;
		Action onShow = () => shown = true;
		Action<int> onReward = amount => reward = amount;
		Action<string> onExit = reason => exit = reason;
		ExlAPI.OnShowRewardedVideo += onShow;
		ExlAPI.OnReward += onReward;
		ExlAPI.OnExitRewardedVideo += onExit;
		ExlAPI.CacheRewardedVideo();
		Player.Frame();
		Assert.True(ExlAPI.HasRewardedVideo());
		ExlAPI.ShowRewardedVideo();
		// The show event fires inside ShowRewardedVideo; the reward and the "close" exit arrive
		// only on the next frame.
		Assert.True(shown);
		Assert.True(ExlAPI.IsRewardedVideoPlaying());
		Assert.False(ExlAPI.HasRewardedVideo());
		Player.Frame();
		Assert.False(ExlAPI.IsRewardedVideoPlaying());
		Assert.Equal(Chartboost.reward, reward);
		Assert.Equal("close", exit);
		// The events are static; without unsubscribing, these handlers would run when a later
		// constructor shows its video.
		ExlAPI.OnShowRewardedVideo -= onShow;
		ExlAPI.OnReward -= onReward;
		ExlAPI.OnExitRewardedVideo -= onExit;
	}

	[Fact]
	public void QuitShowsTheQuitAdAndQuitsOnceItIsClosedNotClicked()
	{
		// While the viewer clicks the quit ad, QuitApp shows it but does not quit.
		Chartboost.viewerClicks = true;
		Chartboost.cacheInterstitial("Quit");
		Player.Frame();
		ExlAPI.QuitApp();
		Player.Frame();
		Assert.Contains("Chartboost: interstitial shown at Quit", log.ToString());
		Assert.False(Player.quit);
		Chartboost.viewerClicks = false;
		Chartboost.cacheInterstitial("Quit");
		// After Escape, quitting waits one more frame for the closed ad.
		Make().AddComponent<GoBack>();
		Player.PressKey(KeyCode.Escape);
		Player.Frame();
		Assert.False(Player.quit);
		Player.Frame();
		Assert.True(Player.quit);
		Player.quit = false;
		Chartboost.cacheInterstitial("Quit");
		Player.Frame();
		// A check on its own active object triggers Quit, which takes two frames.
		IsActiveCheck check = Make().AddComponent<IsActiveCheck>();
		check.objectToCheck = check.gameObject;
		check.whenTrue = CheckBase.ActivationType.Quit;
		Player.Frame();
		Player.Frame();
		Assert.True(Player.quit);
	}

	[Fact]
	public void GetMoreGamesShowsChartboostsPageOrOpensTheAddress()
	{
		GameObject button = Make();
		button.AddComponent<GetMoreGamesButton>();
		Assert.True(ExlAPI.HasGetMoreGames());
		button.SendMessage("OnClick");
		Assert.Contains("Chartboost: more apps shown at None", log.ToString());
		ExlAPI.SetConfig("sys.gmg", "https://games.example/more");
		button.SendMessage("OnClick");
		Assert.Contains("Application: opening https://games.example/more", log.ToString());
		// An empty value turns the button off; the next line restores the value that other tests
		// expect.
		ExlAPI.SetConfig("sys.gmg", string.Empty);
		Assert.False(ExlAPI.HasGetMoreGames());
		ExlAPI.SetConfig("sys.gmg", "chartboost");
	}

	[Fact]
	public void EasyInitAfterInitLoadsItsSceneAtOnce()
	{
		// The fixture has already finished initialisation, so the scene loads on the first frame.
		Make().AddComponent<EasyInit>().loadScene = "next";
		Player.Frame();
		Assert.Equal("next", Application.loadedLevelName);
	}

	[Fact]
	public void AdManagerCachesOrShows()
	{
		// With cacheDontShow the ad is only cached, ready after two frames; a plain AdManager
		// shows and uses it up.
		Make().AddComponent<AdManager>().cacheDontShow = true;
		Player.Frame();
		Assert.False(ExlAPI.HasAd());
		Player.Frame();
		Assert.True(ExlAPI.HasAd());
		Make().AddComponent<AdManager>();
		Player.Frame();
		Assert.False(ExlAPI.HasAd());
	}

	[Fact]
	public void EasyAdCachesAndShowsAtStartAndTheAdChecksFollow()
	{
		GameObject ad = Make(), video = Make(), playing = Make();
		Showing(Make().AddComponent<AdCachedCheck>(), ad);
		Showing(Make().AddComponent<RewardedVideoCachedCheck>(), video);
		Showing(Make().AddComponent<IsVideoAdPlayingCheck>(), playing);
		EasyAd cache = Make().AddComponent<EasyAd>();
		cache.startCacheAd = cache.startCacheRewardedVideoAd = true;
		Player.Frame();
		// The checks run before caching completes, so the first frame hides all three targets.
		Assert.False(ad.activeSelf || video.activeSelf || playing.activeSelf);
		Player.Frame();
		Assert.True(ad.activeSelf && video.activeSelf);
		EasyAd show = Make().AddComponent<EasyAd>();
		show.startShowAd = show.startShowRewardedVideoAd = show.startShowGetMoreGames = true;
		Player.Frame();
		// Showing uses up both ads, and the video counts as playing until the next frame.
		Assert.False(ad.activeSelf || video.activeSelf);
		Assert.True(playing.activeSelf);
		Assert.Contains("Chartboost: more apps shown at None", log.ToString());
		Player.Frame();
		Assert.False(playing.activeSelf);
	}
}
