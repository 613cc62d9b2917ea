/*
 * Orders the GUI layers, starting with PauseButtons at zero; each entry's integer value is its
 * position, so inserting an entry shifts every entry after it.
 */
using UnityEngine;

public enum RenderingQueue {
    PauseButtons = 0,
    PauseFillter,           // 暗くなり過ぎない程度の割合で
    FadeCartain,
    ControlButtons,
    ControlArea,
    ItemWindow,             // Defalut
    ItemPanel,
    Icons,
    Warning,
    HitEffect_front,
    HitEffect_back,
    ResultStamp,            // Result stamp
    ResultAdMob,            // 広告
    ContinueGUI,
}
