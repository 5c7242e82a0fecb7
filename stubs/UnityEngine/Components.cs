// Stand-in for Unity's assets and built-in components (the Unity 4 engine is not available): plain
// objects that keep their state. Nothing is drawn or heard: a renderer keeps its sprite, material and
// colour, an Animator records its triggers and bools, a movie plays for its duration, then stops.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public partial class TextAsset : Object
	{
		readonly string _text;
		public TextAsset(string text) { _text = text; }
		public string text { get { return _text; } }
		public byte[] bytes { get { return System.Text.Encoding.UTF8.GetBytes(_text); } }
	}

	public partial class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public partial class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public partial class MovieTexture : Texture
	{
		readonly float _duration;
		float _startTime = -1f;

		/// <summary>A movie of the given length in seconds (its content is not played).</summary>
		public MovieTexture(float duration) { _duration = duration; }
		public float duration { get { return _duration; } }
		public bool isReadyToPlay { get { return true; } }
		public bool isPlaying { get { return _startTime >= 0f && Time.time < _startTime + _duration; } }
		public void Play() { if (!isPlaying) _startTime = Time.time; }
		public void Stop() { _startTime = -1f; }
		public void Pause() { _startTime = -1f; }
	}

	public partial class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public Rect textureRect { get { return rect; } }
		public Vector2 pivot { get; private set; }
		public float pixelsPerUnit { get; private set; }
		public Bounds bounds
		{
			get { return new Bounds((rect.size * 0.5f - pivot) / pixelsPerUnit, rect.size / pixelsPerUnit); }
		}

		/// <summary>The pivot is given in normalized coordinates of the rect, as in Unity 4.</summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
		{
			return new Sprite { texture = texture, rect = rect, pivot = Vector2.Scale(pivot, rect.size), pixelsPerUnit = pixelsPerUnit };
		}
	}

	public partial class Material : Object
	{
		readonly Dictionary<string, object> _properties = new Dictionary<string, object>();
		public Material() { }
		public Material(Material source) { foreach (var p in source._properties) _properties[p.Key] = p.Value; name = source.name; }

		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Vector2 mainTextureOffset { get { return Get("_MainTex_Offset", Vector2.zero); } set { _properties["_MainTex_Offset"] = value; } }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

		T Get<T>(string key, T fallback) { object v; return _properties.TryGetValue(key, out v) ? (T)v : fallback; }
		public void SetColor(string propertyName, Color value) { _properties[propertyName] = value; }
		public Color GetColor(string propertyName) { return Get(propertyName, Color.white); }
		public void SetFloat(string propertyName, float value) { _properties[propertyName] = value; }
		public float GetFloat(string propertyName) { return Get(propertyName, 0f); }
		public void SetTexture(string propertyName, Texture value) { _properties[propertyName] = value; }
		public Texture GetTexture(string propertyName) { return Get<Texture>(propertyName, null); }
		/// <summary>
		/// True only for properties set on this material, whereas Unity answers from the material's
		/// shader.
		/// </summary>
		public bool HasProperty(string propertyName) { return _properties.ContainsKey(propertyName); }
	}

	public partial class AudioClip : Object
	{
		public float length { get; private set; }
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream)
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	public partial class Renderer : Component
	{
		Material _material;
		public bool enabled = true;
		public int sortingOrder;
		public string sortingLayerName = "Default";
		/// <summary>
		/// In Unity, material gives the renderer its own copy of the shared material on first use;
		/// here material and sharedMaterial are one object, so a change made through either shows
		/// in both.
		/// </summary>
		public Material material { get { return _material ?? (_material = new Material()); } set { _material = value; } }
		public Material sharedMaterial { get { return material; } set { _material = value; } }
		public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
		/// <summary>
		/// Unity gives the world bounds of what is drawn; this stub gives a zero-size box at the
		/// transform's position, which MeshRenderer and a SpriteRenderer without a sprite inherit.
		/// </summary>
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public partial class MeshRenderer : Renderer { }

	public partial class SkinnedMeshRenderer : Renderer
	{
		public Bounds localBounds = new Bounds(Vector3.zero, Vector3.one);
		public override Bounds bounds
		{
			get { return new Bounds(transform.TransformPoint(localBounds.center), Vector3.Scale(localBounds.size, transform.lossyScale)); }
		}
	}

	public partial class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
		public override Bounds bounds
		{
			get
			{
				if (sprite == null) return base.bounds;
				return new Bounds(transform.TransformPoint(sprite.bounds.center), Vector3.Scale(sprite.bounds.size, transform.lossyScale));
			}
		}
	}

	public partial class Collider : Component
	{
		public bool enabled = true;
	}

	public partial class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		public Vector3 center;
	}

	public partial class Collider2D : Behaviour { }

	public partial class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;
	}

	public partial class Animation : Behaviour
	{
		/// <summary>
		/// This stub plays nothing: isPlaying is always false and Play returns true at once,
		/// whereas Unity reports a running clip.
		/// </summary>
		public bool isPlaying { get { return false; } }
		public bool Play() { return true; }
		public bool Play(string animation) { return true; }
		public void Stop() { }
		public void Rewind() { }
	}

	/// <summary>Records its parameters. Its controller's clip events are given by AddClipEvent.</summary>
	public partial class Animator : Behaviour
	{
		readonly Dictionary<string, bool> _bools = new Dictionary<string, bool>();
		readonly Dictionary<string, float> _floats = new Dictionary<string, float>();
		readonly HashSet<string> _triggers = new HashSet<string>();
		// Serialized: an instance (Instantiate) keeps its prefab's controller, so its clip events
		[Serializable] class ClipEvent { public string Parameter, Function; public float Time; }
		[SerializeField] List<ClipEvent> _clipEvents = new List<ClipEvent>();

		/// <summary>Stand-in for the controller asset: the clip that the trigger (or bool turned on) starts sends the message
		/// to the Animator's GameObject after the given time, as a Unity animation event would.</summary>
		public void AddClipEvent(string trigger, float time, string functionName)
		{
			_clipEvents.Add(new ClipEvent { Parameter = trigger, Function = functionName, Time = time });
		}


		// A trigger that starts a clip is consumed by its transition at once.
		public void SetTrigger(string name)
		{
			if (!PlayClip(name)) _triggers.Add(name);
		}

		bool PlayClip(string parameter)
		{
			var events = _clipEvents.Where(e => e.Parameter == parameter).ToArray();
			foreach (var e in events)
			{
				string function = e.Function;
				Engine.AddTimer(this, parameter, e.Time, -1f, () => gameObject.SendMessage(function, null, SendMessageOptions.DontRequireReceiver));
			}
			return events.Length > 0;
		}
		public void ResetTrigger(string name) { _triggers.Remove(name); }
		public void SetBool(string name, bool value)
		{
			if (value && !GetBool(name)) PlayClip(name);
			_bools[name] = value;
		}
		public bool GetBool(string name) { bool v; return _bools.TryGetValue(name, out v) && v; }
		public void SetFloat(string name, float value) { _floats[name] = value; }
		public float GetFloat(string name) { float v; return _floats.TryGetValue(name, out v) ? v : 0f; }
		/// <summary>
		/// Starts at 0 in this stub, whereas Unity's Animator speed defaults to 1.
		/// </summary>
		public float speed { get; set; }
	}

	public partial class AudioSource : Behaviour
	{
		float _startTime = -1f;
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool mute;
		public bool playOnAwake = true;
		public bool isPlaying { get { return _startTime >= 0f && (loop || clip == null || Time.time < _startTime + clip.length); } }
		public void Play() { _startTime = Time.time; }
		public void Stop() { _startTime = -1f; }
		public void Pause() { _startTime = -1f; }
		/// <summary>
		/// PlayOneShot plays nothing here, unlike Unity, which plays the clip once on this source.
		/// </summary>
		public void PlayOneShot(AudioClip clip, float volumeScale = 1f) { }
	}

	public partial class Camera : Behaviour
	{
		public Rect rect = new Rect(0f, 0f, 1f, 1f);
		public float orthographicSize = 5f;
		/// <summary>
		/// The conversions below always project orthographically whatever this flag holds, whereas
		/// Unity projects in perspective when it is false.
		/// </summary>
		public bool orthographic = true;
		public float depth;
		public int cullingMask = -1;
		public Color backgroundColor = Color.black;

		public static Camera main
		{
			get { return (Camera)Engine.FindObjects(typeof(Camera)).FirstOrDefault(c => ((Camera)c).enabled && ((Camera)c).CompareTag("MainCamera")); }
		}
		public float aspect { get { return Screen.width * rect.width / (Screen.height * rect.height); } }

		// Orthographic projection along z.
		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) / (2f * orthographicSize * aspect) + 0.5f, (p.y - c.y) / (2f * orthographicSize) + 0.5f, p.z - c.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			Vector3 c = transform.position;
			return new Vector3((v.x - 0.5f) * 2f * orthographicSize * aspect + c.x, (v.y - 0.5f) * 2f * orthographicSize + c.y, v.z + c.z);
		}
		public Vector3 ScreenToViewportPoint(Vector3 s) { return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z); }
		public Vector3 ViewportToScreenPoint(Vector3 v) { return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z); }
		public Vector3 ScreenToWorldPoint(Vector3 s) { return ViewportToWorldPoint(ScreenToViewportPoint(s)); }
		public Vector3 WorldToScreenPoint(Vector3 p) { return ViewportToScreenPoint(WorldToViewportPoint(p)); }
	}

	public partial class ParticleSystem : Component
	{
		bool _playing;
		public float emissionRate = 10f;
		public bool enableEmission = true;
		public bool loop = true;
		public Color startColor = Color.white;
		public bool isPlaying { get { return _playing; } }
		public bool isStopped { get { return !_playing; } }
		public void Play() { _playing = true; }
		public void Stop() { _playing = false; }
		public void Pause() { _playing = false; }
		/// <summary>
		/// Clear removes nothing, and IsAlive follows only Play and Stop, whereas in Unity IsAlive
		/// stays true while emitted particles still live after Stop.
		/// </summary>
		public void Clear() { }
		public bool IsAlive() { return _playing; }
	}

	public partial class GUIText : Behaviour
	{
		public string text = string.Empty;
		public Vector2 pixelOffset;
		public Color color = Color.white;
		public int fontSize;
	}
}
