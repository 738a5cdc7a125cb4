/*
 * Two binding receivers for UI elements. One eases an Image's fill amount toward the latest bound
 * number each frame, and the other writes a bound number straight into a Scrollbar's value or
 * size. Both ignore string values.
 */
using UnityEngine;
using UnityEngine.UI;
namespace RALTADOR.ExtendedLibrary
{
	[RequireComponent(typeof(Image))]
	public class ImageFillBindReceiver : MonoBehaviour, IBindingReceiver
	{
		private Image _im;
		
		/// <summary>
		/// Larger values close the gap faster, because the fraction moved each frame is deltaTime
		/// times speed.
		/// </summary>
		public float speed = 3;
		private float targetVal;
		public float CurrentVal
		{
			get
			{
				return _im.fillAmount;
			}
			set
			{
				_im.fillAmount = value;
			}
		}
		
		private void Awake()
		{
			_im = GetComponent<Image>();
		}
		
		public void UpdateFloatBindValue(float val)
		{
			targetVal = val;
		}
		
		public void UpdateIntBindValue(int val)
		{
			// Int values go to the same target as float values.
			targetVal = val;
		}
		
		public void UpdateStringBindValue(string val)
		{
			
		}
		
		private void Update()
		{			
			// At 60 frames per second with speed 3, each frame covers 5% of the remaining gap. The
			// fill approaches the target without overshooting as long as that fraction stays below
			// 1.
			CurrentVal = Mathf.Lerp(CurrentVal, targetVal, Time.deltaTime * speed);
		}
	}
	
	[RequireComponent(typeof(Scrollbar))]
	public class ScrollbarBindReceiver : MonoBehaviour, IBindingReceiver
	{
		private Scrollbar _sb;
		/// <summary>
		/// When set, bound numbers change the scrollbar's size instead of its value.
		/// </summary>
		public bool applyValueToSize;

		private void Awake ()
		{
			_sb = GetComponent<Scrollbar> ();
		}

		private void Update ()
		{
			
		}

		public void UpdateIntBindValue (int val)
		{
			if (applyValueToSize) {
				_sb.size = val;
			} else {
				_sb.value = val;
			}

		}

		public void UpdateFloatBindValue (float val)
		{
			if (applyValueToSize) {
				_sb.size = val;
			} else {
				_sb.value = val;
			}
		}

		public void UpdateStringBindValue (string val)
		{
			
		}
	}
}
