/*
 * Initializes ExlAPI and caches an ad, then waits for the ad before loading the menu scene; if
 * ExlAPI is already initialized, nothing happens.
 */
using UnityEngine;
using System.Collections;

public class InitExLib : MonoBehaviour {

	// Use this for initialization
	void Start () {
		if(!ExlAPI.IsInitDone()) {
			ExlAPI.Init();
			ExlAPI.CacheAd();
			StartCoroutine(WaitInitComplete());
		}
	}
	
	IEnumerator WaitInitComplete () 
	{
		// Checks up to five times, one second apart, so the menu loads after about five seconds
		// even if no ad arrives.
		for(int attempt=0;attempt<5;attempt++) {
			if(ExlAPI.HasAd()) {
				break;
			}
			yield return new WaitForSeconds(1);
		}
		Application.LoadLevel("menu");
	}
}
