/*
 * Lists the skills that can be given as a gift, with NONE first: slow, free turn, dash and
 * continue.
 */
using UnityEngine;

public enum SkillGift {
    NONE,
    SLOWSKILL,
    FREETURN,
    DASH,
    CONTINUE,
}
