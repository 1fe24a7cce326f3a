// Stand-in for HOTween (Holoville.HOTween): TweenParms, the chained settings of a tween, and the EaseType and LoopType choices.
using System.Collections.Generic;
using Holoville.HOTween.Core;

namespace Holoville.HOTween
{
	/// <summary>
	/// Only two ease types exist here, while HOTween's EaseType has many more, such as EaseInQuad
	/// and EaseInOutSine.
	/// </summary>
	public enum EaseType
	{
		Linear,
		EaseOutExpo
	}

	public enum LoopType
	{
		Restart,
		Yoyo,
		Incremental
	}

	public class TweenParms
	{
		internal class PropSetting
		{
			public string name;
			public object endValue;
			public bool isRelative;
		}

		internal readonly List<PropSetting> props = new List<PropSetting>();
		// No Ease given: the plug-in's default, a quadratic ease-out.
		internal EaseType? easeType;
		internal float delay;
		internal int loops = 1;
		internal LoopType loopType = LoopType.Restart;
		internal TweenDelegate.TweenCallback onComplete;

		public TweenParms Prop (string name, object endValue)
		{
			return Prop(name, endValue, false);
		}

		public TweenParms Prop (string name, object endValue, bool isRelative)
		{
			PropSetting setting = new PropSetting();
			setting.name = name;
			setting.endValue = endValue;
			setting.isRelative = isRelative;
			props.Add(setting);
			return this;
		}

		public TweenParms Ease (EaseType easeType)
		{
			this.easeType = easeType;
			return this;
		}

		public TweenParms Delay (float delay)
		{
			this.delay = delay;
			return this;
		}

		// loops -1: for ever.
		public TweenParms Loops (int loops, LoopType loopType)
		{
			this.loops = loops;
			this.loopType = loopType;
			return this;
		}

		public TweenParms OnComplete (TweenDelegate.TweenCallback callback)
		{
			onComplete = callback;
			return this;
		}
	}
}
