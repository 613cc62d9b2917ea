/*
 * Destroys its own GameObject in Awake unless a root object named _2D exists.
 */
using UnityEngine;

public class DPadVCon : MonoBehaviour 
{
	void Awake()
	{
		if(GameObject.Find("/_2D") == null)
		{
			GameObject.Destroy(gameObject);
		}
	}
}
