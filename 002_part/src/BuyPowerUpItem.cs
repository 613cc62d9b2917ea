/*
 * Looks up a store item by the name in itemName and starts an in-app purchase of its product,
 * finishing the action whether or not a purchase begins.
 */
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategoryAttribute(ActionCategory.Network)]
[TooltipAttribute("Buy Power Up Item from Google Play")]
public class BuyPowerUpItem : FsmStateAction
{
    public FsmString itemName;

    public override void OnEnter()
    {
        sz_ItemStand.Element element = sz_ItemStand.V.FindElement(itemName.Value);
        // An unknown name logs an error and finishes without buying.
        if (element == null)
        {
            Debug.LogError("Unexepected! " + ToString());
            Finish();
            return;
        }
        Buy(element.product, element.numOfSkills);
        Finish();
    }

    /// <summary>
    /// Returns false for NONE or when billing is unavailable; only in the true case are ads hidden
    /// and the purchase started.
    /// </summary>
    private bool Buy(dlc_reservedProduct product, int num)
    {
        if (product == dlc_reservedProduct.NONE)
        {
            return false;
        }

        // Google Play利用不可ならfalse
        if (G.AC_InAppBilling.IsAvailabeToInAppBillingService() == false)
        {
            return false;
        }

        AdManager.HideAd();
        G.AC_InAppBilling.IAB_PURCHASE(product.ToString());
        return true;
    }

}
