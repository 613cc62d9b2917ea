using UnityEngine;

/// <summary>
/// Stores the inspector-chosen game mode in G.gameMode and finishes.
/// </summary>
public class SetGameMode : HutongGames.PlayMaker.FsmStateAction
{
    public gameMode gameMode;

    public override void OnEnter()
    {
        G.gameMode = this.gameMode;
        base.Finish();
    }
}
