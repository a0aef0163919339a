// Stand-in for Unity's UI module (UnityEngine.UI), which can't be had here: an Image holds a placeholder
// sprite, and a Button is only an object that the player presses (example/ calls the game's handler).
namespace UnityEngine.UI {
	public class Image : Component {
		public Sprite sprite;
	}

	public class Button : Component {
	}
}
