using UnityEngine;
using System.Collections;

public class GUITotalTime : MonoBehaviour 
{
	void OnEnable()
	{
		if(G.gameMode == GameMode.TimeAttack)
		{
			StartCoroutine(Flow());
		}
	}
	
	IEnumerator Flow()
	{
		// Waits one frame before deactivating, so the object is hidden in TimeAttack mode.
		yield return null;
		gameObject.SetActiveRecursively(false);
	}
}
