/*
 * Opens the AppDriver web page for the current user ID, and sends NgEvent instead when the ID is
 * null, empty or does not start with a digit.
 */
using UnityEngine;
using HutongGames.PlayMaker;

public class GoAppDriverWeb : FsmStateAction
{
    public FsmEvent OkEvent;
    public FsmEvent NgEvent;

    public override void OnEnter()
    {
        string userId = G.UserInfoManager.GetUserID();
        if (userId == null || userId.Length == 0 || !char.IsDigit(userId[0]))
        {
            Fsm.Event(NgEvent);
        }
        else
        {
            G.AppDriverApp.OpenWeb(int.Parse(userId));
            Fsm.Event(OkEvent);
        }
        Finish();
    }
}
