/*
 * Declares callbacks that receive a bound value as an int, a float or a string.
 */
using UnityEngine;

namespace RALTADOR.ExtendedLibrary
{
	interface IBindingReceiver {
		void UpdateIntBindValue(int val);
		void UpdateFloatBindValue(float val);
		void UpdateStringBindValue(string val);

	}
}
