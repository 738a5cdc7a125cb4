/*
 * Base for condition components. A subclass overrides CheckCondition to compute a bool and passes
 * it to TriggerActivation, which then activates, deactivates or messages a target object, or quits
 * the app, according to the action configured for true or false. Start runs Init, then either
 * checks once or turns on per-frame checking in Update. Once checking is off, Update disables the
 * component. actionWhen decides whether actions fire only when the result changes, only once, or
 * on every call.
 */
using UnityEngine;

namespace RALTADOR.ExtendedLibrary
{
	public class CheckBase : MonoBehaviour
	{
		public CheckWhen checkWhen = CheckWhen.Start;

		public ActionWhen actionWhen = ActionWhen.ValueChange;
		/// <summary>
		/// TriggerActivation ignores every call while this is false.
		/// </summary>
		protected bool checkForActivation = false; // true if check for activation is required
		
		public ActivationType whenTrue = ActivationType.None;
		public ActivationType whenFalse = ActivationType.None;
		
		public GameObject objectTrue;
		public string messageTrue;
		public GameObject objectFalse;
		public string messageFalse;
		/// <summary>
		/// Last result acted on. Starting as Unknown makes the first result act in ValueChange
		/// mode.
		/// </summary>
		private CheckState state = CheckState.Unknown;
		

		void Start()
		{
			state = CheckState.Unknown;
			// call derived class init function
			Init();
			
			// if execute once , call it once and automatically stop checking afterwards
			if(checkWhen == CheckWhen.Start)
			{
				// Checking is switched on just for this call, because TriggerActivation ignores
				// calls while it is off. Switching it off again makes the next Update disable the
				// component.
				checkForActivation = true;
				CheckCondition();
				checkForActivation = false;
			}
			// for now equival to Update
			else
			{
				checkForActivation = true;
			}
		}

		void Update()
		{
			if(checkForActivation)
			{
				CheckCondition();
			}
			else
			{
				// Disabling the component stops further Update calls once checking has ended.
				this.enabled = false;
			}
		}

		public void StopContinuous()
		{
			checkForActivation = false;
		}
		
		public bool IsContinuous()
		{
			return checkForActivation;
		}
		
		protected virtual void Init()
		{
		}
		
		protected virtual void CheckCondition()
		{
		}

		public void TriggerActivation(bool trueOrFalseTrigger)
		{
			if(!checkForActivation)
			{
				return;
			}
			else if(actionWhen == ActionWhen.ValueChange)
			{
				// In ValueChange mode a repeat of the last result does nothing. The sequence true,
				// true, false acts on the first and third calls only.
				if(state == (trueOrFalseTrigger? CheckState.True : CheckState.False))
				{
					return;
				}
			}
			
			if(trueOrFalseTrigger)
			{
				switch(whenTrue)
				{
				case ActivationType.Activate:
					if(objectTrue) objectTrue.SetActive(true);
					// In OnlyOnce mode the first action that runs ends checking. With
					// ActivationType None no case runs, so checking continues.
					if(actionWhen == ActionWhen.OnlyOnce) StopContinuous();
					break;
				case ActivationType.Deactivate:
					if(objectTrue) objectTrue.SetActive(false);
					if(actionWhen == ActionWhen.OnlyOnce) StopContinuous();
					break;
				case ActivationType.SendMessage:
					if(objectTrue && !string.IsNullOrEmpty(messageTrue))
					objectTrue.SendMessage(messageTrue);
					if(actionWhen == ActionWhen.OnlyOnce) StopContinuous();
					break;
				case ActivationType.Quit:
					ExlAPI.QuitApp();
					if(actionWhen == ActionWhen.OnlyOnce) StopContinuous();
					break;
				}
			}
			else
			{
				switch(whenFalse)
				{
				case ActivationType.Activate:
					if(objectFalse) objectFalse.SetActive(true);
					if(actionWhen == ActionWhen.OnlyOnce) StopContinuous();
					break;
				case ActivationType.Deactivate:
					if(objectFalse) objectFalse.SetActive(false);
					if(actionWhen == ActionWhen.OnlyOnce) StopContinuous();
					break;
				case ActivationType.SendMessage:
					if(objectFalse && !string.IsNullOrEmpty(messageFalse))
					objectFalse.SendMessage(messageFalse);
					if(actionWhen == ActionWhen.OnlyOnce) StopContinuous();
					break;
				case ActivationType.Quit:
					ExlAPI.QuitApp();
					if(actionWhen == ActionWhen.OnlyOnce) StopContinuous();
					break;
				}
			}
			
			// Stored even when no action ran, so the next identical result is skipped in
			// ValueChange mode.
			state = trueOrFalseTrigger ? CheckState.True : CheckState.False;
		}
		
		public enum ActivationType
		{
			None,
			Activate,
			Deactivate,
			SendMessage,
			Quit,
		}
		
		public enum ActionWhen
		{
			ValueChange,
			OnlyOnce,
			/// <summary>
			/// Continuous acts on every call, including repeats of the same result.
			/// </summary>
			Continuous,

		}
		public enum CheckWhen
		{
			Start,
			Continuous
		}
		enum CheckState
		{
			True,
			False,
			Unknown,
		}
	}
}
