/*
 * Sends storeOpenEvent when purchases can be made and storeCloseEvent otherwise, with editor runs
 * always counting as open.
 */
using HutongGames.PlayMaker;
[ActionCategoryAttribute(ActionCategory.Network)]
[Tooltip("Get Store Status")]
public class GetStoreStatus : FsmStateAction
{
    public FsmEvent storeOpenEvent;
    public FsmEvent storeCloseEvent;

    public override void Reset()
    {
        storeOpenEvent = null;
        storeCloseEvent = null;
    }

    public override void OnEnter()
    {
        if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.WindowsEditor
            || UnityEngine.Application.platform == UnityEngine.RuntimePlatform.OSXEditor)
        {
            // in the editor, always open
            Fsm.Event(storeOpenEvent);
            Finish();
            return;
        }

        // Outside the editor the store counts as open only while the in-app billing service
        // reports itself available; every other case closes it.
        if (G.AC_InAppBilling.IsAvailabeToInAppBillingService() == true)
        {
            Fsm.Event(storeOpenEvent);
            Finish();
            return;
        }
        
        Fsm.Event(storeCloseEvent);
        Finish();
    }
}
