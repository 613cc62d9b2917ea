using UnityEngine;

/// <summary>
/// Copies the exchangeRatio variable into G.ExchangeRateForDistancePoint on entry; Reset sets the
/// variable to 0.1.
/// </summary>
public class SetExchangeRateForDistancePoint : HutongGames.PlayMaker.FsmStateAction
{
    public HutongGames.PlayMaker.FsmFloat exchangeRatio;

    public override void OnEnter()
    {
        G.ExchangeRateForDistancePoint = this.exchangeRatio.Value;
        base.Finish();
    }

    public override void Reset()
    {
        this.exchangeRatio.Value = 0.1f;
    }
}
