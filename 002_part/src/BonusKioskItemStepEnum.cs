/*
 * Orders the steps of an item throw: READY, then begin, ascend, crest and descend, and finally
 * DONE.
 */
using UnityEngine;

public enum BonusKioskItemStepEnum {
    READY = 0,
    THROW_BEGIN,
    THROW_ITEM_ASCEND,
    THROW_ITEM_CREST,
    THROW_ITEM_DESCEND,
    DONE
}
