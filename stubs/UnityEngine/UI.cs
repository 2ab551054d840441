// Stand-in for Unity's UI: widgets hold their state; the host reads them, clicks buttons and moves sliders.
using System;

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
		public Color color = new Color(1, 1, 1);
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
		public Action onClick;
	}

	public class Slider : Behaviour
	{
		float sliderValue;
		public float maxValue = 1;
		public Action onValueChanged;

		public float value
		{
			get { return sliderValue; }
			set { sliderValue = Math.Clamp(value, 0, maxValue); }
		}
	}
}
