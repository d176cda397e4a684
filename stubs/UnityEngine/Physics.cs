// Stands in for Unity's engine (UnityEngine): colliders, rigidbodies, raycasts, layers and cameras, kept plain
// (box bounds from the transform, triggers checked by the host each frame, orthographic cameras looking along +z).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }

		public virtual Bounds bounds
		{
			get { return new Bounds(transform.position, Vector3.zero); }
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;

		public override Bounds bounds
		{
			get { return Box(transform, center, size); }
		}

		internal static Bounds Box(Transform t, Vector3 center, Vector3 size)
		{
			Vector3 s = Vector3.Scale(size, t.lossyScale);
			return new Bounds(t.TransformPoint(center), new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)));
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
		public bool isKinematic { get; set; }

		/// <summary>
		/// Does nothing here; in Unity it wakes a sleeping body.
		/// </summary>
		public void WakeUp()
		{
		}
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Vector3 point { get; internal set; }
		public float distance { get; internal set; }
		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = -5)
		{
			hitInfo = new RaycastHit();
			bool hit = false;
			foreach (GameObject go in Host.gameObjects)
			{
				if (!go.activeInHierarchy || (layerMask & 1 << go.layer) == 0)
					continue;
				foreach (Component c in go.components)
				{
					Collider collider = c as Collider;
					float d;
					if (collider != null && collider.enabled && Hits(ray, collider.bounds, out d) && d <= distance && (!hit || d < hitInfo.distance))
					{
						hit = true;
						hitInfo = new RaycastHit { collider = collider, point = ray.GetPoint(d), distance = d };
					}
				}
			}
			return hit;
		}

		static bool Hits(Ray ray, Bounds b, out float distance)
		{
			// A ray starting inside a box hits it at distance 0 here; Unity's raycasts skip
			// colliders that contain the origin.
			float near = 0f, far = Mathf.Infinity;
			distance = 0f;
			for (int i = 0; i < 3; i++)
			{
				float o = ray.origin[i], d = ray.direction[i];
				if (Mathf.Abs(d) < 1e-8f)
				{
					if (o < b.min[i] || o > b.max[i])
						return false;
					continue;
				}
				float t1 = (b.min[i] - o) / d, t2 = (b.max[i] - o) / d;
				near = Mathf.Max(near, Mathf.Min(t1, t2));
				far = Mathf.Min(far, Mathf.Max(t1, t2));
				if (near > far)
					return false;
			}
			distance = near;
			return true;
		}
	}

	public struct LayerMask
	{
		static Dictionary<string, int> layers = new Dictionary<string, int> { { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 } };
		static int nextLayer = 8;

		public int value { get; set; }

		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }

		// Unity's built-in names keep their numbers; each new name gets the next free one from 8
		public static int NameToLayer(string layerName)
		{
			int layer;
			// Unity returns -1 for a name not defined in the project.
			if (!layers.TryGetValue(layerName, out layer))
				layers[layerName] = layer = nextLayer++;
			return layer;
		}
	}

	public class Camera : Behaviour
	{
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;

		public Ray ScreenPointToRay(Vector3 position)
		{
			// Reads neither orthographic nor the camera's rotation and always casts along +z,
			// where Unity casts a perspective ray when orthographic is false.
			float half = Screen.height / 2f, unit = orthographicSize / half;
			Vector3 p = transform.position;
			return new Ray(new Vector3(p.x + (position.x - Screen.width / 2f) * unit, p.y + (position.y - half) * unit, p.z), Vector3.forward);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			float half = Screen.height / 2f, unit = orthographicSize / half;
			Vector3 p = transform.position;
			return new Vector3((position.x - p.x) / unit + Screen.width / 2f, (position.y - p.y) / unit + half, position.z - p.z);
		}
	}
}
