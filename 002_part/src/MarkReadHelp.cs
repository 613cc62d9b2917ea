/*
 * Saves the current help hash from ACheckHelpHtml.s_hash in PlayerPrefs under "HelpHash", then
 * finishes at once.
 */
using UnityEngine;

[HutongGames.PlayMaker.ActionCategory(HutongGames.PlayMaker.ActionCategory.Logic)]
[HutongGames.PlayMaker.Tooltip("Mark Read Help")]
public class MarkReadHelp : HutongGames.PlayMaker.FsmStateAction
{
	public MarkReadHelp()
	{
	}

	// Code that runs on entering the state.
	public override void OnEnter()
	{
		PlayerPrefs.SetInt("HelpHash", ACheckHelpHtml.s_hash);
		Finish();
	}
	
}
