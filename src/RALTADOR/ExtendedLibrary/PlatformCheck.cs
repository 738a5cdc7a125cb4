using UnityEngine;

namespace RALTADOR.ExtendedLibrary
{
	public class PlatformCheck : CheckBase
	{
		public bool iOS = true;
		public bool Android = true;
		public bool WindowsPhone = true;
		public bool Windows = true;

		protected override void CheckCondition()
		{
			bool show = false;
			// Only the Android flag is consulted; the other platform flags have no effect.
			if(Android)show = true;
			TriggerActivation(show);
		}
	}
}
