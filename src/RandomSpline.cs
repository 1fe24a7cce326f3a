/*
 * Holds arrays of boarding and alighting splines and their speeds, reached through a static
 * instance that Awake sets; the most recently awoken component wins.
 */
using System;
using UnityEngine;

public class RandomSpline : MonoBehaviour {
	public Spline[] getOnSplines;
	public Spline[] getOffSplines;
	public float[] getOnSpeed;
	public float[] getOffSpeed;

	private static RandomSpline instance = null;
	
	public static RandomSpline GetInstance()
	{
		return instance;
	}
	void Awake(){
		instance = this;
	}
	// Use this for initialization
	void Start () {
		int getOnRandom = UnityEngine.Random.Range(0, getOnSplines.Length - 1);
		int getOffRandom = 0;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
