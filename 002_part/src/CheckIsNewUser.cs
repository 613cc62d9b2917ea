/*
 * Sends yesEvent once for a new user and clears the client's flag so later entries send noEvent; a
 * missing client also gives noEvent.
 */
using UnityEngine;
using HutongGames.PlayMaker;

public class CheckIsNewUser : FsmStateAction
{
    public FsmEvent yesEvent;
    public FsmEvent noEvent;

    public override void OnEnter()
    {
        if (G.AClient != null && G.AClient.m_newUser)
        {
            G.AClient.m_newUser = false;
            Fsm.Event(yesEvent);
            Finish();
            return;
        }
        Fsm.Event(noEvent);
        Finish();
    }


}
