// Stand-in for Unity's Camera (UnityEngine): an orthographic mapping between screen pixels and the world.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		// The view is ten world units from bottom to top, as wide as the screen's shape makes it.
		const float HalfHeight = 5f;
		public TransparencySortMode transparencySortMode;

		public static Camera main
		{
			get
			{
				foreach (Object o in FindObjectsOfType(typeof(Camera)))
				{
					var c = (Camera)o;
					if (c.enabled && c.gameObject.activeInHierarchy && c.gameObject.tag == "MainCamera") return c;
				}
				return null;
			}
		}

		static float Aspect { get { return (float)Screen.width / Screen.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Quaternion q = transform.rotation;
			return transform.position + q * Vector3.right * ((p.x / Screen.width - 0.5f) * 2 * HalfHeight * Aspect)
				+ q * Vector3.up * ((p.y / Screen.height - 0.5f) * 2 * HalfHeight) + q * Vector3.forward * p.z;
		}

		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Quaternion q = transform.rotation;
			Vector3 d = w - transform.position;
			return new Vector3((Vector3.Dot(d, q * Vector3.right) / (2 * HalfHeight * Aspect) + 0.5f) * Screen.width,
				(Vector3.Dot(d, q * Vector3.up) / (2 * HalfHeight) + 0.5f) * Screen.height, Vector3.Dot(d, q * Vector3.forward));
		}

		// From the screen point on the camera's own plane, straight ahead.
		public Ray ScreenPointToRay(Vector3 p)
		{
			return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0f)), transform.rotation * Vector3.forward);
		}
	}
}
