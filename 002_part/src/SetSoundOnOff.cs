/*
 * Saves whether sound is on through G.SaveAudioOnOff, then calls G.AudioReset and finishes; Reset
 * defaults the choice to ON.
 */
using UnityEngine;

[HutongGames.PlayMaker.ActionCategory(HutongGames.PlayMaker.ActionCategory.Logic)]
[HutongGames.PlayMaker.Tooltip("Set Audio On Off")]
public class SetSoundOnOff : HutongGames.PlayMaker.FsmStateAction
{
	public CheckSoundOnOff.OnOff Value;
	
	public SetSoundOnOff()
	{
	}

	public override void Reset()
	{
		Value = CheckSoundOnOff.OnOff.ON;
	}

	// Code that runs on entering the state.
	public override void OnEnter()
	{
		G.SaveAudioOnOff( Value==CheckSoundOnOff.OnOff.ON );
		// The reset runs after the save.
		G.AudioReset();
		Finish();
	}
	
}
