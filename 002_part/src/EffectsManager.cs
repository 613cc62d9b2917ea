/*
 * Asks each direct child to run its AbortEffect method by SendMessage; children without one are
 * skipped.
 */
using UnityEngine;

/// <summary>
/// エフェクトを管理する制御
/// </summary>
public class EffectsManager : MonoBehaviour {

    /// <summary>
    /// 全エフェクト強制中断
    /// </summary>
    public void AbortAllEffects()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).SendMessage("AbortEffect",SendMessageOptions.DontRequireReceiver);
        }

    }

}
