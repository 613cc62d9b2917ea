/*
 * In RUN_TO_GOAL mode, deactivates its object and all children one frame after being enabled.
 */
using UnityEngine;
using System.Collections;

public class GUITotalTime : MonoBehaviour 
{
	void OnEnable()
	{
		if(G.gameMode == gameMode.RUN_TO_GOAL)
		{
			StartCoroutine(Flow());
		}
	}
	
	IEnumerator Flow()
	{
		yield return null;
		gameObject.SetActiveRecursively(false);
	}
}
