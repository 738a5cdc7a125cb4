/*
 * Receiver that stores the latest bound value for other code to read, copying numbers into all
 * three fields.
 */
using UnityEngine;
namespace RALTADOR.ExtendedLibrary
{
	public class ValueReceiver : MonoBehaviour,IBindingReceiver
	{
		
		public float floatVal;
		public int intValue;
		public string stringValue;
		

		#region IBindingReceiver Members

		public void UpdateIntBindValue (int val)
		{
			intValue = val;
			floatVal = val;
			stringValue = string.Empty+val;

		}

		public void UpdateFloatBindValue (float val)
		{
			// The cast truncates toward zero, so 2.7 becomes 2 and -2.7 becomes -2.
			intValue = (int)val;
			floatVal = val;
			stringValue = string.Empty+val;
		}
		public void UpdateStringBindValue (string val)
		{
			// Strings update only stringValue. The numeric fields keep their last values.
			stringValue = string.Empty+val;
		}

		#endregion
	}
}
