/*
 * Maps the inspector costume choice to the name of a reserved DLC product and stores it in
 * G.dlcPlayerCostume, or stores null for NONE, then finishes at once.
 */
using UnityEngine;

[HutongGames.PlayMaker.ActionCategory(HutongGames.PlayMaker.ActionCategory.Logic), HutongGames.PlayMaker.Tooltip("Select Player Constume")]
public class SelectPlayerCostume : HutongGames.PlayMaker.FsmStateAction
{
    public Costume select = Costume.NONE;

    public override void OnEnter()
    {
        switch (this.select)
        {
            case Costume.NONE:
                G.dlcPlayerCostume = null;
                break;

            case Costume.NINJA:
                // The stored string is the product enum member's name, e.g. NINJA stores
                // "dlc_ninja".
                G.dlcPlayerCostume = dlc_reservedProduct.dlc_ninja.ToString();
                break;

            case Costume.GOTHIC:
                // The names do not line up by pattern: GOTHIC maps to dlc_gothiclady, so each case
                // names its product explicitly.
                G.dlcPlayerCostume = dlc_reservedProduct.dlc_gothiclady.ToString();
                break;

            case Costume.OTAKU:
                G.dlcPlayerCostume = dlc_reservedProduct.dlc_otaku.ToString();
                break;

            case Costume.MUMMY:
                G.dlcPlayerCostume = dlc_reservedProduct.dlc_mummy.ToString();
                break;
        }
        base.Finish();
    }

    public override void Reset()
    {
        this.select = Costume.NONE;
    }

    public enum Costume
    {
        NONE,
        NINJA,
        GOTHIC,
        OTAKU,
        MUMMY
    }
}
