/*
 * Drives a wandering dog. While play runs, Update picks a random state each interval, and each
 * setter writes a blend value to the animator and tells the spline mover whether to walk. The
 * trigger counts the solid colliders inside it in stopMoving, so the dog stands while anything
 * blocks it and walks again when the last one leaves.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DogControl : MonoBehaviour {
	
	public GameObject dogGameobject;
	public Animator dogAnimator;
	
	public float currentState;
	public bool inWalkState;
	
	public float stateLeftTime;
	public float stateChangeSpeedTime = 5.0f;
	
	public ObstacleDogControl dotSplineAnimator;
	
	// Use this for initialization
	void Start () {
		dotSplineAnimator.inWalking = false;
		stateLeftTime = 0;
	}
	
	// Update is called once per frame
	void Update () {
		if (!GameData.isStop && !GameData.isGameOver) 
		{
			stateLeftTime -= Time.deltaTime;
			if (stateLeftTime <= 0) 
			{
				// Every 5 seconds one of the four states is chosen, each as likely.
				stateLeftTime += stateChangeSpeedTime;
				switch (Random.Range(0, 4)) 
				{
					case 0: SetWalkState(); break;
					case 1: SetStandState(); break;
					case 2: SetLookRighState(); break;
					default: SetLookLeftState(); break;
				}
			}
		}
	}
	
	public void SetWalkState() {
		
		// Walking is allowed only with nothing in the trigger; otherwise the dog falls back to
		// standing.
		if (dotSplineAnimator.stopMoving == 0) 
		{
			inWalkState = true;
			dotSplineAnimator.inWalking = true;
			currentState = 1.0f;
			dogAnimator.SetFloat("DogWalkState" , currentState);
		} else {
			SetStandState();
		}
	}
	
	public void SetStandState()
	{
		inWalkState = false;
		dotSplineAnimator.inWalking = false;
		currentState = 0.0f;
		dogAnimator.SetFloat("DogWalkState" , currentState);
	}
	
	public void SetLookRighState() 
	{
		inWalkState = false;
		dotSplineAnimator.inWalking = false;
		currentState = 0.0f;
		dogAnimator.SetFloat("DogWalkState" , currentState);
		StartCoroutine(StartSetLookRightState());
	}
	
	/// <summary>
	/// Stand is sent first and look-right 0.1 seconds later, whereas SetLookLeftState sends both in
	/// the same frame, leaving the animator at -0.2.
	/// </summary>
	IEnumerator StartSetLookRightState() {
		yield return new WaitForSeconds(0.1f);
		currentState = -0.5f;
		dogAnimator.SetFloat("DogWalkState" , currentState);
	}
	
	public void SetLookLeftState() 
	{
		inWalkState = false;
		dotSplineAnimator.inWalking = false;
		currentState = 0.0f;
		dogAnimator.SetFloat("DogWalkState" , currentState);
		currentState = -0.2f;
		dogAnimator.SetFloat("DogWalkState" , currentState);
	}
	
	void OnTriggerEnter (Collider other) 
	{
		// Trigger colliders are ignored so that other sensors do not stop the dog; enter and exit
		// must pair up to bring the count back to zero.
		if (!other.isTrigger) 
		{
			dotSplineAnimator.stopMoving ++;
			SetStandState();
		} 
	}
	
	void OnTriggerExit (Collider other) 
	{
		if (!other.isTrigger) 
		{
			dotSplineAnimator.stopMoving --;
			if (dotSplineAnimator.stopMoving == 0) 
			{
				SetWalkState();
			}
		}
	}
	
	void OnCollisionEnter(Collision collision) 
	{
		if (collision.gameObject.name == "Car") 
		{
		} else if (collision.gameObject.name == "Carrier") 
		{
		}
	}
	
}
