using UnityEngine;

/// <summary>
/// FadeInFadeOutControllerに渡すパラメータ
/// </summary>
public enum FADETYPE {
    /// <summary>
    /// 即時暗転
    /// </summary>
    BLACK_ON,
    /// <summary>
    /// 即時明転
    /// </summary>
    BLACK_OFF,
    /// <summary>
    /// フェードイン
    /// </summary>
    FADE_IN,
    /// <summary>
    /// フェードアウト
    /// </summary>
    FADE_OUT,
}
