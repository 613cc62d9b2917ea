using UnityEngine;

/// <summary>
/// AwardStarCheckがやり取りする列挙型 受賞した場合の賞品
/// </summary>
public enum AwardStarPrize {
    /// <summary>
    /// 金メダル
    /// </summary>
    GOLD,
    /// <summary>
    /// 銀メダル
    /// </summary>
    SILVER,
    /// <summary>
    /// 銅メダル
    /// </summary>
    BRONZE,
    /// <summary>
    /// うんち
    /// </summary>
    POOP,
    /// <summary>
    /// 受賞しなかった
    /// </summary>
    NONE,
}
