/*
 * One static playerHit holds the current hit reaction: Init_hit creates it from a hitData and the
 * behavior to return to, Update_hit steps it once per call, and Deinit_hit re-enables the player
 * collider and drops it. Stepping goes from pushing (mode 0) for force_time, to waiting (mode 1)
 * for bump_time, to WEAKEN (mode 2), where nothing more happens. The getters log an error and
 * return a fallback when no hit is active; Deinit_hit needs an active one.
 */
using UnityEngine;

/// <summary>
/// 移動方向決定、プレイヤーの基本動作状態に影響
/// 減速して通常に戻る
/// </summary>
public class playerHit
{
    private PlayerCmn.hitData m_hd;
    public playerBehavior m_saveBehavior;

    private float m_total_time;

    private int m_mode;
    private float m_wait_time;
    private CharacterController m_charctr;
    private PlayerMotionController m_playermctr;
    private BoxCollider m_playercollider;

    private static playerHit m_hitSomething = null;

    private void Init(PlayerCmn.hitData hd, playerBehavior behavior)
    {
        m_charctr = G.V.ExitManCharCntr;
        m_playermctr = G.V.PlayerMotCtr;
        m_playercollider = G.V.PlayerCollider;
        m_hd = hd;
        m_saveBehavior = behavior;

        // For example force 0.3, bump 0.2 and invincible 1.5 give a keep time of 2.0 seconds.
        m_total_time = m_hd.force_time + m_hd.bump_time + m_hd.invincible_time;

        m_wait_time = m_hd.force_time;
    }

    private void Update()
    {
        m_wait_time -= Time.deltaTime;

        if (m_mode == 0)
        {//力を受けている
            // The full force_vector is applied on each call, not scaled by deltaTime, so the push
            // grows with the number of updates within force_time.
            m_charctr.Move(m_hd.force_vector);
            m_playercollider.enabled = false;
            if (m_wait_time < 0)
            {
                m_mode = 1;
                // The timer restarts at bump_time; any overshoot below zero is dropped.
                m_wait_time = m_hd.bump_time;
            }
        }
        else
            if (m_mode == 1)
            {//はね返った
                if (m_wait_time < 0)
                {
                    m_mode = 2;
                    m_wait_time = m_hd.invincible_time;
                    m_playermctr.SetMotion(playerMotion.WEAKEN, G.V.PlayerCmn.m_motionData.crossfade_time_default);
                }
            }
            else
                if (m_mode == 2)
                {
                    //無敵
                }

    }

    private void Deinit()
    {
        // Only the collider is restored; motion and behavior are left to the caller.
        m_playercollider.enabled = true;
    }


    //================================================================
    // 外部Api
    //================================================================
    public static void Update_hit()
    {
        if (m_hitSomething == null)
        {
            Debug.LogError("m_hitSomething==null");
            return;
        }

        m_hitSomething.Update();
    }

    public static void Init_hit(PlayerCmn.hitData hd, playerBehavior behavior)
    {
        m_hitSomething = new playerHit();
        m_hitSomething.Init(hd, behavior);
    }

    public static void Deinit_hit()
    {
        m_hitSomething.Deinit();
        m_hitSomething = null;
    }

    public static playerBehavior Get_HitSaveBehavior()
    {
        if (m_hitSomething == null)
        {
            Debug.LogError("m_hitSomething==null");
            return playerBehavior.IDLE;
        }
        S.Log("Get HitSaveBehavior " + m_hitSomething.m_saveBehavior.ToString());
        return m_hitSomething.m_saveBehavior;
    }

    public static float GetKeepTime()
    {
        if (m_hitSomething == null)
        {
            Debug.LogError("m_hitSomething==null");
            // With the NaN fallback every <, > or == comparison on the result is false.
            return float.NaN;
        }
        return m_hitSomething.m_total_time;
    }


    public static float GetSpeed()
    {
        if (m_hitSomething == null)
        {
            Debug.LogError("m_hitSomething==null");
            return float.NaN;
        }
        return m_hitSomething.m_hd.speed;
    }
}
