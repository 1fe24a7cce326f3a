using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Core;
public class Tips : MonoBehaviour {

    public tk2dSprite shou;
    Dictionary<string, int> aa = new Dictionary<string, int>();
	// Use this for initialization
	void Start () {
        // Moves the hand 0.5 up relative to its start each second and restarts forever (-1 loops).
        HOTween.To(shou.gameObject.transform, 1f, new TweenParms()    
        .Prop("localPosition", new Vector3(0, 0.5f,0),true)
        .Loops(-1, LoopType.Restart));
	    
	}
	
	// Update is called once per frame
	void Update () {
	    
	}
}
