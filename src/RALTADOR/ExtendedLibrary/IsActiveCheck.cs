/*
 * Condition that reports whether a chosen GameObject is itself active. When no object is set,
 * nothing is reported.
 */
using UnityEngine;

namespace RALTADOR.ExtendedLibrary
{
	public class IsActiveCheck : CheckBase
	{

		public GameObject objectToCheck;
		protected override void CheckCondition()
		{
			if(objectToCheck != null)
				TriggerActivation(objectToCheck.activeSelf);
		}
	}
}
