using UnityEngine;

public enum dlc_reservedProduct {
    dlcset_1mdl,    // モデルセット
    dlc_ninja,      // 忍者
    dlc_gothiclady, // ゲゴロリ
    dlc_otaku,      // オタ
    dlc_mummy,      // ミイラ男

    /// <summary>
    /// Skill products lie strictly between DLC_SKILL_START and DLC_SKILL_END, and the display and
    /// shop code rely on the _a/_b names and their order.
    /// </summary>
    DLC_SKILL_START,
    dlc_continue_a, // 「続ける」
    dlc_continue_b, // 「続ける」

    dlc_dashspeed_a,// ダッシュ加速
    dlc_dashspeed_b,// ダッシュ加速

    dlc_timeslow_a, // ゆっくりスキル
    dlc_timeslow_b, // ゆっくりスキル

    dlc_highjump_a, // ハイジャンプスキル(廃止)
    dlc_highjump_b, // ハイジャンプスキル(廃止)

    dlc_freeturn_a, // ターン
    dlc_freeturn_b, // ターン
    DLC_SKILL_END,

    NONE,
}
