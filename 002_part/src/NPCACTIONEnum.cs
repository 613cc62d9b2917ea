using UnityEngine;

public enum NPCACTION {
    /// <summary>
    /// 直進しつつ回転
    /// </summary>
    GO_STRAUGHT_OR_ROUND,
    /// <summary>
    /// 行ったり来たり
    /// </summary>
    GO_LOITER,
}
