/*
 * Opens the game's store page and sends nextEvent straight away without waiting for the page.
 */
using UnityEngine;
using HutongGames.PlayMaker;

[ActionCategoryAttribute(ActionCategory.Network)]
[Tooltip("Go to Goole play store or Apple app store")]
public class GotoStore : FsmStateAction
{

    public FsmEvent nextEvent;

    public override void Reset()
    {
        nextEvent = null;
    }

    public override void OnEnter()
    {
        // On Android the market scheme opens the store app; every other platform gets the web page
        // for the same package id.
        if (Application.platform == RuntimePlatform.Android)
        {
            Application.OpenURL("market://details?id=co.jp.zenvetec.ToiletDash");
        }
        else
        {
            Application.OpenURL("http://play.google.com/store/apps/details?id=co.jp.zenvetec.ToiletDash");
        }
        Fsm.Event(nextEvent);
        Finish();
    }
}
