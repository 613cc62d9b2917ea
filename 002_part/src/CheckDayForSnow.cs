/*
 * Sends snowEvent in December, January and February by the device's local clock, and noneEvent
 * otherwise; the check runs on the first update rather than on entry.
 */
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategoryAttribute(ActionCategory.Network)]
[TooltipAttribute("Check if it's in show today")]
public class CheckDayForSnow : FsmStateAction
{
    public FsmEvent snowEvent;
    public FsmEvent noneEvent;

    public override void Reset()
    {
        snowEvent = null;
        noneEvent = null;
    }

    public override void OnUpdate()
    {
        int month = System.DateTime.Now.Month;
        // Month runs 1 to 12, so for March (3) neither test holds and noneEvent fires.
        if (month >= 12 || month <= 2)
        {
            Fsm.Event(snowEvent);
        }
        else {
            Fsm.Event(noneEvent);
        }

        Finish();
    }

}
