/*
 * Declares URLMODE, which chooses between the release, internal-check and internal-debug modes or
 * AUTO, and UserKey, the user record fields that are read and updated by key, such as
 * APPDRIVER_POINT.
 */
using UnityEngine;

public enum URLMODE {
    RELEASE, // 本番
    DROPBOX, // 社内確認用
    DEBUG,   // 社内デバック用
    AUTO,
}

/// <summary>
/// 仕様は別資料を参照
/// </summary>
public enum UserKey {
    ID = 0,
    DEVICE,
    NAME,
    MD5,
    STATUS,
    CREATED,
    UPDATED,
    APPDRIVER_POINT,
    LAST_PURCHASED_ITEM,
    /// <summary>
    /// A marker value only; the length and time key pairs for the high scores sit between this
    /// marker and HS_KEY_END.
    /// </summary>
    HS_KEY_START,       ///////////

    HS_TRAIN_LEN,       // train
    HS_TRAIN_TIME,
    HS_TOWN_LEN,        // town
    HS_TOWN_TIME,
    HS_AIRPORT_LEN,     // airport
    HS_AIRPORT_TIME,
    HS_OFFICE_LEN,      // office
    HS_OFFICE_TIME,
    HS_COMIKE_LEN,      // comike
    HS_COMIKE_TIME,
    HS_ZOMBIE_LEN,      // zombie
    HS_ZOMBIE_TIME,     

    HS_KEY_END,     //////////
    ADD_APPDRIVER_POINT,
    NONE,
}
