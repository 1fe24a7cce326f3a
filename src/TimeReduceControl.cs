/*
 * A floating time-penalty popup. ShowTimeReduce subtracts 3 seconds from GameData.gameTime and
 * spawns the TimeReduce prefab. Its Start reparents it under GameMain, then over animationTime
 * fades the text to clear and moves it from initLocalPosition to targetLocalPosition. When the
 * fade completes, the popup destroys itself.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class TimeReduceControl : MonoBehaviour
{
    public tk2dTextMesh text;
    public Vector3 targetLocalPosition;
    public Vector3 initLocalPosition;
    public float animationTime = 1f;

    void Start()
    {
        ShowTween();
    }

	// Use this for initialization
	void ShowTween () 
    {
		transform.parent = GameMain.GetInstance().transform;
		transform.localPosition = this.initLocalPosition;

		HOTween.To (text, this.animationTime, new TweenParms().
           Prop("color", Color.clear).
           Ease(EaseType.Linear).OnComplete(this.EndShow));
		HOTween.To (transform, this.animationTime, new TweenParms().
		           Prop("localPosition", this.targetLocalPosition));
	}

    public void EndShow()
    {
        Destroy(gameObject);
    }

    public static void ShowTimeReduce()
    {
        GameData.gameTime -= 3f;
        Instantiate(Resources.Load("Prefab/TimeReduce"));
    }

    /// <summary>
    /// Loads the prefab ahead of time so that the first ShowTimeReduce does not have to load it.
    /// </summary>
    public static void InitResources()
    {
        Resources.Load("Prefab/TimeReduce");
    }
}
