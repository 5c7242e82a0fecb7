// Stand-in for Unity's serializer (the Unity 4 engine is not available; not a Unity API): which fields
// Unity serializes, their non-null defaults (serializable classes, arrays, lists, strings), and the
// deep copy that Instantiate makes of them, references inside the cloned hierarchy remapped.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class Serializer
	{
		static readonly Dictionary<Type, FieldInfo[]> _fields = new Dictionary<Type, FieldInfo[]>();

		static FieldInfo[] SerializedFields(Type type)
		{
			FieldInfo[] fields;
			if (_fields.TryGetValue(type, out fields)) return fields;
			var list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(ScriptableObject) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && IsSerializable(f.FieldType))
						list.Add(f);
			return _fields[type] = list.ToArray();
		}

		static bool IsSerializable(Type t)
		{
			if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializable(t.GetGenericArguments()[0]);
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
				|| (t.IsDefined(typeof(SerializableAttribute), false) && !t.IsGenericType && !typeof(Delegate).IsAssignableFrom(t));
		}

		static bool IsPlainClass(Type t) { return t.IsClass && t != typeof(string) && !t.IsArray && !typeof(Object).IsAssignableFrom(t) && !t.IsGenericType && !t.IsAbstract; }

		/// <summary>Unity never leaves a serialized string, array, list or serializable class null.</summary>
		internal static void InitFields(object obj, int depth = 0)
		{
			if (depth > 7) return;
			foreach (FieldInfo f in SerializedFields(obj.GetType()))
			{
				if (f.GetValue(obj) != null) continue;
				Type t = f.FieldType;
				if (t == typeof(string)) f.SetValue(obj, string.Empty);
				else if (t.IsArray) f.SetValue(obj, Array.CreateInstance(t.GetElementType(), 0));
				else if (t.IsGenericType) f.SetValue(obj, Activator.CreateInstance(t));
				else if (IsPlainClass(t) && t.GetConstructor(Type.EmptyTypes) != null)
				{
					object value = Activator.CreateInstance(t);
					InitFields(value, depth + 1);
					f.SetValue(obj, value);
				}
			}
		}

		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			var so = original as ScriptableObject;
			if (so != null)
			{
				var copy = (ScriptableObject)Activator.CreateInstance(so.GetType(), true);
				var none = new Dictionary<Object, Object>();
				CopyFields(so, copy, none);
				copy.name = so.name + "(Clone)";
				return copy;
			}
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			// Any other Object, such as a TextAsset, gives null here, while Unity returns a copy
			// of it.
			if (source == null) return null;
			var map = new Dictionary<Object, Object>();
			GameObject clone;
			Engine.Suspend(true);
			try
			{
				clone = CloneHierarchy(source, null, map);
				clone.name = source.name + "(Clone)";
				foreach (var pair in map.ToArray())
					if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map);
				if (position.HasValue) clone.transform.position = position.Value;
				if (rotation.HasValue) clone.transform.rotation = rotation.Value;
			}
			finally { Engine.Suspend(false); }
			Engine.Sync(clone);
			return original is GameObject ? clone : map[original];
		}

		static GameObject CloneHierarchy(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(source.name) { layer = source.layer, tag = source.tag };
			go._activeSelf = source._activeSelf;
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.SetParent(parent, false);
			foreach (Component c in source._components)
				if (!(c is Transform) && !c._destroyed)
				{
					Component copy = go.AddComponentNow(c.GetType());
					var b = c as Behaviour;
					if (b != null) ((Behaviour)copy).SetEnabledSilently(b.enabled);
					map[c] = copy;
				}
			foreach (Transform child in source.transform._children.ToArray())
				CloneHierarchy(child.gameObject, go.transform, map);
			return go;
		}

		static void CopyFields(object from, object to, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in SerializedFields(from.GetType()))
				f.SetValue(to, CopyValue(f.GetValue(from), map));
		}

		static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			if (value == null) return null;
			var obj = value as Object;
			if (obj != null)
			{
				Object mapped;
				return map.TryGetValue(obj, out mapped) ? mapped : obj;
			}
			Type t = value.GetType();
			if (t.IsArray)
			{
				var src = (Array)value;
				Array dst = Array.CreateInstance(t.GetElementType(), src.Length);
				for (int i = 0; i < src.Length; i++) dst.SetValue(CopyValue(src.GetValue(i), map), i);
				return dst;
			}
			if (value is IList && t.IsGenericType)
			{
				var dst = (IList)Activator.CreateInstance(t);
				foreach (object item in (IList)value) dst.Add(CopyValue(item, map));
				return dst;
			}
			if (IsPlainClass(t))
			{
				// Unity builds serialized classes without calling a constructor that takes arguments.
				object dst = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
					? Activator.CreateInstance(t, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
				CopyFields(value, dst, map);
				return dst;
			}
			return value;
		}
	}
}
