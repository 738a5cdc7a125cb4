/*
 * Condition that is true when the flag for the running platform is set.
 */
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
			// Platforms not listed below, such as the editor, give false.
			bool show = false;
			switch(Application.platform)
			{
			case RuntimePlatform.IPhonePlayer: show = iOS; break;
			case RuntimePlatform.Android: show = Android; break;
			case RuntimePlatform.WP8Player: show = WindowsPhone; break;
			// Desktop Windows and the three Metro player types share the Windows flag.
			case RuntimePlatform.WindowsPlayer:
			case RuntimePlatform.MetroPlayerX86:
			case RuntimePlatform.MetroPlayerX64:
			case RuntimePlatform.MetroPlayerARM: show = Windows; break;
			}
			TriggerActivation(show);
		}
	}
}
