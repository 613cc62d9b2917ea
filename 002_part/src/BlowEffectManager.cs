/*
 * Drives a pool of BlowEffect children from the player's behaviour. Each frame Update maps
 * G.V.CurrentBehviorType to a RUN, DASH, DEATH or NONE mode, and only when the mode changes does
 * it ask for that mode's line count. Start clones the first child until the pool reaches the
 * largest configured count. A coroutine then walks the pool one entry per frame, switching on the
 * first N entries and switching off the rest. StopEffect is the same walk with N = 0.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class BlowEffectManager : MonoBehaviour
{
    /// <summary>
    /// One inspector row per mode: numberLines is how many pool entries the mode switches on, and
    /// isUse false turns that count into 0.
    /// </summary>
    [Serializable]
    public class effectDefineClass {
        public string behavior;
        public bool   isUse;
        public int    numberLines;
        public float  intervalTime;
    };
    public float  m_time;
    public Vector3 m_focus;
    public float  m_rangeX;
    public float  m_rangeY;
    public float  m_minZ;
    public float  m_maxZ;
    [System.NonSerialized] public bool m_enabledMaster = false;

    /// <summary>
    /// Every BlowEffect under this object, inactive ones included, in the order
    /// GetComponentsInChildren returns them; a position in this array decides whether an entry
    /// falls among the first N.
    /// </summary>
    private BlowEffect[] m_list;

    /// <summary>
    /// Rows are read by (int)EFFECTMODE, so their order must stay RUN, DASH, DEATH and there must
    /// be at least three; reordering the inspector array changes which row each mode uses.
    /// </summary>
    public effectDefineClass[] m_define = new effectDefineClass[] {
        new effectDefineClass { isUse = true, behavior = playerBehavior.RUN.ToString()  , numberLines = 5  , intervalTime = 0.5f },
        new effectDefineClass { isUse = true, behavior = playerBehavior.DASH.ToString() , numberLines = 100, intervalTime = 0.2f },
        new effectDefineClass { isUse = true, behavior = playerBehavior.DEATH.ToString(), numberLines = 500, intervalTime = 0.3f },
    };

    private playerBehavior m_past_type=playerBehavior.IDLE;

    /// <summary>
    /// Values 0-2 double as indexes into m_define. Because Update never produces UNKNOWN, starting
    /// with it makes the first Update always count as a change.
    /// </summary>
    private enum EFFECTMODE {
        RUN=0,
        DASH,
        DEATH,
        NONE,
        UNKNOWN
    };
    private EFFECTMODE  m_effectMode = EFFECTMODE.UNKNOWN;


    int m_numberLinesInRun
    {
        get
        {
            return m_define[(int)EFFECTMODE.RUN].isUse ? m_define[ (int)EFFECTMODE.RUN].numberLines : 0;
        }
    }

    int m_numberLinesInDash
    {
        get
        {
            return m_define[(int)EFFECTMODE.DASH].isUse ? m_define[(int)EFFECTMODE.DASH].numberLines : 0;
        }
    }

    int m_numberLinesInDeath
    {
        get
        {
            return m_define[(int)EFFECTMODE.DEATH].isUse ? m_define[(int)EFFECTMODE.DEATH].numberLines : 0;
        }
    }

    /// <summary>
    /// Pool size. With the default rows this is max(5, 100, 500) = 500, and a row with isUse false
    /// counts as 0.
    /// </summary>
    int m_maxOfLines {
        get
        {
            return Mathf.Max( m_numberLinesInRun, m_numberLinesInDash, m_numberLinesInDeath );
        }
    }

    float m_intervalTimeInRun
    {
        get
        {
            return m_define[(int)EFFECTMODE.RUN].intervalTime;
        }
    }

    float m_intervalTimeInDash
    {
        get
        {
            return m_define[(int)EFFECTMODE.DASH].intervalTime;
        }
    }

    float m_intervalTimeInDeath
    {
        get
        {
            return m_define[(int)EFFECTMODE.DEATH].intervalTime;
        }
    }

    float m_minX
    {
        get
        {
            return m_rangeX;
        }
    }
    float m_maxX
    {
        get
        {
            return -m_rangeX;
        }
    }
    
    float m_minY
    {
        get
        {
            return m_rangeY;
        }
    }

    float m_maxY
    {
        get
        {
            return -m_rangeY;
        }
    }

    void Start()
    {
        {
            // Clones child 0 cnt - 1 times, so starting with one child yields cnt children; any
            // children already present are added on top. At least one child must exist when cnt >
            // 1.
            int cnt = m_maxOfLines;
            if (cnt > 1)
            {
                int i=1;
                for (; i < cnt; i++)
                {
                    GameObject copy = Instantiate(transform.GetChild(0).gameObject) as GameObject;
                    copy.transform.parent = transform;
                }
            }
        }

        // Read after the cloning so the copies are included; true also collects inactive children.
        m_list = GetComponentsInChildren<BlowEffect>(true);
    }

    
    public bool StartEffect_Dash()
    {
        // A zero count means the mode is unused or set to 0 lines; Update then falls back to
        // StopEffect.
        if (m_numberLinesInDash == 0) return false;
        m_enabledMaster = true;
        m_time = m_intervalTimeInDash;
        StartCoroutine(StartEffect_sub(m_numberLinesInDash));
        return true;
    }

    //走行中
    public bool StartEffect_Run()
    {
        if (m_numberLinesInRun == 0) return false;
        m_enabledMaster = true;
        m_time = m_intervalTimeInRun;
        StartCoroutine(StartEffect_sub(m_numberLinesInRun));
        return true;
    }


    //ゲームオーバー時
    public bool StartEffect_Death()
    {
        if (m_numberLinesInDeath == 0) return false;
        m_enabledMaster = true;
        m_time = m_intervalTimeInDeath;
        StartCoroutine(StartEffect_sub(m_numberLinesInDeath));
        return true;
    }

    
    //走行エフェクト解除
    public void StopEffect()
    {
        m_enabledMaster = true;
        // num 0 puts every entry on the switch-off branch.
        StartCoroutine(StartEffect_sub(0));
    }

    /// <summary>
    /// With the default pool of 500 and num = 100 for DASH, entries 0-99 are turned on and 100-499
    /// off, one entry per frame, so a full pass takes 500 frames.
    /// </summary>
    IEnumerator StartEffect_sub( int num )
    {
        
        for (int i = 0; i < m_list.Length; i++)
        {
            BlowEffect be = m_list[i];
            // Entries at or past num are only switched off through m_enabled; their GameObject
            // stays active.
            if(i >= num) {
              if (be.gameObject.active && be.m_enabled == true)
				{
					be.m_enabled = false;
				}
            } else {
                if( !be.gameObject.active ) {
                   be.gameObject.active = true;
                }
                if( be.m_enabled == false ) {
                   be.m_enabled = true;
                }
            }
            // Yields after every entry, even one already in the wanted state.
            yield return new WaitForEndOfFrame();
        }
    }
    private void AbortEffect()
    {
        StopEffect();
    }

    void Update() {
        // Stays NONE when no branch matches, so IDLE and any other behaviour stop the effect.
        var nextType = EFFECTMODE.NONE;
        // JUMP or SLIDE counts as DASH only when the previous Update saw DASH; the RUN branch
        // below works the same way.
        if ((G.V.CurrentBehviorType == playerBehavior.DASH) ||
            ((G.V.CurrentBehviorType == playerBehavior.JUMP) && (m_past_type == playerBehavior.DASH)) ||
            ((G.V.CurrentBehviorType == playerBehavior.SLIDE) && (m_past_type == playerBehavior.DASH))
        ) {
            nextType = EFFECTMODE.DASH;
        } 
        else if ((G.V.CurrentBehviorType == playerBehavior.RUN) ||
            ((G.V.CurrentBehviorType == playerBehavior.JUMP) && (m_past_type == playerBehavior.RUN)) ||
            ((G.V.CurrentBehviorType == playerBehavior.SLIDE) && (m_past_type == playerBehavior.RUN))
        ) {
            nextType = EFFECTMODE.RUN;
        } else
        if (G.V.CurrentBehviorType == playerBehavior.DEATH) {
            nextType = EFFECTMODE.DEATH;
        }
        // Stored after classifying, so the tests above compare with the behaviour from the
        // previous frame.
        m_past_type = G.V.CurrentBehviorType;

        // Effects start only on a mode change, not on every frame.
        if (m_effectMode != nextType)
        {
            m_effectMode = nextType;
            if (nextType == EFFECTMODE.RUN)
            {
                if (!StartEffect_Run()) StopEffect();
            }
            else if (nextType == EFFECTMODE.DASH)
            {
                if (!StartEffect_Dash()) StopEffect();
            }
            else if (nextType == EFFECTMODE.DEATH)
            {
                if (!StartEffect_Death()) StopEffect();
            }
            else
            {
                StopEffect();
            }
         }
    }
}
