/*
 * Sets the glow of the object that owns the FSM in one of three ways chosen by Style: a short
 * flash, glow kept on, or glow kept off.
 */
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategoryAttribute(ActionCategory.Network)]
[TooltipAttribute("Glow Button")]
[RequireComponent(typeof(GlowObjectWorker))]
public class GlowButton : FsmStateAction
{
    public enum STYLE {GLOW_ONECE, GLOW_EVER, UNGLOW_EVER};

    public STYLE Style;

    GlowObjectWorker m_worker;

    public override void Reset()
    {
        Style = STYLE.GLOW_ONECE;
    }

    public override void OnEnter()
    {
        switch (Style)
        {
            case STYLE.GLOW_ONECE:
                // GlowOnce starts a coroutine on the owner, so the action finishes right away
                // while the flash ends on its own later.
                GlowObjectWorker.GlowOnce(Fsm.Owner);
                break;
            case STYLE.GLOW_EVER:
                GlowObjectWorker.GlowEver(Fsm.Owner);
                break;
            case STYLE.UNGLOW_EVER:
                GlowObjectWorker.UnglowEver(Fsm.Owner);
                break;
        }
        Finish();
    }

}
