// Stand-in for Unity's UI module (UnityEngine.UI): the two components that the binding receivers
// drive, each value kept in 0..1.
namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		float _fillAmount = 1f;
		public float fillAmount { get { return _fillAmount; } set { _fillAmount = Mathf.Clamp01(value); } }
	}

	public class Scrollbar : Behaviour
	{
		float _value;
		float _size = 0.2f;
		public float value { get { return _value; } set { _value = Mathf.Clamp01(value); } }
		public float size { get { return _size; } set { _size = Mathf.Clamp01(value); } }
	}
}
