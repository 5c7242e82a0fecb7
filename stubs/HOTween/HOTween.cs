// Stands in for HOTween (Holoville's tween engine). Keeps only the members the game calls.
using System.Collections.Generic;
using UnityEngine;

namespace Holoville.HOTween
{
	/// <summary>
	/// Creates and runs the tweens. Init makes a hidden object whose Update advances every tween each frame
	/// (To calls Init itself when needed; the tweens go with the runner). A tween whose Unity target was destroyed is dropped.
	/// </summary>
	public static class HOTween
	{
		static readonly List<Tweener> _tweens = new List<Tweener>();
		static HOTweenComponent _component;

		/// <param name="permanentInstance">the tween runner survives scene loads</param>
		/// <param name="renameInstanceToCountTweens">the runner's name shows the number of running tweens</param>
		/// <param name="allowOverwriteManager">(kept for the call; tweens of the same property are not overwritten here)</param>
		public static void Init(bool permanentInstance, bool renameInstanceToCountTweens, bool allowOverwriteManager)
		{
			// (a runner the engine no longer runs, after a reset, is replaced)
			if (_component != null && Object.FindObjectOfType<HOTweenComponent>() == _component)
				return;
			_tweens.Clear();
			GameObject go = new GameObject("HOTween");
			go.hideFlags = HideFlags.HideInHierarchy;
			_component = go.AddComponent<HOTweenComponent>();
			_component.RenameToCountTweens = renameInstanceToCountTweens;
			if (permanentInstance)
				Object.DontDestroyOnLoad(go);
		}

		/// <summary>Tweens the properties or fields named in the parms of the target, over duration seconds
		/// (or at duration units per second when SpeedBased).</summary>
		public static Tweener To(object target, float duration, TweenParms parms)
		{
			Init(false, false, false);
			Tweener tweener = new Tweener(target, duration, parms);
			_tweens.Add(tweener);
			return tweener;
		}

		/// <summary>The live tweens of the target (the tweens here have no nested tweens).</summary>
		public static List<Tweener> GetTweenersByTarget(object target, bool includeNestedTweens)
		{
			return _tweens.FindAll(t => t.target == target);
		}

		internal static void Remove(Tweener tweener)
		{
			_tweens.Remove(tweener);
		}

		internal static void Update(float deltaTime)
		{
			foreach (Tweener tweener in _tweens.ToArray())
			{
				Object unityTarget = tweener.target as Object;
				if (tweener.target is Object && unityTarget == null)
					tweener.Kill();
				else
					tweener.Update(deltaTime);
			}
			if (_component.RenameToCountTweens)
				_component.name = string.Format("HOTween : {0}", _tweens.Count);
		}
	}

	/// <summary>The hidden runner made by HOTween.Init.</summary>
	public class HOTweenComponent : MonoBehaviour
	{
		public bool RenameToCountTweens;

		void Update()
		{
			HOTween.Update(Time.deltaTime);
		}
	}
}
