// Stand-in for NGUI: UITexture, a widget that shows a texture through a material.
using UnityEngine;

public class UITexture : MonoBehaviour
{
	public Material material;
	public Shader shader;
}
