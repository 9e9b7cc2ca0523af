// Stand-in for the Unity engine's UI module (UnityEngine.UI): the drawable widgets. Nothing is drawn here:
// they hold what the code sets.
namespace UnityEngine.UI
{
	public abstract class Graphic : MonoBehaviour
	{
		public Color color { get; set; } = Color.white;
		public Material material { get; set; }

		/// <summary>The widget's RectTransform (a UI object's transform).</summary>
		public RectTransform rectTransform { get { return transform as RectTransform; } }
	}

	public class Text : Graphic
	{
		public string text { get; set; } = "";
		public int fontSize { get; set; } = 14;
	}

	public class Image : Graphic
	{
		public Sprite sprite { get; set; }

		/// <summary>Sizes the widget to the sprite's own size in pixels.</summary>
		public void SetNativeSize()
		{
			if (sprite == null || rectTransform == null) return;
			rectTransform.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
		}
	}

	public class RawImage : Graphic
	{
		public Texture texture { get; set; }
	}
}
