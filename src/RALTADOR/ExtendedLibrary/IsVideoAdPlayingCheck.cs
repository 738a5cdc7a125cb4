/*
 * Condition that reports whether ExlAPI marks a rewarded video as currently playing.
 */
using UnityEngine;

namespace RALTADOR.ExtendedLibrary
{
	public class IsVideoAdPlayingCheck : CheckBase
	{

		protected override void CheckCondition()
		{
			TriggerActivation(ExlAPI.IsRewardedVideoPlaying());
		}
	}
}
