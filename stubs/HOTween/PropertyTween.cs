// Stands in for HOTween (Holoville's tween engine): the plug-ins that tween one property or field (float, int, Vector2,
// Vector3, Color). Keeps only what the game needs.
using System.Reflection;
using UnityEngine;

namespace Holoville.HOTween.Plugins
{
	/// <summary>One tweened property or field of the target, found by name (public or not).</summary>
	internal class PropertyTween
	{
		const BindingFlags __FLAGS = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		readonly string _name;
		readonly object _endVal;
		readonly bool _isRelative;
		PropertyInfo _property;
		FieldInfo _field;
		System.Type _type;
		object _start;
		object _end;

		internal PropertyTween(string name, object endVal, bool isRelative)
		{
			_name = name;
			_endVal = endVal;
			_isRelative = isRelative;
		}

		/// <summary>Reads the start value and works out the end; returns the distance between them.</summary>
		internal float Startup(object target)
		{
			for (System.Type t = target.GetType(); t != null && _property == null && _field == null; t = t.BaseType)
			{
				_property = t.GetProperty(_name, __FLAGS | BindingFlags.DeclaredOnly);
				if (_property == null)
					_field = t.GetField(_name, __FLAGS | BindingFlags.DeclaredOnly);
			}
			if (_property == null && _field == null)
			{
				Debug.LogError(string.Format("HOTween: {0} has no property or field {1}", target.GetType().Name, _name));
				return 0f;
			}
			_type = _property != null ? _property.PropertyType : _field.FieldType;
			_start = _property != null ? _property.GetValue(target, null) : _field.GetValue(target);

			if (_type == typeof(float))
			{
				float end = System.Convert.ToSingle(_endVal);
				_end = _isRelative ? (float)_start + end : end;
				return Mathf.Abs((float)_end - (float)_start);
			}
			if (_type == typeof(int))
			{
				int end = System.Convert.ToInt32(_endVal);
				_end = _isRelative ? (int)_start + end : end;
				return Mathf.Abs((int)_end - (int)_start);
			}
			if (_type == typeof(Vector2))
			{
				Vector2 end = _endVal is Vector3 ? (Vector2)(Vector3)_endVal : (Vector2)_endVal;
				_end = _isRelative ? (Vector2)_start + end : end;
				return Vector2.Distance((Vector2)_start, (Vector2)_end);
			}
			if (_type == typeof(Vector3))
			{
				Vector3 end = _endVal is Vector2 ? (Vector3)(Vector2)_endVal : (Vector3)_endVal;
				_end = _isRelative ? (Vector3)_start + end : end;
				return Vector3.Distance((Vector3)_start, (Vector3)_end);
			}
			if (_type == typeof(Color))
			{
				Color end = (Color)_endVal;
				_end = _isRelative ? (Color)_start + end : end;
				Color d = (Color)_end - (Color)_start;
				return Mathf.Sqrt(d.r * d.r + d.g * d.g + d.b * d.b + d.a * d.a);
			}
			Debug.LogError(string.Format("HOTween: can't tween {0} of type {1}", _name, _type.Name));
			_type = null;
			return 0f;
		}

		/// <summary>Sets the value at the eased progress t (0: start, 1: end).</summary>
		internal void Apply(object target, float t)
		{
			if (_type == null)
				return;
			object value;
			if (_type == typeof(float))
				value = (float)_start + ((float)_end - (float)_start) * t;
			else if (_type == typeof(int))
				value = Mathf.RoundToInt((int)_start + ((int)_end - (int)_start) * t);
			else if (_type == typeof(Vector2))
				value = (Vector2)_start + ((Vector2)_end - (Vector2)_start) * t;
			else if (_type == typeof(Vector3))
				value = (Vector3)_start + ((Vector3)_end - (Vector3)_start) * t;
			else
				value = (Color)_start + ((Color)_end - (Color)_start) * t;

			if (_property != null)
				_property.SetValue(target, value, null);
			else
				_field.SetValue(target, value);
		}
	}
}
