// Stand-in for 2D Toolkit (tk2d): tk2dSpriteAnimator, plays a named clip of sprite frames.
using UnityEngine;

public class tk2dSpriteAnimator : MonoBehaviour
{
	public bool Playing { get; private set; }

	public void Play (string clipName)
	{
		Playing = true;
	}

	public void Stop ()
	{
		Playing = false;
	}
}
