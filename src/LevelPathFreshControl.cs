/*
 * Keeps a single reachable instance that tracks the car's progress along a spline and an ordered
 * list of stops. Init must run after AddDestination: it caches the path length and maps each stop
 * to its nearest control point. It then sorts the stops in path order. Update writes normalized
 * progress to the car every frame and passes it to PathSimulatorControl.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelPathFreshControl : MonoBehaviour 
{
	private static LevelPathFreshControl instance;
	public CountSplineLength stationPath;
	public List<StopStage> destinations = new List<StopStage>();
	public int               currentDestinationIndex;
	public float 			 length;

	public StopStage CurrentDestination
	{
		get 
		{
			// An empty list or an index past the last stop yields null.
			if(currentDestinationIndex<0 || currentDestinationIndex>destinations.Count-1)
				return null;

			return destinations[currentDestinationIndex];
		}
	}

	public static LevelPathFreshControl GetInstance()
	{
		return instance;
	}

	void Awake()
	{
		instance = this;
	}

	void Start () 
	{
		
	}
	
	void Update () 
	{
		// The bus's progress along the station path: its distance from the first node over the path's length.
		Spline path = stationPath.spline;
		// Example: a closest point 30 units along a path of length 120 gives 0.25.
		Car.GetInstance().currentPercent = path.ConvertNormalizedParameterToDistance(path.GetClosestPointParam(Car.GetInstance().transform.position, 5)) / length;
		PathSimulatorControl.GetInstance().FreshTargetPosition(Car.GetInstance().currentPercent);
	}

	public void AddDestination(List<StopStage> targets)
	{
		destinations.AddRange(targets);
	}

	public void Init()
	{
		currentDestinationIndex = 0;
		length = stationPath.GetLength ();
		for(int i=0; i<destinations.Count; i++)
		{
			destinations[i].positionIndex = stationPath.GetCloseControlPointIndex(destinations[i].transform.position);
		}
		
		// List.Sort is not stable, so stops sharing a control point index keep no guaranteed
		// order.
		destinations.Sort((a, b) => {
			return a.positionIndex - b.positionIndex;
		});
	}
}
