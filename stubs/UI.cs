// Stand-in for UnityEngine.UI: the widgets keep their values; CrossFadeAlpha sets the alpha at once.
namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
		public float alpha = 1f;
		/// <summary>
		/// Unity fades over the duration instead.
		/// </summary>
		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { this.alpha = alpha; }
	}

	public class Text : Graphic
	{
		public string text = "";
		public int fontSize = 14;
	}

	public class Image : Graphic { }

	public class Button : Behaviour { }

	public class Slider : Behaviour
	{
		public float value;
	}

	public class Toggle : Behaviour
	{
		public bool isOn;
	}

	public class ScrollRect : Behaviour
	{
		public bool moving = true;
		public void StopMovement() { moving = false; }
	}
}
