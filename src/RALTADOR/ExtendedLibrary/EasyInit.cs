/*
 * Startup component that initialises ExlAPI once and then loads a scene, optionally waiting first
 * for an interstitial to cache.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace RALTADOR.ExtendedLibrary
{
	public class EasyInit : MonoBehaviour
	{
		public bool cacheAd = true;
		public float maxTimeout = 5f;
		public string loadScene = string.Empty;
		
		private void Start ()
		{
			// When ExlAPI is already initialised, for example on returning to this scene, init is
			// skipped and the scene loads at once.
			if(!ExlAPI.IsInitDone())
			{
				ExlAPI.Init();
				if(cacheAd)
				{
					ExlAPI.CacheAd();
					StartCoroutine(WaitInitComplete());
				}
				else if(!string.IsNullOrEmpty(loadScene))
				{
					Application.LoadLevel(loadScene);
				}
			}
			else if(!string.IsNullOrEmpty(loadScene))
			{
				Application.LoadLevel(loadScene);
			}
		}
		
		IEnumerator WaitInitComplete()
		{
			// default timeout
			for(int i = 0 ; i <= maxTimeout; i++)
			{
				if(ExlAPI.HasAd())
				{
					break;
				}
				yield return new WaitForSeconds(1.0f);
			}
			
			if(!string.IsNullOrEmpty(loadScene))
			{
				Application.LoadLevel(loadScene);
			}
		}
	}
}
