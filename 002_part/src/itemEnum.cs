using UnityEngine;

/// <summary>
/// ItemCmn.shelfListに登録するオブジェクトの並び順
/// g_itemで暗黙で参照していてデバックがしずらいので、明示します。
/// </summary>

public enum itemEnum {
    /// <summary>
    /// The order must match the ItemCmn shelf list; NUM_OF_ITEMS is the count.
    /// </summary>
    CAPSULE,     // カプセル
    FIRSTAIDKIT,     // 応急処置キット
    MILK,     // 牛乳
    MILKHALF,     // 牛乳
    TABLET,     // 置き薬
    TOILETPAPER,     // トイレットペーパー
    TRASHCAN,     // ゴミ箱
    NUM_OF_ITEMS,    // アイテムの数,
}
