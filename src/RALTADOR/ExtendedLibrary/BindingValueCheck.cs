/*
 * Condition that compares a value pushed in through IBindingReceiver against a configured int,
 * float or string, and hands the result to TriggerActivation. Nothing is evaluated until one of
 * the Update...BindValue methods has delivered a value.
 */
using UnityEngine;

namespace RALTADOR.ExtendedLibrary
{
	public class BindingValueCheck : CheckBase, IBindingReceiver
	{
		public ValueType valueType;
		public NumericCompareType numericType;
		public StringCompareType stringType;
		
		public int compareInt;
		public float compareFloat;
		public string compareString;
		
		public int bindInt;
		public float bindFloat;
		public string bindString;
		
		bool haveValue = false;

		protected override void CheckCondition()
		{
			if(!haveValue) return ;

			if(valueType == ValueType.IntValue)
			{
				if(numericType == NumericCompareType.Equals)
				{
					TriggerActivation(compareInt == bindInt);
				}
				else if(numericType == NumericCompareType.GreaterThen)
				{
					// GreaterThen is true when the bound value exceeds compareInt. For example,
					// compareInt 5 with bindInt 7 gives true.
					TriggerActivation(compareInt<bindInt);
				}
				else{
					// Any other compare type acts as SmallerThen: the result is true when the
					// bound value is below compareInt.
					TriggerActivation(compareInt>bindInt);
				}
			}
			else if(valueType == ValueType.FloatValue)
			{
				if(numericType == NumericCompareType.Equals)
				{
					TriggerActivation(compareFloat == bindFloat);
				}
				else if(numericType == NumericCompareType.GreaterThen)
				{
					TriggerActivation(compareFloat<bindFloat);
				}
				else{
					TriggerActivation(compareFloat>bindFloat);
				}
			}
			else {
				if(stringType == StringCompareType.Equals)
				{
					TriggerActivation(compareString == bindString);
				}
				else
				{
					// Contains tests whether the bound string includes compareString. For example,
					// "level3" contains "level".
					TriggerActivation(bindString.Contains(compareString));
				}
			}
		}
		
		#region IBindingReceiver implementation
		public void UpdateIntBindValue (int val)
		{
			bindInt = val;
			// An update of any type marks the check as having a value. Only the field that matches
			// valueType is compared.
			haveValue = true;
		}

		public void UpdateFloatBindValue (float val)
		{
			bindFloat = val;
			haveValue = true;
		}

		public void UpdateStringBindValue (string val)
		{
			bindString = val;
			haveValue = true;
		}

		#endregion
		public enum NumericCompareType
		{
			Equals,
			GreaterThen,
			SmallerThen,

		}
		public enum StringCompareType
		{
			Equals,
			Contains,
		}
		public enum ValueType
		{
			IntValue,
			FloatValue,
			StringValue,
		}
	}
}
