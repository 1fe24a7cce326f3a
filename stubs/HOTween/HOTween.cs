// Stand-in for HOTween (Holoville.HOTween): the static entry point that starts, kills and runs tweens.
using System.Collections.Generic;
using UnityEngine;

namespace Holoville.HOTween
{
	public static class HOTween
	{
		static readonly List<Tweener> tweens = new List<Tweener>();
		static GameObject runnerObject;

		public static Tweener To (object target, float duration, TweenParms parms)
		{
			EnsureRunner();
			Tweener tweener = new Tweener(target, duration, parms);
			tweens.Add(tweener);
			return tweener;
		}

		// Stops every tween of the target at once, without their OnComplete; returns how many.
		public static int Kill (object target)
		{
			int count = 0;
			foreach (Tweener tweener in tweens.ToArray())
			{
				if (!ReferenceEquals(tweener.target, target)) continue;
				tweener.killed = true;
				tweens.Remove(tweener);
				count++;
			}
			return count;
		}

		// One frame for every tween, from the hidden runner.
		internal static void Step (float deltaTime)
		{
			foreach (Tweener tweener in tweens.ToArray())
			{
				if (tweener.killed) continue;
				if (tweener.TargetGone() || tweener.Step(deltaTime)) tweens.Remove(tweener);
			}
		}

		// The runner lives on its own object, kept across scene loads; made again if it was destroyed.
		static void EnsureRunner ()
		{
			if (runnerObject != null) return;
			if (!ReferenceEquals(runnerObject, null)) tweens.Clear();
			runnerObject = new GameObject("HOTween");
			runnerObject.AddComponent<HOTweenRunner>();
			Object.DontDestroyOnLoad(runnerObject);
		}
	}

	// Hidden behaviour that drives the tweens each frame.
	internal class HOTweenRunner : MonoBehaviour
	{
		void Update ()
		{
			HOTween.Step(Time.deltaTime);
		}
	}
}
