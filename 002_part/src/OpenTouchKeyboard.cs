/*
 * Opens the touch keyboard with URL layout, seeded with the string variable's current text. It
 * then copies the typed text back into that variable every frame until the keyboard reports done.
 */
using UnityEngine;

[HutongGames.PlayMaker.Tooltip("Get Text from Touch Keyboard")]
[HutongGames.PlayMaker.ActionCategory(HutongGames.PlayMaker.ActionCategory.Logic)]
public class OpenTouchKeyboard : HutongGames.PlayMaker.FsmStateAction
{
	public HutongGames.PlayMaker.FsmString outMessage;

	// Touch keyboard API
	private TouchScreenKeyboard m_tsk = null;
	// Temporary variable to hold function output
	private string m_text;
	// This is for debugging
	private OpenTouchKeyboardDebug m_debug;


	public override void Reset()
	{
		outMessage = null;
	}
	
	public override void OnEnter()
	{
		m_text = outMessage.Value;
		m_tsk = TouchScreenKeyboard.Open(m_text, TouchScreenKeyboardType.URL);
	}
	
	public override void OnUpdate()
	{
		// The variable is written before the done check, so the final text is stored on the frame
		// the action finishes.
		outMessage.Value = m_tsk.text;
		if (m_tsk.done == true) {
			Finish();
		}
	}


}
