/*
 * In Start, points the material's main texture at one fixed rectangle through offset and scale.
 */
using UnityEngine;

public class TotalTimePanel : MonoBehaviour 
{
	// Use this for initialization
	void Start()
	{
		renderer.material.SetTextureOffset("_MainTex", new Vector2(0, 253f/512f));
		renderer.material.SetTextureScale("_MainTex", new Vector2(177.0f/512.0f, 32.0f/256.0f));
	}
}
