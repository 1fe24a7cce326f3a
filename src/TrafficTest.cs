using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds the NPC cars; single is the live one, so a level's reset can clear them.
/// </summary>
public class TrafficTest : MonoBehaviour {
	
	public static TrafficTest single;
	
	public List<GameObject> npcCars = new List<GameObject>();
	
	void Awake () {
		single = this;
	}
	
	public void ClearNpcCars () {
		for (int i = 0; i < npcCars.Count; i++) 
		{
			if (npcCars[i] != null) 
			{
				Destroy(npcCars[i]);
			}
		}
		npcCars.Clear();
	}
}
