// Stand-in for the Unity engine (it can't be had here): the components that the game's scripts use.
// They keep their state for the host to show; nothing is drawn or heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Sprite : Object { }

	public class Texture : Object { }

	public class AudioClip : Object { }

	public class GUIText : Behaviour { }

	public class TextMesh : Component
	{
		public string text;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		internal Color color = new Color(1, 1, 1, 1);

		// Each renderer has its own material, as in the engine.
		public Material material { get { return new Material(this); } }
	}

	public class Material
	{
		readonly Renderer owner;

		internal Material(Renderer owner) { this.owner = owner; }

		public Color color { get { return owner.color; } set { owner.color = value; } }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class Animator : Behaviour
	{
		public string state;
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public void Play(string stateName) { state = stateName; }
		public void SetBool(string name, bool value) { bools[name] = value; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;

		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			AudioSource source = new GameObject("One shot audio").AddComponent<AudioSource>();
			source.transform.position = position;
			source.clip = clip;
			source.Play();
		}
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public bool isKinematic;
		internal Vector2 force;

		// Applied at the next physics step.
		public void AddForce(Vector2 force) { this.force = this.force + force; }
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;

		internal Vector2 center { get { return transform.position; } }

		internal Vector2 half
		{
			get
			{
				Vector2 size = ((BoxCollider2D)this).size;
				Vector3 scale = transform.lossyScale;
				return new Vector2(Math.Abs(size.x * scale.x) / 2, Math.Abs(size.y * scale.y) / 2);
			}
		}

		// Boxes that only touch at an edge count as touching, not as overlapping.
		internal bool Overlaps(Collider2D other, bool touching)
		{
			float dx = half.x + other.half.x - Math.Abs(center.x - other.center.x);
			float dy = half.y + other.half.y - Math.Abs(center.y - other.center.y);
			return touching ? dx >= 0 && dy >= 0 : dx > 0 && dy > 0;
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
	}

	public class Collision2D
	{
		public GameObject gameObject { get; internal set; }
	}

	public class BoxCollider : Component
	{
		public Vector3 size = Vector3.one;
	}

	// Orthographic, looking along z.
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		public static Camera main
		{
			get
			{
				GameObject g = GameObject.FindWithTag("MainCamera");
				return g == null ? null : g.GetComponent<Camera>();
			}
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			float height = orthographicSize, width = height * Screen.width / Screen.height;
			Vector3 c = transform.position;
			return new Ray(new Vector3(c.x + (position.x / Screen.width * 2 - 1) * width, c.y + (position.y / Screen.height * 2 - 1) * height, c.z), transform.forward);
		}
	}
}
