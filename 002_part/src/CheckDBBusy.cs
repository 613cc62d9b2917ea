/*
 * Branches on whether the database client is busy. With bWait off it decides once on entry; with
 * bWait on it stays in the state and polls each frame until the client is idle.
 */
using R218Data;
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategoryAttribute(ActionCategory.Network)]
[Tooltip("Check DB Busy")]
public class CheckDBBusy : FsmStateAction
{
    public FsmEvent busyEvent;
    public FsmEvent noBusyEvent;
    public bool bWait;

    public override void Reset()
    {
        busyEvent = null;
        noBusyEvent = null;
        bWait = false;
    }


    public override void OnEnter()
    {
        // A missing client sends busyEvent and finishes, in both modes.
        if (G.AClient == null)
        {
            Debug.Log("Unexpected!");
            Fsm.Event(busyEvent);
            Finish();
            return;
        }

        if (!bWait)
        {
            if (G.AClient.IsBusy())
            {
                Fsm.Event(busyEvent);
            }
            else
            {
                Fsm.Event(noBusyEvent);
            }
            Finish();
        }
    }

    public override void OnUpdate()
    {
        if (!bWait || G.AClient == null)
        {
            return;
        }

        // Wait mode never sends busyEvent from here; it leaves only once IsBusy turns false.
        if (!G.AClient.IsBusy())
        {
            Fsm.Event(noBusyEvent);
            Finish();
        }
    }


}
