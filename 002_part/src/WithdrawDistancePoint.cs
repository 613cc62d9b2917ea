/*
 * Deducts the cost from the local distance points through DistancePointManager and fires OKEvent
 * when the balance covers it. Otherwise it fires NGEvent without deducting. A balance equal to the
 * cost counts as enough.
 */
using UnityEngine;

public class WithdrawDistancePoint : HutongGames.PlayMaker.FsmStateAction
{
	public HutongGames.PlayMaker.FsmInt distancePointOfPayment;
	public HutongGames.PlayMaker.FsmEvent OKEvent;
	public HutongGames.PlayMaker.FsmEvent NGEvent;
	
	
	public WithdrawDistancePoint() { }

	public override void Reset()
	{
		OKEvent = null;
		NGEvent = null;
		
		distancePointOfPayment = 0;
	}

	// Code that runs on entering the state.
	public override void OnEnter()
	{
		int distancePoint = DistancePointManager.GetDistancePoint();
		if (distancePointOfPayment.Value <= distancePoint) {
			DistancePointManager.WithdrawDistancePoint(distancePointOfPayment.Value);
			Fsm.Event(OKEvent);
		}else {
			Fsm.Event(NGEvent);
		}
		
		Finish();
	}
}
