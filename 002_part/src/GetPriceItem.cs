/*
 * Looks up a store item by name and copies its AppDriver and distance point prices into the two
 * output integers; an unknown name logs an error and writes nothing.
 */
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategoryAttribute(ActionCategory.Network)]
[TooltipAttribute("Get Price of The Power up item")]
public class GetPriceItem : FsmStateAction
{
    public FsmString itemName;
    public FsmInt Price_AppDriver;
    public FsmInt Price_DistancePointer;

    public override void OnEnter()
    {
        sz_ItemStand.Element element = sz_ItemStand.V.FindElement(itemName.Value);
        if (element == null)
        {
            Debug.LogError("Unexepected! " + ToString());
            Finish();
            return;
        }

        // Each output is written only when assigned, so a state can ask for just one of the two
        // prices.
        if (Price_AppDriver != null)
        {
            Price_AppDriver.Value = element.Price_AppDriver;
        }

        if (Price_DistancePointer != null)
        {
            Price_DistancePointer.Value = element.Price_DistancePoint;
        }

        Finish();
    }
}
