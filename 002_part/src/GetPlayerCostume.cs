/*
 * Turns the current DLC costume in G.dlcPlayerCostume into one of five events, with normalEvent
 * when no costume is set.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using R218Data;

[ActionCategoryAttribute(ActionCategory.Network)]
[Tooltip("Get Player Costume")]
public class GetPlayerCostume : FsmStateAction
{
    public FsmEvent normalEvent;
    public FsmEvent ninjaEvent;
    public FsmEvent gothicEvent;
    public FsmEvent otakuEvent;
    public FsmEvent mummyEvent;

    public override void Reset()
    {
        normalEvent = null;
        ninjaEvent = null;
        gothicEvent = null;
        otakuEvent = null;
        mummyEvent = null;
    }

    public override void OnEnter()
    {
        FsmEvent nextState = null;

        // The lambda records the first matching event only; once nextState is set, later calls
        // return at once, so the call order below sets the priority.
        System.Action<string, FsmEvent> matchCostume = (costume, ev) =>
        {
            if (nextState != null)
            {
                return;
            }

            if (G.dlcPlayerCostume == costume)
            {
                nextState = ev;

                S.Log(GetType() + ": " + costume);
            }
        };

        // Passing null matches the case where no costume is selected, since G.dlcPlayerCostume is
        // compared with == against each product name string; e.g. "dlc_ninja" selects ninjaEvent.
        matchCostume(null, normalEvent);
        matchCostume(dlc_reservedProduct.dlc_ninja.ToString(), ninjaEvent);
        matchCostume(dlc_reservedProduct.dlc_gothiclady.ToString(), gothicEvent);
        matchCostume(dlc_reservedProduct.dlc_otaku.ToString(), otakuEvent);
        matchCostume(dlc_reservedProduct.dlc_mummy.ToString(), mummyEvent);

        S.Log(GetType() + ": " + nextState.Name);

        this.Fsm.Event(nextState);
        Finish();
    }

}
