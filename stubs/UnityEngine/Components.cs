// Stand-in for Unity's built-in components and assets that the game touches: renderers, sprites,
// materials, textures, the animator, audio, 2D colliders and physics. No drawing, no sound and no
// physics solver: each holds the values the game sets, and the animator records what it is told.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	// A blank placeholder: a size in pixels on a blank texture.
	public class Sprite : Object
	{
		public Rect rect = new Rect(0, 0, 100, 100);
		public float pixelsPerUnit = 100;
		public Texture2D texture = new Texture2D(100, 100);

		public Bounds bounds { get { return new Bounds(Vector3.zero, new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0)); } }
	}

	public class Texture2D : Object
	{
		public int width, height;

		public Texture2D(int width, int height) { this.width = width; this.height = height; }

		// A valid PNG of the texture's size, all white.
		public byte[] EncodeToPNG() { return BlankPng.Encode(width, height); }
	}

	public class Material : Object
	{
		[SerializeField] Dictionary<string, object> properties = new Dictionary<string, object>();

		public Material() { }

		public Material(Material source)
		{
			properties = new Dictionary<string, object>(source.properties);
			mainTexture = source.mainTexture;
		}

		public Texture2D mainTexture;

		public void SetTexture(string n, Texture2D value) { properties[n] = value; }

		public void SetVector(string n, Vector4 value) { properties[n] = value; }

		public void SetFloat(string n, float value) { properties[n] = value; }

		public void SetInt(string n, int value) { properties[n] = value; }
	}

	public class Renderer : Component
	{
		[SerializeField] bool enabledValue = true;
		public Material sharedMaterial = new Material();
		public int sortingOrder;
		public int sortingLayerID;

		public bool enabled { get { return enabledValue; } set { enabledValue = value; } }

		public Material material { get { return sharedMaterial; } set { sharedMaterial = value; } }

		public string sortingLayerName
		{
			get { return sortingLayerID == 0 ? "Default" : "UI"; }
			set { sortingLayerID = value == "Default" ? 0 : 1; }
		}

		public Bounds bounds { get { return new Bounds(transform.position, Vector3.Scale(Size, transform.lossyScale)); } }

		protected virtual Vector3 Size { get { return Vector3.one; } }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
		public bool flipX;

		protected override Vector3 Size { get { return sprite == null ? Vector3.zero : sprite.bounds.size; } }
	}

	public class MeshRenderer : Renderer { }

	public class TextMesh : Component
	{
		public string text = "";
	}

	public enum AnimatorControllerParameterType { Float = 1, Int = 3, Bool = 4, Trigger = 9 }

	public class AnimatorControllerParameter
	{
		public string name;
		public AnimatorControllerParameterType type;
	}

	// Records triggers, bools, ints, floats and the state played; the scene builder may declare
	// the controller's parameters.
	public class Animator : Behaviour
	{
		public List<AnimatorControllerParameter> declared = new List<AnimatorControllerParameter>();
		public readonly HashSet<string> triggers = new HashSet<string>();
		public readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public readonly List<string> history = new List<string>();
		public string state = "";
		public float speed = 1;
		// Animation events: methods sent to the object when the clip ends; the clip plays from the
		// object's activation, or from one of eventTriggers when they are named.
		public List<string> endEvents = new List<string>();
		public float length = 1;
		public List<string> eventTriggers = new List<string>();
		float playing = -1;

		void OnEnable()
		{
			if (eventTriggers.Count == 0)
				playing = 0;
		}

		void Update()
		{
			if (playing < 0 || (playing += Time.deltaTime) < length)
				return;
			playing = -1;
			foreach (string e in endEvents)
				gameObject.SendMessage(e);
		}

		public AnimatorControllerParameter[] parameters { get { return declared.ToArray(); } }

		public int parameterCount { get { return declared.Count; } }

		public void SetTrigger(string n)
		{
			triggers.Add(n);
			history.Add(n);
			if (eventTriggers.Contains(n))
				playing = 0;
		}

		public void ResetTrigger(string n) { triggers.Remove(n); }

		public void SetFloat(string n, float v) { values[n] = v; }

		public void Play(string stateName) { state = stateName; history.Add(stateName); }

		public void Play(string stateName, int layer) { Play(stateName); }

		public void Play(string stateName, int layer, float normalizedTime) { Play(stateName); }
	}

	public class AudioClip : Object
	{
		public float length = 1;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop, mute;
		public float pitch = 1;

		bool playing;
		float started;

		// A clip that does not loop plays for its length.
		public bool isPlaying { get { return playing && (loop || clip == null || Time.time - started < clip.length); } }

		public void Play()
		{
			playing = true;
			started = Time.time;
		}

		public void Stop() { playing = false; }
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;

		public virtual Bounds bounds { get { return new Bounds(transform.position + (Vector3)offset, Vector3.zero); } }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;

		public override Bounds bounds { get { return new Bounds(transform.position + (Vector3)offset, Vector3.Scale(size, transform.lossyScale)); } }
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;

		public override Bounds bounds { get { float d = radius * 2 * Mathf.Abs(transform.lossyScale.x); return new Bounds(transform.position + (Vector3)offset, new Vector3(d, d, 0)); } }
	}

	public class Rigidbody2D : Component
	{
		public bool isKinematic;
		public Vector2 velocity;
		public float gravityScale = 1;
	}

	public class SpringJoint2D : Behaviour
	{
		public float distance = 1;
		public Vector2 connectedAnchor;
		public Rigidbody2D connectedBody;
	}
}
