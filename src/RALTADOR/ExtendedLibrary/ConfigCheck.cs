/*
 * Condition that reads one ExlAPI config value once in Init and compares it with a fixed int or
 * string on each check. Because the value is read only in Init, config changes made afterwards are
 * not seen.
 */
using UnityEngine;

namespace RALTADOR.ExtendedLibrary
{
	public class ConfigCheck : CheckBase
	{

		public string configName;
		public int configDefaultInt;
		public string configDefaultString = string.Empty;
		public ValueType valueType;
		public NumericCompareType numericType;
		public StringCompareType stringType;
		
		public int compareInt;
		public string compareString;
		
		public int configInt;
		public string configString;
		
		protected override void Init()
		{
			if(string.IsNullOrEmpty(configName)) configName = string.Empty;

			// load config
			if(valueType == ValueType.IntValue)
			{
				// A missing or non-numeric value falls back to configDefaultInt.
				configInt = ExlAPI.GetConfigInt(configName, configDefaultInt);
			}
			else
			{
				configString = ExlAPI.GetConfig(configName, configDefaultString);	
			}
			Debug.Log("IV: " + configInt + " SV: " + configString);
		}

		protected override void CheckCondition()
		{
			if(valueType == ValueType.IntValue)
			{
				if(numericType == NumericCompareType.Equals)
				{
					TriggerActivation(compareInt == configInt);
				}
				else if(numericType == NumericCompareType.GreaterThen)
				{
					// GreaterThen is true when the config value exceeds compareInt. The last
					// branch handles SmallerThen.
					TriggerActivation(compareInt<configInt);
				}
				else{
					TriggerActivation(compareInt>configInt);
				}
			}
			else {
				Debug.Log("CS: " + compareString + " SV: " + configString);
				if(stringType == StringCompareType.Equals)
				{
					TriggerActivation(compareString == configString);
				}
				else
				{
					// Contains tests whether the config string includes compareString.
					TriggerActivation(configString.Contains(compareString));
				}
			}
		}
		
		public enum ValueType
		{
			IntValue,
			StringValue,
		}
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
	}
}
