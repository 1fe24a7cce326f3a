using UnityEngine;

// Twisting an image around a given point
// Like if it were swirled down a drain
//
// place it on your camera

[ExecuteInEditMode]
[AddComponentMenu ("Image Effects/Vortex")]
public class VortexEffect : ImageEffectBase
{
	/// <summary>
	/// Default radius is a little larger than TwirlEffect's (0.4 against 0.3); the distortion
	/// itself comes from the material.
	/// </summary>
	public Vector2 radius = new Vector2(0.4F,0.4F);
	public float angle = 50.0F;
	public Vector2 center = new Vector2(0.5F,0.5F);
	
	// Called by camera to apply image effect
	void OnRenderImage (RenderTexture source, RenderTexture destination)
	{		
		ImageEffects.RenderDistortion (material, source, destination, angle, center, radius);
	}
}
