// Stands in for HOTween (Holoville's tween engine): Tweener, one running tween. Keeps only the members the game calls.
using System.Collections.Generic;
using Holoville.HOTween.Core;

namespace Holoville.HOTween
{
	public class Tweener
	{
		internal readonly object target;
		readonly TweenParms _parms;
		float _duration;
		float _elapsed;
		bool _paused;
		bool _complete;
		bool _killed;

		internal Tweener(object target, float duration, TweenParms parms)
		{
			this.target = target;
			_parms = parms;
			_duration = duration;
			float distance = 0f;
			foreach (Plugins.PropertyTween prop in parms.props)
				distance = System.Math.Max(distance, prop.Startup(target));
			if (parms.speedBased)
				_duration = duration > 0f ? distance / duration : 0f;
		}

		/// <summary>Seconds from start to end.</summary>
		public float duration
		{
			get { return _duration; }
		}

		internal void Update(float deltaTime)
		{
			if (_paused || _complete || _killed)
				return;
			_elapsed += deltaTime;
			if (_elapsed >= _duration)
				Complete();
			else
				Apply(_elapsed / _duration);
		}

		void Apply(float t)
		{
			float eased = Ease.Apply(_parms.easeType, t);
			foreach (Plugins.PropertyTween prop in _parms.props)
				prop.Apply(target, eased);
		}

		/// <summary>Jumps to the end, calls OnComplete, and kills the tween when AutoKill.</summary>
		public void Complete()
		{
			if (_complete || _killed)
				return;
			_elapsed = _duration;
			_complete = true;
			Apply(1f);
			if (_parms.onComplete != null)
				_parms.onComplete();
			if (_parms.autoKill)
				Kill();
		}

		/// <summary>Stops the tween where it is and forgets it.</summary>
		public void Kill()
		{
			_killed = true;
			HOTween.Remove(this);
		}

		public void Pause()
		{
			_paused = true;
		}

		public void Play()
		{
			_paused = false;
		}

		/// <summary>Back to the start values, paused.</summary>
		public void Rewind()
		{
			if (_killed)
				return;
			_elapsed = 0f;
			_complete = false;
			_paused = true;
			Apply(0f);
		}
	}
}
