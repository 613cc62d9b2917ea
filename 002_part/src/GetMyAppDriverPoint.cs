/*
 * Reads the user's AppDriver point value from the client as an integer into myAppDriverPoint,
 * leaving 0 when it cannot be read.
 */
using UnityEngine;
using HutongGames.PlayMaker;

[ActionCategoryAttribute(ActionCategory.Network)]
[Tooltip("Get My AppDriver Point")]
public class GetMyAppDriverPoint : FsmStateAction
{
    public FsmInt myAppDriverPoint;

    public override void OnEnter()
    {
        myAppDriverPoint.Value = 0;

        // Any exception, such as a missing client or a non-numeric value, is swallowed and the
        // earlier 0 stays.
        try
        {
            myAppDriverPoint.Value = int.Parse(G.AClient.GetUserVal(UserKey.APPDRIVER_POINT));
        }
        catch { }

        Finish();
    }
}
