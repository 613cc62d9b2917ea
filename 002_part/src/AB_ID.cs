/*
 * Lists the AB_ID values, numbered from zero, with NONE as the last entry.
 */
using UnityEngine;

public enum AB_ID {
    TWN_ATLAS = 0,
    GAMEOVER_AD,
    DLC_ITEMLIST,
    DLC_ITEM,
    DLC_GOOGLEPLAY_SIGVALIDATION,
    NONE,
}
