/*
 * Pushes a float, int or string to the IBindingReceiver components of one GameObject, each
 * overload calling the receiver method of its own type.
 */
using UnityEngine;

namespace RALTADOR.ExtendedLibrary
{
	/// <summary>
	/// Hands a bound value to every IBindingReceiver on the bound object.
	/// </summary>
	public class BindingUtil
	{
		public static void UpdateBindValue(float val, GameObject bindWith)
		{
			foreach(IBindingReceiver receiver in bindWith.GetComponents(typeof(IBindingReceiver)))
			{
				receiver.UpdateFloatBindValue(val);
			}
		}

		/// <summary>
		/// An int argument such as 0 or 1 binds here, not to the float overload.
		/// </summary>
		public static void UpdateBindValue(int val, GameObject bindWith)
		{
			foreach(IBindingReceiver receiver in bindWith.GetComponents(typeof(IBindingReceiver)))
			{
				receiver.UpdateIntBindValue(val);
			}
		}

		public static void UpdateBindValue(string val, GameObject bindWith)
		{
			foreach(IBindingReceiver receiver in bindWith.GetComponents(typeof(IBindingReceiver)))
			{
				receiver.UpdateStringBindValue(val);
			}
		}
	}
}
