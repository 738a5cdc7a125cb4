/*
 * Component that exposes ExlAPI's ad calls as instance methods for UI events or SendMessage. It
 * can also call them in Start, in this fixed order: cache interstitial, cache rewarded video, show
 * interstitial, show rewarded video, show more games. A show in Start works only if an ad was
 * cached earlier, because caching completes later through callbacks.
 */
using UnityEngine;

namespace RALTADOR.ExtendedLibrary
{
	public class EasyAd : MonoBehaviour
	{
		public bool startCacheAd;
		public bool startCacheRewardedVideoAd;
		public bool startShowAd;
		public bool startShowRewardedVideoAd;
		
		public bool startShowGetMoreGames;

		private void Start ()
		{
			if(startCacheAd)
			{
				ExlAPI.CacheAd();
			}
			if(startCacheRewardedVideoAd)
			{
				ExlAPI.CacheRewardedVideo();
			}
			if(startShowAd)
			{
				ExlAPI.ShowAd();
			}
			
			if(startShowRewardedVideoAd)
			{
				ExlAPI.ShowRewardedVideo();
			}
			
			if(startShowGetMoreGames)
			{
				ExlAPI.ShowGetMoreGames();
			}
		}
		
		public void CacheAd()
		{
			ExlAPI.CacheAd();
		}
		
		public void CacheRewardedVideo()
		{
			ExlAPI.CacheRewardedVideo();
		}
		
		public void ShowAd()
		{
			ExlAPI.ShowAd();
		}
		
		public void ShowRewardedVideo()
		{
			ExlAPI.ShowRewardedVideo();
		}
		
		public void ShowGetMoreGames()
		{
			ExlAPI.ShowGetMoreGames();
		}
	}
}
