// Stands in for HOTween (Holoville's tween engine): TweenParms, the chained settings of a tween. Keeps only the members the game calls.
using System.Collections.Generic;
using Holoville.HOTween.Core;

namespace Holoville.HOTween
{
	public class TweenParms
	{
		internal string id;
		internal bool autoKill = true;
		internal bool speedBased;
		internal EaseType easeType = EaseType.EaseOutQuad;
		internal TweenDelegate.TweenCallback onComplete;
		internal readonly List<Plugins.PropertyTween> props = new List<Plugins.PropertyTween>();

		public TweenParms Id(string id)
		{
			this.id = id;
			return this;
		}

		/// <summary>Tweens the property or field to the value.</summary>
		public TweenParms Prop(string propName, object endVal)
		{
			return Prop(propName, endVal, false);
		}

		/// <summary>Tweens the property or field to the value, or by the value when isRelative.</summary>
		public TweenParms Prop(string propName, object endVal, bool isRelative)
		{
			props.Add(new Plugins.PropertyTween(propName, endVal, isRelative));
			return this;
		}

		/// <summary>Kill the tween once complete (the default).</summary>
		public TweenParms AutoKill(bool active)
		{
			autoKill = active;
			return this;
		}

		/// <summary>The duration given to To is a speed, in units per second.</summary>
		public TweenParms SpeedBased(bool speedBased)
		{
			this.speedBased = speedBased;
			return this;
		}

		public TweenParms Ease(EaseType easeType)
		{
			this.easeType = easeType;
			return this;
		}

		public TweenParms OnComplete(TweenDelegate.TweenCallback function)
		{
			onComplete = function;
			return this;
		}
	}
}
