using UnityEngine;

// Twisting an image around a given point
//
// place it on your camera

[ExecuteInEditMode]
[AddComponentMenu ("Image Effects/Twirl")]
public class TwirlEffect : ImageEffectBase
{
	public Vector2 radius = new Vector2(0.3F,0.3F);
	public float angle = 50.0F;
	public Vector2 center = new Vector2(0.5F,0.5F);
		
	// Called by camera to apply image effect
	void OnRenderImage (RenderTexture source, RenderTexture destination)
	{		
		// Same call as VortexEffect; only the shader on material and the default radius differ.
		ImageEffects.RenderDistortion (material, source, destination, angle, center, radius);
	}
}
