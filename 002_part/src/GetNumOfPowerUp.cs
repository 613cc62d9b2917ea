/*
 * Copies the owned counts of the four power-up skills (dash speed-up, free turn, slow, continue)
 * from ItemBuyManager into the matching FSM integers on entry.
 */
using UnityEngine;
using HutongGames.PlayMaker;

[ActionCategoryAttribute(ActionCategory.Network)]
public class GetNumOfPowerUp : FsmStateAction
{
    public FsmInt numOfDash;
    public FsmInt numOfFreeTurn;
    public FsmInt numOfSlow;
    public FsmInt numOfContinue;

    public override void OnEnter()
    {
        numOfDash.Value = ItemBuyManager.GetNumOfItem(PlayerSkill.DASHSPEEDUP);
        numOfFreeTurn.Value = ItemBuyManager.GetNumOfItem(PlayerSkill.FREETURN);
        numOfSlow.Value = ItemBuyManager.GetNumOfItem(PlayerSkill.SLOW);
        numOfContinue.Value = ItemBuyManager.GetNumOfItem(PlayerSkill.CONTIUNE);

        Finish();
    }
}
