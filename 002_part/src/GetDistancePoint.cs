/*
 * Stores the current distance point total from DistancePointManager into distancePoint on entry.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using R218Data;

public class GetDistancePoint : FsmStateAction
{
    public FsmInt distancePoint;

    public override void Reset()
    {
        distancePoint = 0;
    }

    public override void OnEnter()
    {
        distancePoint.Value = DistancePointManager.GetDistancePoint();

        Finish();
    }


}
