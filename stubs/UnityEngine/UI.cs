// Stand-in for Unity 4.6's UI (UnityEngine.UI and the Canvas/RectTransform it sits on): the components keep
// their values and draw nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Canvas : Behaviour { }
	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition, sizeDelta;
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public RectTransform rectTransform { get { return GetComponent<RectTransform>(); } }
		public Color color = Color.white;
	}
	public class Image : Graphic
	{
		public Sprite sprite;
	}
	public class Text : Graphic
	{
		public string text = "";
	}
	public class Slider : Behaviour
	{
		// As Unity's: a new value is handed to each listener that the scene wired to the slider.
		public class SliderEvent
		{
			readonly List<Action<float>> listeners = new List<Action<float>>();
			public void AddListener(Action<float> call) { listeners.Add(call); }
			public void Invoke(float value) { foreach (var call in listeners) call(value); }
		}
		public SliderEvent onValueChanged = new SliderEvent();
		float current;
		public float value { get { return current; } set { if (current == value) return; current = value; onValueChanged.Invoke(value); } }
	}
}
