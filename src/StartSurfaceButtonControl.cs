/*
 * Hides a picture sprite and a text sprite at start by scaling them to zero. OpenBox plays the
 * animator's "Open" clip and, after half the given time, restores both sprites to full scale and
 * tweens them in: the text drops from 0.08 units above its position, and the picture grows from
 * zero.
 */
using UnityEngine;
using System.Collections;

public class StartSurfaceButtonControl : MonoBehaviour {

	public tk2dSprite t_Pic;
	public tk2dSprite t_txt;
	public tk2dSpriteAnimator animator;
	public float deltaTime = 1.0f;

	// Use this for initialization
	void Start () {
		HidePic ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void HidePic()
	{
		animator.GetComponent<tk2dSpriteAnimator>().Stop();
		t_Pic.transform.localScale = new Vector3(0, 0, 0);
		t_txt.transform.localScale = new Vector3(0, 0, 0);
	}

	public float OpenBox(float time = 1)
	{
		deltaTime = time;
		animator.GetComponent<tk2dSpriteAnimator>().Play("Open");
		StartCoroutine(ShowPic(deltaTime));
		return deltaTime;
	}

	IEnumerator ShowPic(float sec)
	{
		// With time 1, the sprites appear 0.5 s into the Open clip, and their tweens then run for
		// another full 1 s.
		yield return new WaitForSeconds(sec*0.5f);
		t_txt.transform.localScale = new Vector3(1, 1, 1);
		iTween.MoveFrom(t_txt.gameObject, new Vector3(t_txt.transform.position.x, t_txt.transform.position.y+0.08f, t_txt.transform.position.z), sec);
		t_Pic.transform.localScale = new Vector3(1, 1, 1);
		iTween.ScaleFrom (t_Pic.gameObject, new Vector3(0, 0, 0), sec);
	}
}
