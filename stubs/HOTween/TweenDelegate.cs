// Stand-in for HOTween (Holoville.HOTween.Core): TweenDelegate, the callback types.
namespace Holoville.HOTween.Core
{
	public class TweenDelegate
	{
		public delegate void TweenCallback ();
	}
}
