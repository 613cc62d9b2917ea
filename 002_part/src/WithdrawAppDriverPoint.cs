/*
 * Runs a coroutine on the FSM owner that checks for a user id, refreshes user info, and compares
 * the point balance with the cost. When the balance covers the cost, it sends the negative cost as
 * an addition. It fires OKEvent only when the balance read back equals the old balance minus the
 * cost. Each failure writes its message to ErrorMsg and fires NGEvent through Faild.
 */
using UnityEngine;
using System.Collections;

[HutongGames.PlayMaker.Tooltip("Withdraw AppDriver Point from user DB")]
[HutongGames.PlayMaker.ActionCategory(HutongGames.PlayMaker.ActionCategory.Logic)]
public class WithdrawAppDriverPoint : HutongGames.PlayMaker.FsmStateAction
{
	public HutongGames.PlayMaker.FsmInt appDriverPointOfPayment;
	public HutongGames.PlayMaker.FsmEvent OKEvent;
	public HutongGames.PlayMaker.FsmEvent NGEvent;
	public HutongGames.PlayMaker.FsmString ErrorMsg;
	
	public WithdrawAppDriverPoint()
	{
	}

	public override void Reset()
	{
		OKEvent = null;
		NGEvent = null;
		ErrorMsg = null;

		appDriverPointOfPayment = 0;
	}

	// Code that runs on entering the state.
	public override void OnEnter()
	{
		Fsm.Owner.StartCoroutine(Flow());
	}

	// Subroutine for Flow
	private IEnumerator Flow(){
		// 1. GetUserInfo()
		// 2. check points
		// 3. UpdateServer
		// 4. check result

		if (G.AClient.GetUserID() == -1) {
			Faild("ID was not found.");
			yield break;
		}

		// Waiting on the nested coroutine lets the balance read below come after the refresh.
		yield return Fsm.Owner.StartCoroutine(G.AClient.GetUserInfo());

		int curPoint = -1;
		string val = G.AClient.GetUserVal(UserKey.APPDRIVER_POINT);
		try {
			// An unparsable balance leaves curPoint at -1, which fails the check below for any
			// cost of zero or more.
			curPoint = int.Parse(val);
		}
		catch
		{ }

		if (curPoint < appDriverPointOfPayment.Value) {
			Faild("Not enough points");
			yield break;
		}

		// Example: with a balance of 500 and a cost of 120, the server gets "-120" and the
		// read-back value must be "380".
		int add_point = -appDriverPointOfPayment.Value;
		yield return Fsm.Owner.StartCoroutine(G.AClient.UpdateServer(UserKey.ADD_APPDRIVER_POINT, add_point.ToString()));

		string latest_val = G.AClient.GetUserVal(UserKey.APPDRIVER_POINT);
		// Success requires the value read back after the update to equal the remaining balance.
		if (latest_val != (curPoint + add_point).ToString()) {
			Faild("DB was not match as rest");
			yield break;
		}

		// Go next
		Fsm.Event(OKEvent);
		Finish();
	}
		
	private void Faild(string str) {
		ErrorMsg.Value = str;
		Fsm.Event(NGEvent);
		Finish();		
	}
}
