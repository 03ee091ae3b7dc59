// Stand-in for UnityEngine.UI (Unity engine): Slider. The host's `slide` sets its value.
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Slider : Selectable
	{
		public float minValue, maxValue = 1f;
		[SerializeField] float m_Value;
		public SliderEvent onValueChanged = new SliderEvent();

		// Clamped to minValue..maxValue; a change raises onValueChanged, as in Unity.
		public float value
		{
			get { return m_Value; }
			set
			{
				value = Mathf.Clamp(value, minValue, maxValue);
				if (m_Value == value) return;
				m_Value = value;
				onValueChanged.Invoke(value);
			}
		}

		[System.Serializable]
		public class SliderEvent : UnityEvent<float> { }
	}
}
