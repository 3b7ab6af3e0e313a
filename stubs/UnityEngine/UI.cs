// Stand-in for the Unity engine's UI module: text, images and buttons with the click wiring a scene holds.
namespace UnityEngine.UI {
	public class Graphic : Behaviour {
		public Color color = Color.white;
	}

	public class Text : Graphic {
		public string text;
	}

	public class Image : Graphic {
		public Sprite sprite;
	}

	public struct ColorBlock {
		public Color normalColor, highlightedColor, pressedColor;
	}

	public class Selectable : Behaviour {
		public bool interactable = true;
		public ColorBlock colors = new ColorBlock { normalColor = Color.white, highlightedColor = Color.white, pressedColor = Color.gray };
	}

	public class Button : Selectable {
		Object target;
		string method;
		object argument;

		/// <summary>For the host: what a click calls, as a scene's persistent listener holds it.</summary>
		public void Wire(Object target, string method, object argument = null) {
			this.target = target;
			this.method = method;
			this.argument = argument;
		}

		/// <summary>For the host: a click.</summary>
		public void Click() {
			Engine.Invoke(target, target.GetType().GetMethod(method), argument);
		}
	}
}
