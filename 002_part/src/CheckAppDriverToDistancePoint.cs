/*
 * Reports a converted AppDriver point total from the client once: the first entry while the
 * converter is enabled copies the received points into ConvertedAppDriverPoint and sends
 * HasResultEvent, and later entries send NoResultEvent.
 */
using UnityEngine;
using HutongGames.PlayMaker;

[ActionCategory(ActionCategory.Network)]
[Tooltip("Check if Appriver Point has been converted.")]
public class CheckAppDriverToDistancePoint : FsmStateAction
{
    public FsmEvent HasResultEvent;
    public FsmEvent NoResultEvent;
    public FsmInt ConvertedAppDriverPoint;

    public override void OnEnter()
    {
        if (G.AClient == null || G.AClient.m_appdtodispr == null || !G.AClient.m_appdtodispr.enabled)
        {
            Fsm.Event(NoResultEvent);
            Finish();
            return;
        }

        // Setting inquiredByPlaymaker before firing the event keeps the same result from being
        // reported twice while the flag stays set.
        if (!G.AClient.m_appdtodispr.inquiredByPlaymaker)
        {
            G.AClient.m_appdtodispr.inquiredByPlaymaker = true;
            ConvertedAppDriverPoint.Value = G.AClient.m_appdtodispr.recievdAppDriverPoint;
            Fsm.Event(HasResultEvent);
            Finish();
        }
        else
        {
            Fsm.Event(NoResultEvent);
            Finish();
        }
    }
}
