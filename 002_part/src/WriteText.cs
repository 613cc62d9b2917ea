using UnityEngine;

[HutongGames.PlayMaker.Tooltip("Write Text")]
[HutongGames.PlayMaker.ActionCategory(HutongGames.PlayMaker.ActionCategory.Logic)]
public class WriteText : HutongGames.PlayMaker.FsmStateAction
{
	public HutongGames.PlayMaker.FsmString message;

	// TextMesh of the owner
	private TextMesh m_tm;

	public WriteText()
	{
	}

	public override void Reset()
	{
		message = string.Empty;
	}

	// Code that runs on entering the state.
	public override void OnEnter()
	{
		// The TextMesh is cached on first entry; the owner must have one.
		if (m_tm == null) {
			m_tm = Fsm.Owner.GetComponent<TextMesh>();
		}
		m_tm.text = message.ToString();
		Finish();
	}
}
