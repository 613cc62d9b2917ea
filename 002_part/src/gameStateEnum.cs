/// gameControllerClass、他一部に置いてあったenumを移管

public enum gameStateEnum {
    /// <summary>
    /// Game states in the order a run moves through them.
    /// </summary>
    NONE,       // なにも無い
    INIT,       // 初期化状態（課金アイテムの反映等）
    OPENNING,   // タイトル曲を聴いている所
    WAIT_START, // WAIT_START状態（ PLEASE TOUCH が点滅する状態）
    PLAYING,    // 実際のゲーム本編
    PAUSING,    // ポーズ機能（ゲームの本編、スライドバー以外の画面）
    GAMEOVER,   // gameOverFlagがtrueになる時
};
