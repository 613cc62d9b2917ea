/*
 * Runs a purchase of the 1mdl DLC set on entry and always leaves through one of two events.
 * Conditions are tested in a fixed order: a saved purchase, an available billing service, then an
 * editor run. Every branch finishes the action at once, so the FSM moves on in the same frame.
 */
using HutongGames.PlayMaker;

[ActionCategory(ActionCategory.Network)]
[Tooltip("Buy 1 Million Download Set")]
public class Buy1MDLSet : FsmStateAction
{
    public FsmEvent successPurchasedEvent;
    public FsmEvent canelledPurchaseEvent;

    public override void Reset()
    {
        successPurchasedEvent = null;
        canelledPurchaseEvent = null;
    }
    public override void OnEnter()
    {
        S.Log(GetType().ToString());
        S.LogGUI("Buy1MDLSet Start", false);
        // A stored purchase wins over every other case and leaves through the cancel event, so no
        // second purchase is started.
        if (AssetBundles.GetDlcStatus(dlc_reservedProduct.dlcset_1mdl.ToString()) == true)
        {
            S.Log("Already Purchased");
            S.LogGUI("Already Purchased", false);

            Fsm.Event(canelledPurchaseEvent);
            Finish();
            return;
        }
        // Billing is tested before the editor check, so an editor with billing available takes the
        // real purchase path. successPurchasedEvent fires right after the purchase call, without
        // waiting for its outcome.
        if (G.AC_InAppBilling.IsAvailabeToInAppBillingService() == true)
        {
            S.Log("Start to buy");
            S.LogGUI("Start to Buy", false);
            AdManager.HideAd();
            G.AC_InAppBilling.IAB_PURCHASE(dlc_reservedProduct.dlcset_1mdl.ToString());
            Fsm.Event(successPurchasedEvent);
            Finish();
            return;
        }
        
        if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.OSXEditor
            || UnityEngine.Application.platform == UnityEngine.RuntimePlatform.WindowsEditor)
        {
            S.Log("Emulation to buy");
            S.LogGUI("Emulation to buy", false);
            // In the editor the purchase is simulated by saving the DLC status as bought and
            // starting its download.
            AssetBundles.SaveDlcStatus(dlc_reservedProduct.dlcset_1mdl.ToString(), true);
            G.AssetBundles.StartCoroutineDownloadManager(dlc_reservedProduct.dlcset_1mdl.ToString());
            Fsm.Event(successPurchasedEvent);
            Finish();
            return;
        }

        S.Log("Canceled Because Service is unavailable");
        S.LogGUI("Canceled Because Service is unavailable", false);
        Fsm.Event(canelledPurchaseEvent);
        Finish();
        return;
    }
}
