using UnityEngine;

/// <summary>
/// ゲームモードの設定
/// </summary>
public enum gameMode {
    /// <summary>
    /// Selects whether a run ends at a goal.
    /// </summary>
    RUN_FOREVER, // ゴールなし。壊れるまで走り続ける。従来の通常プレイ。
    RUN_TO_GOAL, // ゴールまで走る。Storyに使う。
}
