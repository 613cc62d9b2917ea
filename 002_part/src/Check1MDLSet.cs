/*
 * Sends alreadyPurchasedEvent when the asset bundle manager exists and holds a loaded DLC object
 * for dlc_mummy, and notHaveEvent otherwise, judging ownership by that object rather than by the
 * saved DLC status.
 */
using HutongGames.PlayMaker;
[ActionCategory(ActionCategory.Network)]
[Tooltip("Check if \"1 Million Download Set\" has been purchased ")]
public class Check1MDLSet : FsmStateAction
{
    public FsmEvent alreadyPurchasedEvent;
    public FsmEvent notHaveEvent;

    public override void Reset()
    {
        alreadyPurchasedEvent = null;
        notHaveEvent = null;
    }

    public override void OnEnter()
    {
        // The null test on G.AssetBundles comes first, so a missing manager counts as not owned
        // instead of throwing.
        if (G.AssetBundles != null
            && G.AssetBundles.GetDlcObject(dlc_reservedProduct.dlc_mummy.ToString()) != null)
        {
            Fsm.Event(alreadyPurchasedEvent);
            Finish();
        }
        else
        {
            Fsm.Event(notHaveEvent);
            Finish();
        }
    }
}
