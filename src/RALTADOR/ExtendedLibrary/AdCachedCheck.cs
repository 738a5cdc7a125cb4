/*
 * Condition that reports whether ExlAPI has an interstitial ready to show.
 */
using UnityEngine;

namespace RALTADOR.ExtendedLibrary
{
	public class AdCachedCheck : CheckBase
	{
		

		protected override void CheckCondition()
		{
			TriggerActivation(ExlAPI.HasAd());
		}
	}
}
