// A stand-in for the Unity engine: the two UI components that the scripts draw with.
namespace UnityEngine.UI {
	public class Image : Component {
		public Sprite sprite;
		public Color color = new Color (1, 1, 1);
	}

	public class Text : Component {
		public string text = "";
		public Color color = new Color (1, 1, 1);
	}
}
