/*
 * Holds the state of the one slide in progress in a static instance that PlayerManager drives
 * through static calls. Init replaces any earlier slide with one that stores the behavior to
 * return to, the forward speed to keep, and a minimum and a maximum time. Update counts both times
 * down, and CheckTimeout reports when the slide should end. Deinit drops the instance when the
 * player leaves SLIDE.
 */
using UnityEngine;


public class playerSlide {
    private playerBehavior m_saveBehavior;

    private float m_timeout;
    private float m_maxTimeout;
    private float m_saveSpeed;

    private playerSlide(playerBehavior behavior, float mintime, float maxtime, float speed) {
        m_saveBehavior = behavior;
        m_timeout = mintime;
        m_maxTimeout = maxtime;
        m_saveSpeed = speed;

        // The field initializer below has already run, so m_flickHold exists here.
        m_flickHold.SetFlicked();
    }


    private InputFlickHold m_flickHold = new InputFlickHold();
    /// <summary>
    /// m_timeout is the minimum slide time, and holding the input keeps it from running out.
    /// m_maxTimeout is the hard limit; once it runs out, the slide ends whether or not the input is
    /// held.
    /// </summary>
    private void Update_playerSlide(bool bHold) {
        m_flickHold.Update(bHold);
        bool hold = m_flickHold.GetHold();

        if (m_timeout > 0) {
            m_timeout -= Time.deltaTime;
        }
        if (m_maxTimeout > 0) {
            m_maxTimeout -= Time.deltaTime;
        }

        // With dt 0.1, mintime 0.3 and maxtime 1.0: released, the slide ends after 3 frames. Held,
        // the timeout stays at 0.1 until the maximum runs out, then -1 ends it.
        if (m_maxTimeout > 0) {
            if (hold) {
                if (m_timeout <= Time.deltaTime) {
                    m_timeout = Time.deltaTime;
                }
            }
        } else {
            m_timeout = -1;
        }
    }

    private static playerSlide m_slide = null;

    public static void Init(playerBehavior behavior, float mintime,float maxtime, float curspeed) {
        if (m_slide != null) {
            S.Log("m_slide!=null");
            m_slide = null;
        }
        m_slide = new playerSlide(behavior, mintime, maxtime, curspeed);
    }
    public static void Update(bool bHold) {
        if (m_slide == null) {
            Debug.LogError("m_slide==null");
        }
        m_slide.Update_playerSlide(bHold);
    }
    public static void Deinit() {
        if (m_slide == null) {
            Debug.LogError("m_slide==null");
        }

        m_slide = null;
    }
    public static bool CheckTimeout() {
        if (m_slide == null) {
            Debug.LogError("m_slide==null");
        }
        // Update runs before this in PlayerManager's frame, so a held slide still reads a positive
        // timeout.
        if (m_slide.m_timeout <= 0) {
            return true;
        }
        return false;
    }
    public static float GetSpeed() {
        if (m_slide == null) {
            Debug.LogError("m_slide==null");
        }
        return m_slide.m_saveSpeed;
    }
    public static playerBehavior Get_SlideSaveBehavior() {
        if (m_slide == null) {
            Debug.LogError("m_slide==null");
        }
        return m_slide.m_saveBehavior;
    }
}
