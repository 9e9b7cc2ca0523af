// Stand-in for the Unity engine (UnityEngine.dll): Camera, the component that views the scene. Nothing is drawn here:
// it holds its settings and converts between screen, viewport and world points with a plain projection
// (looking along its transform's forward, the screen's centre on that axis).
namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		public float fieldOfView { get; set; } = 60f;
		/// <summary>The layers the camera sees, one bit each; all by default.</summary>
		public int cullingMask { get; set; } = -1;
		public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

		public float aspect { get { return Screen.width * rect.width / (Screen.height * rect.height); } }

		// half the height of the view, at the given distance in front of the camera
		float HalfHeight(float distance)
		{
			return orthographic ? orthographicSize : distance * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
		}

		/// <summary>Viewport point (0..1 over the camera's rect, z = distance from the camera) to world point.</summary>
		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float h = HalfHeight(position.z);
			Vector3 local = new Vector3((position.x * 2f - 1f) * h * aspect, (position.y * 2f - 1f) * h, position.z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float h = HalfHeight(local.z);
			if (h == 0f)
				return new Vector3(0.5f, 0.5f, local.z);
			return new Vector3(local.x / (h * aspect) * 0.5f + 0.5f, local.y / h * 0.5f + 0.5f, local.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position) { return ViewportToWorldPoint(ScreenToViewport(position)); }

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = WorldToViewportPoint(position);
			Rect r = rect;
			return new Vector3((r.x + v.x * r.width) * Screen.width, (r.y + v.y * r.height) * Screen.height, v.z);
		}

		/// <summary>The ray from the camera through the screen point.</summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 v = ScreenToViewport(position);
			if (orthographic)
				return new Ray(ViewportToWorldPoint(new Vector3(v.x, v.y, 0f)), transform.rotation * Vector3.forward);
			Vector3 far = ViewportToWorldPoint(new Vector3(v.x, v.y, 1f));
			return new Ray(transform.position, far - transform.position);
		}

		Vector3 ScreenToViewport(Vector3 p)
		{
			Rect r = rect;
			return new Vector3((p.x / Screen.width - r.x) / r.width, (p.y / Screen.height - r.y) / r.height, p.z);
		}
	}
}
