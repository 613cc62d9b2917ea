/*
 * Passes the integer variable to DistancePointManager.SetDistancePoint on entering the state, then
 * finishes without waiting.
 */
using UnityEngine;

[HutongGames.PlayMaker.Tooltip("Set My Distance Point")]
[HutongGames.PlayMaker.ActionCategory(HutongGames.PlayMaker.ActionCategory.Logic)]
public class SetMyDistancePoint : HutongGames.PlayMaker.FsmStateAction
{
	public HutongGames.PlayMaker.FsmInt myDistancePoint;

	public SetMyDistancePoint()
	{
	}

	// Code that runs on entering the state.
	public override void OnEnter()
	{
		DistancePointManager.SetDistancePoint(myDistancePoint.Value);
		Finish();
	}
	
}
