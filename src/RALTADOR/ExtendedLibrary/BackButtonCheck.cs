/*
 * Condition that is true on the frame the Escape key is released.
 */
using UnityEngine;

namespace RALTADOR.ExtendedLibrary
{
	public class BackButtonCheck : CheckBase
	{

		protected override void CheckCondition()
		{
			TriggerActivation(Input.GetKeyUp(KeyCode.Escape));
		}
	}
}
