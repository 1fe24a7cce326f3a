using UnityEngine;

[AddComponentMenu("Image Effects/Sepia Tone")]
[ExecuteInEditMode]
public class SepiaToneEffect : ImageEffectBase
{
	// Called by camera to apply image effect
	void OnRenderImage (RenderTexture source, RenderTexture destination)
	{
		// Copies source into destination through material in one full-screen pass.
		Graphics.Blit (source, destination, material);
	}
}
