/*
 * Condition that reports whether a rewarded video is cached and ready.
 */
using UnityEngine;

namespace RALTADOR.ExtendedLibrary
{
	public class RewardedVideoCachedCheck : CheckBase
	{
		

		protected override void CheckCondition()
		{
			TriggerActivation(ExlAPI.HasRewardedVideo());
		}
	}
}
