// Stand-in for Unity 4.6's UI (UnityEngine.UI and the Canvas/RectTransform it sits on): the components keep
// their values and draw nothing.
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
		public float fillAmount = 1f;
	}
	public class Text : Graphic
	{
		public string text = "";
	}
	public class Slider : Behaviour
	{
		public float value, minValue, maxValue = 1f;
	}
}
