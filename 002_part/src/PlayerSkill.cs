/*
 * Lists the player skills, with NONE first; elsewhere these values are the keys for item counts
 * and purchases.
 */
using UnityEngine;

public enum PlayerSkill {
    NONE,
    DASHSPEEDUP,
    FREETURN,
    CONTIUNE,
    HIGHJUMP,
    SLOW,
}
