/*
 * Starts a server sync on the global client with the configured retry count, then polls each frame
 * until the client is no longer busy. It fires OkEvent when all DB data arrived and NGEvent
 * otherwise. A missing or already busy client fires NGEvent at once without starting a sync.
 */
using UnityEngine;

[HutongGames.PlayMaker.Tooltip("Sync DB")]
[HutongGames.PlayMaker.ActionCategory(HutongGames.PlayMaker.ActionCategory.Logic)]
public class SyncDB : HutongGames.PlayMaker.FsmStateAction
{
	public int NumberOfRetry;
	public HutongGames.PlayMaker.FsmEvent OkEvent;
	public HutongGames.PlayMaker.FsmEvent NGEvent;
	
	public SyncDB()
	{
	}

	public override void Reset()
	{
		NumberOfRetry = 10;
		OkEvent = null;
		NGEvent = null;
	}

	// Code that runs on entering the state.
	public override void OnEnter()
	{
		if (G.AClient == null) {
			Fsm.Event(NGEvent);
			Finish();
			return;
		}

		if (G.AClient.IsBusy()) {
			Fsm.Event(NGEvent);
			Finish();
			return;
		}
		
		// The retry count is set on the client before the sync starts; Reset defaults it to 10.
		G.AClient.m_numOfRetry = NumberOfRetry;
		G.AClient.StartSyncServer();
	}

	public override void OnUpdate()
	{
		if(G.AClient.IsBusy() == false){
			if (G.AClient.isAllDBData()) {
				Fsm.Event(OkEvent);
			}
			else {
				Fsm.Event(NGEvent);
			}
			Finish();
			return;
		}
	}


}
