// Stand-in for Unity 4's Standard Assets image effects: the ImageEffectBase class that SepiaToneEffect, TwirlEffect
// and VortexEffect derive from, and the ImageEffects helper they call. No pixels: the material is made from the shader.
using UnityEngine;

public class ImageEffectBase : MonoBehaviour
{
	public Shader shader;
	Material effectMaterial;

	protected Material material
	{
		get
		{
			if (effectMaterial == null) effectMaterial = new Material(shader);
			return effectMaterial;
		}
	}
}

public static class ImageEffects
{
	public static void RenderDistortion(Material material, RenderTexture source, RenderTexture destination, float angle, Vector2 center, Vector2 radius)
	{
		Graphics.Blit(source, destination, material);
	}
}
