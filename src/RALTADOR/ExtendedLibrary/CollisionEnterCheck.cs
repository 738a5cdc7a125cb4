/*
 * Condition that is true at the moment of a qualifying collision and false on every other check.
 */
using UnityEngine;

namespace RALTADOR.ExtendedLibrary
{
	public class CollisionEnterCheck : CheckBase
	{
		public string onlyWithTag;
		public float onlyWithVelocityAbove;
		protected override void CheckCondition()
		{
			// Each regular check reports false. In ValueChange mode, a collision therefore runs
			// the true action and the next check runs the false action.
			TriggerActivation(false);
		}
		void OnCollisionEnter(Collision col)
		{
			bool process = true;
			// An empty tag accepts any object.
			if(!string.IsNullOrEmpty(onlyWithTag) && !col.gameObject.CompareTag(onlyWithTag)) process = false;
			// A threshold of 0 or less accepts any speed. A threshold of 2 rejects a relative
			// speed of 1.5.
			if(process && onlyWithVelocityAbove > 0) {
				if(col.relativeVelocity.magnitude < onlyWithVelocityAbove)
					process = false;
			}
			
			if(process)
			{
				TriggerActivation(true);
			}
		}
	}
}
