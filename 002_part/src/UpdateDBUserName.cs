/*
 * Sends the username to the server under UserKey.NAME as a coroutine on the FSM owner and finishes
 * without waiting. It does nothing when the client is missing or busy.
 */
using UnityEngine;

[HutongGames.PlayMaker.Tooltip("Update DB UserName")]
[HutongGames.PlayMaker.ActionCategory(HutongGames.PlayMaker.ActionCategory.Logic)]
public class UpdateDBUserName : HutongGames.PlayMaker.FsmStateAction
{
	public HutongGames.PlayMaker.FsmString username;
	
	public UpdateDBUserName()
	{
	}

	// Code that runs on entering the state.
	public override void OnEnter()
	{
		if (G.AClient == null) {
			Finish();
			return;
		}

		if (G.AClient.IsBusy()) {
			Finish();
			return;
		}	
		
		Fsm.Owner.StartCoroutine(G.AClient.UpdateServer(UserKey.NAME, username.Value));
		Finish();
	}

}
