// Stand-in for UnityEngine.GameObject and Component (the Unity 4 engine is not available): the
// component list, active state, the Unity 4 component shortcuts and SendMessage.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	public sealed partial class GameObject : Object
	{
		internal readonly List<Component> _components = new List<Component>();
		internal bool _activeSelf = true;
		internal bool _isAsset;
		internal bool _dontDestroyOnLoad;
		readonly Transform _transform;

		public int layer;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			_isAsset = Engine.CreatingAssets;
			_transform = (Transform)AddComponentNow(typeof(Transform));
			Engine.Register(this);
			foreach (Type t in components)
				AddComponent(t);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return _transform; } }
		public bool activeSelf { get { return _activeSelf; } }
		public bool activeInHierarchy
		{
			get { return _activeSelf && (_transform.parent == null || _transform.parent.gameObject.activeInHierarchy); }
		}
		internal bool _IsLive { get { return !_isAsset && !_destroyed; } }

		public void SetActive(bool value)
		{
			if (_activeSelf == value) return;
			_activeSelf = value;
			Engine.Sync(this);
		}

		/// <summary>
		/// This is a plain string comparison, so a tag that was never defined just gives false.
		/// Unity reports an error for a tag that is not defined in the tag manager.
		/// </summary>
		public bool CompareTag(string t) { return tag == t; }

		public Component AddComponent(Type componentType)
		{
			Component c = AddComponentNow(componentType);
			Engine.Sync(this);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		internal Component AddComponentNow(Type componentType)
		{
			foreach (RequireComponent rc in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(rc.m_Type0) == null)
					AddComponentNow(rc.m_Type0);
			var c = (Component)Activator.CreateInstance(componentType, true);
			c._gameObject = this;
			Serializer.InitFields(c);
			_components.Add(c);
			Engine.Register(c);
			return c;
		}

		public Component GetComponent(Type type) { return _components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c._destroyed); }
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(string type) { return _components.FirstOrDefault(c => c.GetType().Name == type && !c._destroyed); }
		public Component[] GetComponents(Type type) { return _components.Where(c => type.IsInstanceOfType(c) && !c._destroyed).ToArray(); }
		public T[] GetComponents<T>() { return GetComponents(typeof(T)).Cast<T>().ToArray(); }

		internal IEnumerable<GameObject> SelfAndDescendants(bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy) yield break;
			yield return this;
			foreach (Transform child in _transform._children.ToArray())
				foreach (GameObject go in child.gameObject.SelfAndDescendants(includeInactive))
					yield return go;
		}
		public Component GetComponentInChildren(Type type) { return GetComponentsInChildren(type, false).FirstOrDefault(); }
		public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T)); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
		{
			return SelfAndDescendants(includeInactive).SelectMany(go => go.GetComponents(type)).ToArray();
		}
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray(); }
		public Component GetComponentInParent(Type type)
		{
			for (Transform t = _transform; t != null; t = t.parent)
				if (t.gameObject.activeInHierarchy && t.gameObject.GetComponent(type) != null) return t.gameObject.GetComponent(type);
			return null;
		}
		public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			if (!activeInHierarchy) return;
			bool received = false;
			foreach (Component c in _components.ToArray())
			{
				if (c._destroyed || !(c is MonoBehaviour)) continue;
				MethodInfo m = Engine.FindMessage(c.GetType(), methodName);
				if (m == null) continue;
				received = true;
				Engine.Invoke(c, m, m.GetParameters().Length == 0 ? null : new[] { value });
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!", this);
		}
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		/// <summary>
		/// The options argument is ignored: every object is sent the message with
		/// DontRequireReceiver, so no missing-receiver error is ever logged. Unity logs one when
		/// RequireReceiver is passed and nothing receives the message.
		/// </summary>
		public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.DontRequireReceiver)
		{
			foreach (GameObject go in SelfAndDescendants(false).ToArray())
				go.SendMessage(methodName, parameter, SendMessageOptions.DontRequireReceiver);
		}

		public static GameObject Find(string name)
		{
			// Only an exact match on an object's own name is found here. Unity also accepts a name
			// containing '/' and walks the hierarchy like a path.
			return Engine.LiveGameObjects().FirstOrDefault(go => go.activeInHierarchy && go.name == name);
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
	}

	public partial class Component : Object
	{
		internal GameObject _gameObject;

		public GameObject gameObject { get { return _gameObject; } }
		public Transform transform { get { return _gameObject.transform; } }
		public string tag { get { return _gameObject.tag; } set { _gameObject.tag = value; } }

		public Component GetComponent(Type type) { return _gameObject.GetComponent(type); }
		public T GetComponent<T>() { return _gameObject.GetComponent<T>(); }
		public Component GetComponent(string type) { return _gameObject.GetComponent(type); }
		public Component[] GetComponents(Type type) { return _gameObject.GetComponents(type); }
		public T[] GetComponents<T>() { return _gameObject.GetComponents<T>(); }
		public Component GetComponentInChildren(Type type) { return _gameObject.GetComponentInChildren(type); }
		public T GetComponentInChildren<T>() { return _gameObject.GetComponentInChildren<T>(); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) { return _gameObject.GetComponentsInChildren(type, includeInactive); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return _gameObject.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return _gameObject.GetComponentInParent<T>(); }
		public bool CompareTag(string t) { return _gameObject.CompareTag(t); }

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { _gameObject.SendMessage(methodName, value, options); }
		public void SendMessage(string methodName, SendMessageOptions options) { _gameObject.SendMessage(methodName, null, options); }
		public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.DontRequireReceiver) { _gameObject.BroadcastMessage(methodName, parameter, options); }

		public Renderer renderer { get { return _gameObject.renderer; } }
		public Collider collider { get { return _gameObject.collider; } }
		public Collider2D collider2D { get { return _gameObject.collider2D; } }
		public Animation animation { get { return _gameObject.animation; } }
		public AudioSource audio { get { return _gameObject.audio; } }
		public Camera camera { get { return _gameObject.camera; } }
		public GUIText guiText { get { return _gameObject.guiText; } }
		public ParticleSystem particleSystem { get { return _gameObject.particleSystem; } }
	}

	public partial class Behaviour : Component
	{
		bool _enabled = true;
		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value) return;
				_enabled = value;
				Engine.Sync(gameObject);
			}
		}
		public bool isActiveAndEnabled { get { return _enabled && gameObject.activeInHierarchy && !_destroyed; } }
		internal void SetEnabledSilently(bool value) { _enabled = value; }
	}
}
