/*
 * Saves the input method chosen in the inspector through G.SaveInputMethod, then fires nextEvent
 * and finishes at once; Reset returns the choice to None.
 */
using UnityEngine;

[HutongGames.PlayMaker.Tooltip("Select Input Method, Digital1 or Digital2")]
[HutongGames.PlayMaker.ActionCategory(HutongGames.PlayMaker.ActionCategory.Logic)]
public class SelectInputMethod : HutongGames.PlayMaker.FsmStateAction
{
	public HutongGames.PlayMaker.FsmEvent nextEvent;
	public inputMethods method = inputMethods.None;
	
	public SelectInputMethod()
	{
	}

	public override void Reset()
	{
		nextEvent = null;
		method = inputMethods.None;
	}

	// Code that runs on entering the state.
	public override void OnEnter()
	{
		G.SaveInputMethod( method );
		Fsm.Event(nextEvent);
		Finish();
	}
	
}
