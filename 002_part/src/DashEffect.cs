/*
 * Switches m_effect on when the behaviour becomes DASH and off when it leaves DASH, tracking the
 * state in isDashMode; setting isForce switches it on once.
 */
using UnityEngine;

public class DashEffect : MonoBehaviour
{
    public GameObject m_effect;
    public bool isForce;
    public bool isDashMode;


    void Update()
    {
        if (isForce) {
            isForce = false;
            m_effect.SetActive( true );
        }
        if (G.V.CurrentBehviorType == playerBehavior.DASH) {
            if (!isDashMode)
            {
                isDashMode = true;
                m_effect.SetActive(true);
            }
        } else {
            if (isDashMode)
            {
                isDashMode = false;
                m_effect.SetActive(false);
            }
        }
    }
}
