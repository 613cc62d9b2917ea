/*
 * Asks the in-app billing component to restore purchases when its service is available, hiding the
 * ad first. It fires the success event right after issuing the request. Otherwise it logs the
 * cancellation and fires the failure event.
 */
using UnityEngine;

[HutongGames.PlayMaker.Tooltip("Restore Products")]
[HutongGames.PlayMaker.ActionCategory(HutongGames.PlayMaker.ActionCategory.Logic)]
public class RestoreProducts : HutongGames.PlayMaker.FsmStateAction
{
	public HutongGames.PlayMaker.FsmEvent successRestoreEvent;
	public HutongGames.PlayMaker.FsmEvent failedRestoreEvent;
	
	public RestoreProducts()
	{
	}

	public override void Reset()
	{
		successRestoreEvent = null;
		failedRestoreEvent = null;
	}

	// Code that runs on entering the state.
	public override void OnEnter()
	{
		S.Log(GetType().ToString());
		if ( G.AC_InAppBilling != null && G.AC_InAppBilling.IsAvailabeToInAppBillingService() ) {
			AdManager.HideAd();
			G.AC_InAppBilling.IAB_RESTORE();
			// Success only means the restore request was issued; this action does not wait for its
			// result.
			Fsm.Event(successRestoreEvent);
			Finish();
		}
		else {
			S.Log("Canceled because of unavailable");
			Fsm.Event(failedRestoreEvent);
			Finish();
		}
	}
}
