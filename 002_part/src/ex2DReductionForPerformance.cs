/*
 * After thirty end-of-frame waits, removes this object's exScreenPosition and exLayerXY components
 * if they are present.
 */
using UnityEngine;
using System.Collections;

public class ex2DReductionForPerformance : MonoBehaviour 
{
	// Use this for initialization
	IEnumerator Start () 
	{
		for(int i = 0; i < 30; ++i)
		{
			yield return new WaitForEndOfFrame();
		}
		
		exScreenPosition esp = GetComponent<exScreenPosition>();
		if(esp) Destroy(esp);
		
		exLayerXY elxy = GetComponent<exLayerXY>();
		if(elxy) Destroy(elxy);
	}
}
