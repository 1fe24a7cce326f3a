// Stand-in for HOTween (Holoville.HOTween): Tweener, one running tween of a target's fields and properties.
using System.Collections.Generic;
using Holoville.HOTween.Plugins;
using UnityEngine;

namespace Holoville.HOTween
{
	public class Tweener
	{
		internal readonly object target;
		internal bool killed;

		readonly float duration;
		readonly TweenParms parms;
		readonly List<PropertyPlugin> plugins = new List<PropertyPlugin>();
		bool started;
		float delayLeft;
		float elapsed;

		internal Tweener (object target, float duration, TweenParms parms)
		{
			this.target = target;
			this.duration = duration;
			this.parms = parms;
			delayLeft = parms.delay;
		}

		// A target that is a destroyed engine object takes its tweens with it.
		internal bool TargetGone ()
		{
			Object unityObject = target as Object;
			return ReferenceEquals(target, null) || (!ReferenceEquals(unityObject, null) && unityObject == null);
		}

		// Advances the tween; true when it has ended (OnComplete has then been called).
		internal bool Step (float deltaTime)
		{
			if (!started)
			{
				delayLeft -= deltaTime;
				if (delayLeft > 0) return false;
				deltaTime = -delayLeft;
				Startup();
			}
			elapsed += deltaTime;

			int loops = parms.loops == 0 ? 1 : parms.loops;
			int loop;
			float t;
			bool done = false;
			if (duration <= 0)
			{
				loop = loops > 0 ? loops - 1 : 0;
				t = 1;
				done = loops > 0;
			}
			else
			{
				loop = (int)(elapsed / duration);
				t = (elapsed - loop * duration) / duration;
				if (loops > 0 && loop >= loops)
				{
					loop = loops - 1;
					t = 1;
					done = true;
				}
			}

			bool backwards = parms.loopType == LoopType.Yoyo && loop % 2 == 1;
			float eased = Ease(backwards ? 1 - t : t);
			int steps = parms.loopType == LoopType.Incremental ? loop : 0;
			foreach (PropertyPlugin plugin in plugins)
				plugin.Apply(eased, steps);

			if (done && parms.onComplete != null) parms.onComplete();
			return done;
		}

		// Each property starts from its value when the tween starts, after the delay.
		void Startup ()
		{
			started = true;
			foreach (TweenParms.PropSetting setting in parms.props)
			{
				PropertyPlugin plugin = PropertyPlugin.Create(target, setting.name, setting.endValue, setting.isRelative);
				if (plugin == null) continue;
				plugin.Startup();
				plugins.Add(plugin);
			}
		}

		float Ease (float t)
		{
			if (parms.easeType == EaseType.Linear) return t;
			if (parms.easeType == EaseType.EaseOutExpo) return t >= 1 ? 1 : 1 - Mathf.Pow(2, -10 * t);
			return -t * (t - 2);
		}
	}
}
