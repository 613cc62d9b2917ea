/*
 * Lists the audience levels for a Facebook session, from none through only me and friends to
 * everyone.
 */
using UnityEngine;

public enum FacebookSessionDefaultAudience {
    NONE,
    ONLY_ME,
    FRIENDS,
    EVERYONE
}
