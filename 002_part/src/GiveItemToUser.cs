/*
 * Grants the item named by itemName by adding its numOfSkills to the owned count of its skill in
 * ItemBuyManager; an unknown name logs an error and grants nothing.
 */
using HutongGames.PlayMaker;
using UnityEngine;
using R218Data;

[ActionCategoryAttribute(ActionCategory.Network)]
[TooltipAttribute("Giver Power Item To User")]
public class GiveItemToUser : FsmStateAction
{
    public FsmString itemName;

    public override void OnEnter()
    {
        sz_ItemStand.Element element = sz_ItemStand.V.FindElement(itemName.Value);
        if (element == null)
        {
            Debug.LogError("Unexepected! " + ToString());
            Finish();
            return;
        }
        ItemBuyManager.AddNumToItem(element.skill, element.numOfSkills);
        Finish();
    }
}
