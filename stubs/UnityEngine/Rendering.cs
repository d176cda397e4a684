// Stands in for Unity's engine (UnityEngine): renderers, meshes, materials, textures, text, audio and animation,
// as plain data (nothing is drawn or heard; audio plays for its clip's length, animators count time).
using System;

namespace UnityEngine
{
	/// <summary>
	/// Holds rendering, audio and animation state as data: renderer bounds come from the filter's
	/// mesh through the transform, audio sources and animators time themselves from Host clocks
	/// when enabled, and curves keep their keys sorted by time.
	/// </summary>
	public class Renderer : Component
	{
		[NonSerialized] Material instance;

		public bool enabled { get; set; } = true;
		public Material sharedMaterial { get; set; }

		// the first read makes this renderer's own copy of its material
		public Material material
		{
			get
			{
				if (instance == null || !ReferenceEquals(instance, sharedMaterial))
				{
					instance = sharedMaterial != null ? new Material(sharedMaterial) : new Material();
					instance.name += " (Instance)";
					sharedMaterial = instance;
				}
				return instance;
			}
			set { sharedMaterial = value; }
		}

		// the mesh's bounds (a unit box without one), scaled and placed by the transform
		public Bounds bounds
		{
			get
			{
				MeshFilter filter = GetComponent<MeshFilter>();
				Bounds b = filter != null && filter.sharedMesh != null ? filter.sharedMesh.bounds : new Bounds(Vector3.zero, Vector3.one);
				return BoxCollider.Box(transform, b.center, b.size);
			}
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
	}

	public class MeshFilter : Component
	{
		/// <summary>
		/// Reading mesh here returns the shared mesh itself, unlike Unity, which gives this filter
		/// its own copy on first read.
		/// </summary>
		public Mesh mesh { get; set; }

		public Mesh sharedMesh
		{
			get { return mesh; }
			set { mesh = value; }
		}
	}

	public class Mesh : Object
	{
		public Vector3[] vertices { get; set; } = new Vector3[0];
		public Vector3[] normals { get; set; } = new Vector3[0];
		public Vector2[] uv { get; set; } = new Vector2[0];
		public int[] triangles { get; set; } = new int[0];
		public Bounds bounds { get; set; }

		public void RecalculateBounds()
		{
			if (vertices.Length == 0)
			{
				bounds = new Bounds();
				return;
			}
			Vector3 min = vertices[0], max = vertices[0];
			foreach (Vector3 v in vertices)
			{
				min = Vector3.Min(min, v);
				max = Vector3.Max(max, v);
			}
			bounds = new Bounds((min + max) * 0.5f, max - min);
		}

		/// <summary>
		/// Leaves the normals unchanged in this stub, unlike Unity, which recomputes them from the
		/// triangles and vertices.
		/// </summary>
		public void RecalculateNormals()
		{
		}
	}

	public class Material : Object
	{
		public Color color { get; set; } = Color.white;
		public Texture mainTexture { get; set; }
		public Vector2 mainTextureOffset { get; set; }

		public Material()
		{
		}

		/// <summary>
		/// Copies only the name, colour, main texture and its offset, where Unity's copy takes the
		/// shader and all its properties.
		/// </summary>
		public Material(Material source)
		{
			name = source.name;
			color = source.color;
			mainTexture = source.mainTexture;
			mainTextureOffset = source.mainTextureOffset;
		}
	}

	public class Texture : Object
	{
		public int width { get; set; }
		public int height { get; set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class Sprite : Object
	{
	}

	public class TextMesh : Component
	{
		public string text { get; set; }
	}

	public class TextAsset : Object
	{
		public TextAsset(string text)
		{
			this.text = text;
		}

		public string text { get; private set; }
	}

	public class AudioClip : Object
	{
		public AudioClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}

		public float length { get; private set; }
	}

	public class AudioSource : Behaviour
	{
		[NonSerialized] double playingUntil = -1;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool playOnAwake { get; set; } = true;

		// playing for the clip's length in real (unscaled) time
		public bool isPlaying
		{
			get { return live && Host.realtime < playingUntil; }
		}

		public void Play()
		{
			playingUntil = clip == null ? -1 : Host.realtime + clip.length;
		}

		public void Stop()
		{
			playingUntil = -1;
		}

		internal override void Enabled()
		{
			if (playOnAwake && clip != null)
				Play();
		}

		internal override void Disabled()
		{
			Stop();
		}
	}

	public struct AnimatorStateInfo
	{
		public float normalizedTime { get; internal set; }
	}

	public class Animator : Behaviour
	{
		public float stateLength = 1f;
		[NonSerialized] double enabledAt;

		// seconds of scaled time since the animator was last enabled, over the state's length
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo { normalizedTime = (float)((Host.time - enabledAt) / stateLength) };
		}

		internal override void Enabled()
		{
			enabledAt = Host.time;
		}
	}

	public struct Keyframe
	{
		public float time, value, inTangent, outTangent;

		public Keyframe(float time, float value) : this(time, value, 0f, 0f)
		{
		}

		public Keyframe(float time, float value, float inTangent, float outTangent)
		{
			this.time = time;
			this.value = value;
			this.inTangent = inTangent;
			this.outTangent = outTangent;
		}
	}

	[Serializable]
	public class AnimationCurve
	{
		Keyframe[] k;

		public AnimationCurve(params Keyframe[] keys)
		{
			this.keys = keys;
		}

		public Keyframe[] keys
		{
			get { return (Keyframe[])k.Clone(); }
			set
			{
				k = (Keyframe[])value.Clone();
				Array.Sort(k, (a, b) => a.time.CompareTo(b.time));
			}
		}

		// Hermite between the keys around time, with their tangents; held at the ends outside them
		public float Evaluate(float time)
		{
			if (k.Length == 0)
				return 0f;
			int last = k.Length - 1;
			if (time <= k[0].time)
				return k[0].value;
			if (time >= k[last].time)
				return k[last].value;
			int i = 0;
			while (time > k[i + 1].time)
				i++;
			Keyframe a = k[i], b = k[i + 1];
			float dt = b.time - a.time;
			if (dt <= 0f)
				return b.value;
			if (float.IsInfinity(a.outTangent) || float.IsInfinity(b.inTangent))
				return a.value;
			float s = (time - a.time) / dt, s2 = s * s, s3 = s2 * s;
			return (2 * s3 - 3 * s2 + 1) * a.value + (s3 - 2 * s2 + s) * a.outTangent * dt + (3 * s2 - 2 * s3) * b.value + (s3 - s2) * b.inTangent * dt;
		}

		// as Unity: an end key takes the slope to its neighbour; a middle key blends the slopes on both sides by weight
		public void SmoothTangents(int index, float weight)
		{
			if (index < 0 || index >= k.Length || k.Length < 2)
				return;
			float m;
			if (index == 0)
				m = Slope(0, 1);
			else if (index == k.Length - 1)
				m = Slope(index - 1, index);
			else
				m = (1 + weight) * 0.5f * Slope(index - 1, index) + (1 - weight) * 0.5f * Slope(index, index + 1);
			k[index].inTangent = m;
			k[index].outTangent = m;
		}

		float Slope(int from, int to)
		{
			float dx = k[to].time - k[from].time;
			return dx == 0f ? 0f : (k[to].value - k[from].value) / dx;
		}
	}
}
