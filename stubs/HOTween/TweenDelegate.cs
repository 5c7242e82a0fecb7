// Stands in for HOTween (Holoville's tween engine): the callback types. Keeps only the members the game calls.
namespace Holoville.HOTween.Core
{
	public class TweenDelegate
	{
		public delegate void TweenCallback();
	}
}
