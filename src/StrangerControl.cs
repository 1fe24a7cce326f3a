/*
 * A pedestrian that wanders along a spline. Every stateChangeSpeedTime seconds it draws a random
 * state and walks for 13 of the 20 outcomes, standing for the rest; while walking it advances a
 * spline parameter by walkSpeed per second. Solid colliders entering its trigger raise stopMoving
 * and force it to stand. If the Car hits it, the game ends with the first game-over message,
 * optional sounds and a vibration.
 */
using UnityEngine;

[AddComponentMenu("SuperSplines/Animation/Regular Animator")]
public class StrangerControl : MonoBehaviour
{
    public float walkSpeed = 0.02f;
    public WrapMode wrapMode = WrapMode.Loop;
    public Animator humanAnimator;
    public Spline pathSpline;

    public AudioSource groanSound;
    public AudioSource hitSound;

    public float offSet;
    public float passedTime;
    private float clampedParam;

    /// <summary>
    /// Counts the non-trigger colliders currently inside this trigger; walking is allowed only
    /// while the count is 0.
    /// </summary>
    public int stopMoving = 0;

    public bool inWalking = false;
    public int currentState = 0;
    public float stateLeftTime;
    public float stateChangeSpeedTime = 5f;

    void Start()
    {
        if(groanSound != null)
        {
            groanSound.volume = GameData.soundValue;
            groanSound.mute = !GameData.isOnSound;
        }
        if(hitSound != null)
        {
            hitSound.volume = GameData.soundValue;
            hitSound.mute = !GameData.isOnSound;
        }
        SetStandState();
        passedTime = 0f;
        // offSet shifts the starting point on the spline; with Loop, a parameter of 0.3 plus an
        // offSet of 0.8 wraps to 0.1.
        clampedParam = WrapValue(passedTime + offSet, 0f, 1f, wrapMode);
        transform.position = pathSpline.GetPositionOnSpline(clampedParam);
        transform.rotation = pathSpline.GetOrientationOnSpline(clampedParam);
    }

    void Update()
    {
        if (!GameData.isStop && !GameData.isGameOver)
        {
            stateLeftTime -= Time.deltaTime;
            if (stateLeftTime <= 0f)
            {
                // Adding the interval instead of resetting the timer keeps the schedule steady
                // when a frame overshoots zero.
                stateLeftTime += stateChangeSpeedTime;
                currentState = Random.Range(0, 20);
                if (currentState < 13)
                {
                    SetWalkState();
                }
                else
                {
                    SetStandState();
                }
            }
            if (inWalking && stopMoving == 0)
            {
                // With walkSpeed at 0.02, the parameter moves 0.02 per second, so covering the
                // whole 0 to 1 range takes 50 s.
                passedTime += walkSpeed * Time.deltaTime;

                clampedParam = WrapValue(passedTime + offSet, 0f, 1f, wrapMode);
                transform.position = pathSpline.GetPositionOnSpline(clampedParam);
                transform.rotation = pathSpline.GetOrientationOnSpline(clampedParam);
            }
        }
        else
        {
            // Pausing or game over makes a walking pedestrian stand, and it walks again only after
            // a later state roll or a trigger exit.
            if (inWalking)
            {
                SetStandState();
            }
        }
    }

    private float WrapValue(float v, float start, float end, WrapMode wMode)
    {
        switch (wMode)
        {
            case WrapMode.Once:
            case WrapMode.ClampForever: return Mathf.Clamp(v, start, end);
            case WrapMode.Default:
            // Repeat and PingPong work on the length of the range and then add start back, so the
            // result stays between start and end.
            case WrapMode.Loop: return Mathf.Repeat(v, end - start) + start;
            case WrapMode.PingPong: return Mathf.PingPong(v, end - start) + start;
            default: return v;
        }
    }

    public void SetWalkState()
    {
        if (stopMoving == 0)
        {
            inWalking = true;
            // The animator's IsStand flag is always the inverse of inWalking.
            humanAnimator.SetBool("IsStand", !inWalking);
        }
        else
        {
            SetStandState();
        }
    }

    public void SetStandState()
    {
        inWalking = false;
        humanAnimator.SetBool("IsStand", !inWalking);
    }

    void OnTriggerEnter(Collider other)
    {
        if (!other.isTrigger)
        {
            stopMoving += 1;
            SetStandState();
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (!other.isTrigger)
        {
            stopMoving -= 1;
            if (stopMoving == 0)
            {
                SetWalkState();
            }
        }
    }
	
    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.name == "Car")
        {
            GameData.isGameOver = true;
            GameOverMenu.GetInstance().SetGameOverTip(GameData.gameOverMsg[0]);
            if (GameData.isOnSound)
            {
				if (hitSound != null) 
				{
					hitSound.Play ();
				}
				if (groanSound != null) 
				{
					groanSound.Play ();
				}
            }
            Handheld.Vibrate();
        }
    }
}
