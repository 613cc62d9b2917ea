/*
 * Picks the next scene from whether the blogwatcherONOFF preference key exists at all; its stored
 * value is not read.
 */
using UnityEngine;
using HutongGames.PlayMaker;

public class CheckBWStart : FsmStateAction
{
    public const string PREF_KEY_NAME = "blogwatcherONOFF";

    public override void OnEnter()
    {
        if (PlayerPrefs.HasKey(CheckBWStart.PREF_KEY_NAME))
        {
            Application.LoadLevel("startz");
        }
        else
        {
            Application.LoadLevel("BlogWatcherOnOff");
        }
        Finish();
    }
}
