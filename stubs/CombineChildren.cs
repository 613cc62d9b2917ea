// Stand-in for Unity Standard Assets' CombineChildren (meshes are not rebuilt): on Start it adds the child
// "Combined mesh" that the real script puts its combined mesh in, which its caller waits for.
using UnityEngine;

public class CombineChildren : MonoBehaviour
{
	void Start()
	{
		GameObject combined = new GameObject("Combined mesh");
		combined.transform.parent = transform;
	}
}
