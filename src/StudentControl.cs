/*
 * Moves a student along a boarding spline or an alighting spline and reports each finished walk to
 * the carrier chosen by currentCarIndex: Car for 0, SchoolBusVieControl otherwise. studentState
 * goes from 0 (waiting) to 1 (boarded) to 2 (alighted). BeginGetOnCar and BeginGetOffCar start a
 * walk only from the matching state; otherwise they call the carrier's next-passenger method
 * straight away, so the student is skipped. Movement pauses while GameData.isStop is set or the
 * student is standing.
 */
using UnityEngine;

public class StudentControl : MonoBehaviour
{
    public Spline getOnSpline;
    public bool inGetOnState = false;
    public Spline getOffSpline;
    public bool inGetOffState = false;
    public float getOnSpeed = 0.02f;
    public float getOffSpeed = 0.02f;

    public float offSet;
    public float passedTime;
    public float clampedParam;
    public WrapMode wrapMode = WrapMode.Once;

    public Animator humanAnimator;
    public bool isStand;
    public int standState;
    public int studentState = 0;

    public Collider humanCollider;
    public int currentCarIndex = 0;
    public StopStage getOnArea;
    public StopStage getOffArea;

    public float stateChangeTime = 10f;

	private Transform _transform;

    void Start()
    {
		_transform  = this.transform;
		Transform bag = _transform.FindChild("bag");
		if (bag != null)
		{
			bag.gameObject.SetActive (false);
		}
    }

    void Update()
    {
        // isStand also gates movement, so calling SetStandState when a walk ends stops any further
        // spline updates.
        if (!GameData.isStop && !isStand)
        {
            if (inGetOnState)
            {
                // With Once wrapping, the parameter clamps at 1; for example, a speed of 0.02 and
                // an offSet of 0 reach the end after 50 s.
                passedTime += getOnSpeed * Time.deltaTime;

                clampedParam = WrapValue(passedTime + offSet, 0f, 1f, wrapMode);
				_transform.position = getOnSpline.GetPositionOnSpline(clampedParam);
				_transform.rotation = getOnSpline.GetOrientationOnSpline(clampedParam);
                // Reaching 1 ends the walk, and only carrier 0 also increments Car's
                // getOnStudentCount before moving to the next passenger.
                if (clampedParam >= 1f)
                {
                    SetStandState();
                    inGetOnState = false;
					if (currentCarIndex == 0)
					{
						Car.GetInstance().getOnStudentCount++;
						Car.GetInstance().NextPassagerGetOn();
					}
					else
					{
						SchoolBusVieControl.GetInstance().NextPassagerGetOn();
					}
                }
            }
            else if (inGetOffState)
            {
                passedTime += getOffSpeed * Time.deltaTime;

                clampedParam = WrapValue(passedTime + offSet, 0f, 1f, wrapMode);
				_transform.position = getOffSpline.GetPositionOnSpline(clampedParam);
				_transform.rotation = getOffSpline.GetOrientationOnSpline(clampedParam);
                if (clampedParam >= 1f)
                {
                    // The collider, which was turned off when the walk began, is restored once the
                    // student has left the vehicle.
                    if (humanCollider != null)
                    {
                        humanCollider.gameObject.SetActive(true);
                    }
                    SetStandState();
                    inGetOffState = false;
					if (currentCarIndex == 0)
					{
	                    Car.GetInstance().getOffStudentCount++;
	                    Car.GetInstance().NextPassagerGetOff();
					}
					else
					{
						SchoolBusVieControl.GetInstance().NextPassagerGetOff();
					}
                }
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
            case WrapMode.Loop: return Mathf.Repeat(v, end - start) + start;
            case WrapMode.PingPong: return Mathf.PingPong(v, end - start) + start;
            default: return v;
        }
    }

    public void SetWalkState()
    {
        isStand = false;
        humanAnimator.SetBool("IsStand", isStand);
    }

    public void SetStandState()
    {
        isStand = true;
        // Picks idle pose 0 or 1, because integer Random.Range excludes its upper bound.
        standState = Random.Range(0, 2);
        humanAnimator.SetInteger("StandState", standState);
        humanAnimator.SetBool("IsStand", isStand);
    }

    public void BeginGetOnCar(int carIndex = 0)
    {
		currentCarIndex = carIndex;
        if (studentState == 0)
        {
            if (humanCollider != null)
            {
                humanCollider.gameObject.SetActive(false);
            }
            passedTime = 0f;
            SetWalkState();
            inGetOnState = true;
            inGetOffState = false;
            studentState = 1;
        }
        else
        {
			if(currentCarIndex == 0)
			{
				Car.GetInstance().NextPassagerGetOn();
			}
			else
			{
				SchoolBusVieControl.GetInstance().NextPassagerGetOn();
			}
        }
    }

    public void BeginGetOffCar(int carIndex = 0)
    {
		currentCarIndex = carIndex;
        if (studentState == 1)
        {
            if (humanCollider != null)
            {
                humanCollider.gameObject.SetActive(false);
            }
            passedTime = 0f;
            // The student is placed at the start of the alighting spline before being activated,
            // because it was deactivated while riding.
            clampedParam = WrapValue(passedTime + offSet, 0f, 1f, wrapMode);
            transform.position = getOffSpline.GetPositionOnSpline(clampedParam);
            transform.rotation = getOffSpline.GetOrientationOnSpline(clampedParam);
            gameObject.SetActive(true);
            SetWalkState();
            inGetOnState = false;
            inGetOffState = true;
            studentState = 2;
        }
        else
        {
			if(currentCarIndex == 0)
			{
				Car.GetInstance().NextPassagerGetOff();
			}
			else
			{
				SchoolBusVieControl.GetInstance().NextPassagerGetOff();
			}
        }
    }

    /// <summary>
    /// Places the student at the boarding-spline point given by passedTime plus offSet and leaves
    /// it in a random standing pose.
    /// </summary>
    public void InitStudent()
    {
        humanAnimator.SetBool("IsStand", isStand);
        clampedParam = WrapValue(passedTime + offSet, 0f, 1f, wrapMode);
		transform.position = getOnSpline.GetPositionOnSpline(clampedParam);
		transform.rotation = getOnSpline.GetOrientationOnSpline(clampedParam);
        SetStandState();
    }


}
