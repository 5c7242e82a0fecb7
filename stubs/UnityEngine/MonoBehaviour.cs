// Stand-in for UnityEngine.MonoBehaviour, ScriptableObject and the coroutine types (the Unity 4 engine
// is not available). Coroutines run their first step at once, then are resumed by the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float _seconds;
		public WaitForSeconds(float seconds) { _seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		public float progress { get { return isDone ? 1f : 0f; } }
		public bool allowSceneActivation { get; set; }
		public int priority { get; set; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour _owner;
		internal readonly IEnumerator _routine;
		readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
		object _waitingOn;
		float _resumeTime;
		internal bool _done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			_owner = owner;
			_routine = routine;
			_stack.Push(routine);
		}

		internal bool IsReady
		{
			get
			{
				if (_waitingOn is Coroutine) return ((Coroutine)_waitingOn)._done;
				if (_waitingOn is AsyncOperation) return ((AsyncOperation)_waitingOn).isDone;
				return Time.time >= _resumeTime;
			}
		}

		// Runs the routine until its next yield; nested IEnumerators run inside it.
		internal void Step()
		{
			_waitingOn = null;
			_resumeTime = 0f;
			while (!_done)
			{
				IEnumerator top = _stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e)
				{
					Debug.LogException(e, _owner);
					_done = true;
					return;
				}
				if (!moved)
				{
					_stack.Pop();
					if (_stack.Count == 0) _done = true;
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator)
				{
					_stack.Push((IEnumerator)y);
					continue;
				}
				// WaitForEndOfFrame and WaitForFixedUpdate fall to the last branch here, a wait of
				// about one frame, whereas Unity resumes them at the end of the same frame or at
				// the next physics step.
				if (y is WaitForSeconds) _resumeTime = Time.time + ((WaitForSeconds)y)._seconds - Time.deltaTime * 0.5f;
				else if (y is Coroutine || y is AsyncOperation) _waitingOn = y;
				else _resumeTime = Time.time + Time.deltaTime * 0.5f;
				return;
			}
		}
	}

	public partial class MonoBehaviour : Behaviour
	{
		internal bool _awoken, _onEnabled, _started;
		internal bool _IsRunnable { get { return !_destroyed && gameObject._IsLive && gameObject.activeInHierarchy; } }

		public bool useGUILayout { get; set; }

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!", this);
				return null;
			}
			var c = new Coroutine(this, routine);
			Engine.StartCoroutine(c);
			return c;
		}
		public Coroutine StartCoroutine(string methodName, object value = null)
		{
			var m = Engine.FindMessage(GetType(), methodName);
			return StartCoroutine((IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value }));
		}
		public void StopCoroutine(IEnumerator routine) { Engine.StopCoroutines(this, c => c._routine == routine); }
		public void StopCoroutine(Coroutine routine) { if (routine != null) routine._done = true; }
		public void StopAllCoroutines() { Engine.StopCoroutines(this, c => true); }

		public void Invoke(string methodName, float time) { Engine.Invoke(this, methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.Invoke(this, methodName, time, repeatRate); }
		public void CancelInvoke() { Engine.CancelInvoke(this, null); }
		public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }
		public bool IsInvoking(string methodName) { return Engine.IsInvoking(this, methodName); }

		public static void print(object message) { Debug.Log(message); }
	}

	public partial class ScriptableObject : Object
	{
		public static ScriptableObject CreateInstance(Type type)
		{
			var so = (ScriptableObject)Activator.CreateInstance(type, true);
			Serializer.InitFields(so);
			return so;
		}
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
	}
}
