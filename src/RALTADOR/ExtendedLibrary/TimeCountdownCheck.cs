/*
 * Countdown condition. Each check first reports whether the remaining time has reached zero, then
 * advances the clock by the time since the previous check, and finally pushes the remaining time
 * as text, int and float to any bound objects. A _timeLastCheck of 0 marks the clock as not
 * started. The next running check then records the time and refills the count, which is how the
 * first start, ResetClock and looping restart the countdown. StopClock and StartClock pause and
 * resume the clock without losing the remaining time.
 */
using UnityEngine;
namespace RALTADOR.ExtendedLibrary
{
	public class TimeCountdownCheck : CheckBase
	{
		public bool pauseInSkipScene;
		public bool loop;
		public bool clockIsStopped;
		private float _timeLastCheck;
		public float timeCountdown;
		/// <summary>
		/// Remaining seconds, kept at 0 or above by the tick. AddTime can raise it above
		/// timeCountdown.
		/// </summary>
		private float _timeCount;
		public GameObject bindTimeString;
		public GameObject bindTimeInt;
		public GameObject bindTimeFloat;
		protected override void Init()
		{				 
			_timeCount = timeCountdown;
		}
		
		
		protected override void CheckCondition()
		{
			// The result is reported before this check's tick, so reaching zero shows up on the
			// following check.
			if(_timeCount <= 0.0f)
			{
				_timeCount = 0.0f;
				
				TriggerActivation(true);
				
				if(loop)
				{
					// Clearing the start time makes the tick below refill the count, which
					// restarts the countdown.
					_timeLastCheck = 0.0f;
				}
			}
			
			else{
				TriggerActivation(false);
			}
			
			if(!clockIsStopped)
			{
				if(_timeLastCheck == 0.0f)
				{
					_timeLastCheck = UnityEngine.Time.time;
					_timeCount = timeCountdown;
				}
				else
				{
					// For example, a last check at 10.0 s and a current time of 10.5 s remove 0.5
					// s from the count.
					float delta = UnityEngine.Time.time - _timeLastCheck;
					_timeCount -= delta;
					if(_timeCount < 0.0f) _timeCount = 0.0f;
					_timeLastCheck = UnityEngine.Time.time;
				}
			}
			else
			{
				// While the clock is stopped the start time keeps moving, so resuming does not
				// subtract the paused span. A never-started clock stays at 0, so it still refills
				// on its first run.
				if(_timeLastCheck != 0.0f)
				{
					_timeLastCheck = UnityEngine.Time.time;
				}
			}
			
			if(bindTimeString)
			{
				// Example: 125.7 seconds gives m=2, s=5, shown as "2:05"; the count never goes below 0.
				int m = (int)(_timeCount / 60);
				int s = m > 0 ? (int)(_timeCount - m*60) : (int)_timeCount;
				string timeString = m+":";
				if(s>9)
				{
					timeString += s;
				}
				else{
					timeString += "0"+s;
				}
				UpdateBindValue(timeString, bindTimeString);
			}
			if(bindTimeInt)
			{
				// The cast truncates, so 4.9 seconds is sent as 4.
				UpdateBindValue((int)_timeCount, bindTimeInt);
			}
			if(bindTimeFloat){
				UpdateBindValue(_timeCount, bindTimeFloat);
			}
		}

		public float GetRemainingTime()
		{
			return _timeCount;
		}
		
		public void ResetClock()
		{
			_timeCount = timeCountdown;
			// Zero makes the next running check restart timing from the current time.
			_timeLastCheck = 0;
		}
		
		
		public void AddTime(float t)
		{
			_timeCount += t;
		}
		
		public void AddTime(int t)
		{
			AddTime((float)t);
		}
		
		public void StopClock()
		{
			clockIsStopped = true;
		}
		
		public void StartClock()
		{
			clockIsStopped = false;
		}
		
		protected void UpdateBindValue(float val, GameObject bindWith)
		{
			BindingUtil.UpdateBindValue(val,bindWith);
		}
		protected void UpdateBindValue(int val, GameObject bindWith)
		{
			BindingUtil.UpdateBindValue(val,bindWith);
		}
		protected void UpdateBindValue(string val,  GameObject bindWith)
		{
			BindingUtil.UpdateBindValue(val,bindWith);
		}
	}
}
