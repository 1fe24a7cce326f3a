// Stand-in for 2D Toolkit (tk2d): tk2dTextMesh, a line of text drawn in the scene.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
	public Color color = Color.white;

	// The real text mesh draws through a Renderer on its object, so bring one along.
	void Awake ()
	{
		if (GetComponent<Renderer>() == null)
			gameObject.AddComponent<Renderer>();
	}

	// The real one rebuilds its mesh here; the text and colour here need no building.
	public void Commit ()
	{
	}
}
