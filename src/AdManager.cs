/*
 * On start, caches an ad if cacheDontShow is set, otherwise shows one.
 */
using UnityEngine;

public class AdManager : MonoBehaviour {

	public bool cacheDontShow;

	// Use this for initialization
	void Start () {
		if (cacheDontShow) {
			ExlAPI.CacheAd();
		} else {
			ExlAPI.ShowAd();
		}
	}
}
