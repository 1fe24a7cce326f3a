/*
 * Scrolls the renderer's main and bump textures together each frame, starting from the material's
 * offset and wrapping both components into 0 to 1 so the offset never grows without bound.
 */
using UnityEngine;

public class PoolWaterControl : MonoBehaviour {
	
	public Vector2 waterOffset;
	public Vector2 waveSpeed = Vector2.one;
	
	// Use this for initialization
	void Start () {
		waterOffset = renderer.material.mainTextureOffset;
	}
	
	// Update is called once per frame
	void Update () {
		waterOffset += waveSpeed * Time.deltaTime;
		waterOffset.x = Mathf.Repeat(waterOffset.x , 1);
		waterOffset.y = Mathf.Repeat(waterOffset.y , 1);
		renderer.material.SetTextureOffset("_MainTex", waterOffset);
		renderer.material.SetTextureOffset("_BumpMap", waterOffset);
	}
}
