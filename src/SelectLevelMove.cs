/*
 * Pages a level-select strip sideways. A press-and-drag of more than 0.5 world units steps
 * currentPage by one within the pages array and tweens the object to x = -pageInterval *
 * currentPage over 0.9 seconds. isMove allows only one step per press until the button is
 * released.
 */
using UnityEngine;

public class SelectLevelMove : MonoBehaviour {
    private float touchBeginX = 0f;
    //跳转变量
    private bool isPressing = false;
    private bool isMove;
    public float heightOffset;
    public GameObject[] pages;
    private int currentPage;
    public float pageInterval=3.5f;
	// Use this for initialization
	void Start () {
	    isPressing = false;
        touchBeginX = 0f;
        isMove = false;
        // currentPage starts at 0, so this tweens to x = 0; with pageInterval 3.5, page 2 would
        // sit at x = -7.
        iTween.MoveTo(gameObject, new Vector3(-pageInterval * currentPage, -0.14f + heightOffset, 0), 0.9f);
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetMouseButtonDown(0) && !isPressing)
        {
            touchBeginX = Camera.main.ScreenToWorldPoint(Input.mousePosition).x;
            isPressing = true;
        }
        if (Input.GetMouseButtonUp(0))
        {
            isPressing = false;
            isMove = false;
        }
        if (Input.GetMouseButton(0) && isPressing)
        {
            if (!isMove)
            {
                // Positive when the finger moved left: starting at 1.0 and now at 0.3 gives 0.7,
                // which advances a page.
                float dragDistance = touchBeginX - Camera.main.ScreenToWorldPoint(Input.mousePosition).x;
                if (dragDistance > 0.5f)
                {
                    isMove = true;
                    // On the last page a drag still sets isMove, which uses up the gesture without
                    // moving.
                    if (currentPage < pages.Length - 1)
                    {
                        currentPage++;
                        iTween.MoveTo(gameObject, new Vector3(-pageInterval * currentPage, -0.14f + heightOffset, 0), 0.9f);
                    }
                }
                if (dragDistance < -0.5f)
                {
                    isMove = true;
                    if (currentPage > 0)
                    {
                        currentPage--;
                        iTween.MoveTo(gameObject, new Vector3(-pageInterval * currentPage, -0.14f + heightOffset, 0), 0.9f);
                    }
                }
            }
        }
	}
}
