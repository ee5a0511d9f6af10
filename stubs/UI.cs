// Stand-in for the Unity engine's UI components, which can't be had here: they hold what the game
// sets, and nothing is drawn.
namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text { get; set; } = string.Empty;
	}

	public class Image : Component
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = new Color (1f, 1f, 1f, 1f);
	}
}
