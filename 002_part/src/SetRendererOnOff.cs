/*
 * Enables or disables the Renderer on the target object according to rendererOnOff, then finishes.
 */
using UnityEngine;

[HutongGames.PlayMaker.ActionCategory(HutongGames.PlayMaker.ActionCategory.Logic), HutongGames.PlayMaker.Tooltip("Enable/Disable Renderer in GameObject")]
public class SetRendererOnOff : HutongGames.PlayMaker.FsmStateAction
{
    public HutongGames.PlayMaker.FsmGameObject go;
    public bool rendererOnOff;

    public override void OnEnter()
    {
        this.go.Value.GetComponent<Renderer>().enabled = this.rendererOnOff;
        base.Finish();
    }

    public override void Reset()
    {
        // Reset targets the object that owns this FSM by default.
        this.go = base.Fsm.Owner.gameObject;
    }
}
