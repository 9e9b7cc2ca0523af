// Stand-in for the Unity engine (UnityEngine.dll): Canvas, RectTransform and RectTransformUtility of the engine's UI,
// and Sprite, the image part of a texture that UI images show.
namespace UnityEngine
{
	public sealed class Canvas : Behaviour
	{
	}

	/// <summary>The transform of a UI object: a Transform with a size.</summary>
	public sealed class RectTransform : Transform
	{
		public Vector2 sizeDelta { get; set; }
	}

	public sealed class Sprite : Object
	{
		/// <summary>Where the sprite lies on its texture, in pixels.</summary>
		public Rect rect { get; internal set; }
	}

	public sealed class RectTransformUtility
	{
		/// <summary>
		/// Casts the ray from the camera (straight ahead when there is none) through the screen point onto the plane of
		/// the rect; false when the ray runs along or away from the plane.
		/// </summary>
		public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
		{
			worldPoint = Vector3.zero;
			Ray ray = cam != null ? cam.ScreenPointToRay(screenPoint) : new Ray(new Vector3(screenPoint.x, screenPoint.y, -100f), Vector3.forward);
			Vector3 normal = rect.rotation * -Vector3.forward;
			float along = Vector3.Dot(ray.direction, normal);
			if (Mathf.Abs(along) < 1E-06f)
				return false;
			float distance = Vector3.Dot(rect.position - ray.origin, normal) / along;
			if (distance < 0f)
				return false;
			worldPoint = ray.origin + ray.direction * distance;
			return true;
		}
	}
}
