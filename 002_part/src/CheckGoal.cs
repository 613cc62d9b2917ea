/*
 * Routes the end of a run: goalEvent when the player's current behavior is GOAL, deathEvent
 * otherwise.
 */
using HutongGames.PlayMaker;

[ActionCategoryAttribute(ActionCategory.Network)]
[TooltipAttribute("Check status at the goal. Dead or Goal")]
public class CheckGoal : FsmStateAction
{
    public FsmEvent goalEvent;
    public FsmEvent deathEvent;

    public override void Reset()
    {
        goalEvent = null;
        deathEvent = null;
    }

    public override void OnEnter()
    {
        DoCheckGoal();
        Finish();
    }

    private void DoCheckGoal()
    {
        // Any behavior other than GOAL, not only a death, takes deathEvent.
        if (G.V.CurrentBehviorType == playerBehavior.GOAL)
        {
            Fsm.Event(goalEvent);
        }
        else
        {
            Fsm.Event(deathEvent);
        }
    }
}
