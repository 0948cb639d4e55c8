// Stand-in for the Unity engine: Camera (main camera lookup and screen-point rays; nothing drawn).
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView { get; set; } = 60;

		// The first enabled camera tagged "MainCamera", else the first enabled camera.
		public static Camera main
		{
			get
			{
				Camera first = null;
				foreach (Camera c in FindObjectsOfType(typeof(Camera)))
				{
					if (!c.enabled) continue;
					if (c.CompareTag("MainCamera")) return c;
					if ((object)first == null) first = c;
				}
				return first;
			}
		}

		public static Camera mainCamera { get { return main; } }

		// A perspective ray from the camera through the screen point.
		public Ray ScreenPointToRay(Vector3 position)
		{
			float t = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			float x = (position.x / Screen.width * 2 - 1) * t * Screen.width / Screen.height, y = (position.y / Screen.height * 2 - 1) * t;
			return new Ray(transform.position, transform.forward + transform.right * x + transform.up * y);
		}

		// The inverse of ScreenPointToRay; z is the depth in front of the camera.
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			float t = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			Vector3 p = position - transform.position;
			float z = Vector3.Dot(p, transform.forward), x = Vector3.Dot(p, transform.right) / z / t / Screen.width * Screen.height, y = Vector3.Dot(p, transform.up) / z / t;
			return new Vector3((x + 1) / 2 * Screen.width, (y + 1) / 2 * Screen.height, z);
		}
	}
}
