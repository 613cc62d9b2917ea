/*
 * Waits for the version check to finish, then sends needUpdateEvent if a newer version was found,
 * otherwise okEvent.
 */
using HutongGames.PlayMaker;

[ActionCategoryAttribute(ActionCategory.Events)]
[Tooltip("Check Version. If latest version is exists, goto need_update state.")]
public class CheckVersion : FsmStateAction
{
    public FsmEvent okEvent;
    public FsmEvent needUpdateEvent;


    public override void Reset()
    {
        okEvent = null;
        needUpdateEvent = null;
    }

    public override void OnUpdate()
    {
        // Until G.VersionCheckingDone is set, the action stays running and this check repeats
        // every frame; nothing here ends the wait early.
        if (G.VersionCheckingDone == false)
        {
            return;
        }

        DoCheckUpdate();
        Finish();
    }

    private void DoCheckUpdate()
    {
        if (G.NeedUpdate)
        {
            Fsm.Event(needUpdateEvent);
        }
        else
        {
            Fsm.Event(okEvent);
        }
    }

}
