// Stand-in for UnityEngine.UI: the widgets hold their state (text, value, interactable, navigation,
// the alpha a cross-fade goes to); nothing is drawn.
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public abstract class Graphic : MonoBehaviour
	{
		// The alpha the last CrossFadeAlpha fades to.
		public float targetAlpha { get; private set; } = 1f;

		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { targetAlpha = alpha; }
	}

	public class Text : Graphic
	{
		public string text { get; set; } = "";
	}

	public class Image : Graphic { }

	public struct Navigation
	{
		public enum Mode { Automatic = 3, Explicit = 4 }

		public Mode mode { get; set; }
		public Selectable selectOnUp { get; set; }
		public Selectable selectOnDown { get; set; }
	}

	public class Selectable : MonoBehaviour
	{
		public bool interactable { get; set; } = true;
		public Navigation navigation { get; set; } = new Navigation { mode = Navigation.Mode.Automatic };
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent { }

		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
	}

	public class Slider : Selectable
	{
		public float value { get; set; }
	}

	public class GridLayoutGroup : MonoBehaviour { }
}
