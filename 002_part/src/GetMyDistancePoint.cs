/*
 * Writes the distance point total from DistancePointManager into myDistancePoint and finishes at
 * once.
 */
using UnityEngine;
using HutongGames.PlayMaker;

[ActionCategoryAttribute(ActionCategory.Network)]
[Tooltip("Get My Distance Point")]
public class GetMyDistancePoint : FsmStateAction
{
    public FsmInt myDistancePoint;

    public override void OnEnter()
    {
        myDistancePoint.Value = DistancePointManager.GetDistancePoint();
        Finish();
    }
}
