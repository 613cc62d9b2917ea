// Stand-in for PlayMaker's FSM component and its global variables (global namespace, as in PlayMaker): the host
// runs one action as PlayMaker would, OnEnter, then OnUpdate each frame until the action finishes or sends an event.
using HutongGames.PlayMaker;
using UnityEngine;

public class PlayMakerFSM : MonoBehaviour
{
	Fsm m_fsm;
	FsmStateAction m_action;

	public Fsm Fsm
	{
		get
		{
			if (m_fsm == null) m_fsm = new Fsm { Owner = this };
			return m_fsm;
		}
	}

	public bool IsRunning { get { return m_action != null && !m_action.Finished && Fsm.LastEvent == null; } }

	public void RunAction(FsmStateAction action)
	{
		action.Fsm = Fsm;
		action.Finished = false;
		Fsm.LastEvent = null;
		m_action = action;
		action.OnEnter();
	}

	void Update()
	{
		if (IsRunning) m_action.OnUpdate();
	}
}

public class PlayMakerGlobals
{
	static PlayMakerGlobals s_instance;

	public static PlayMakerGlobals Instance
	{
		get
		{
			if (s_instance == null) s_instance = new PlayMakerGlobals();
			return s_instance;
		}
	}

	public FsmVariables Variables = new FsmVariables();
}
