/*
 * Holds the input flags that touch and PC input components set, and hands them to gameplay through
 * getters that mostly clear a flag once it is read. m_valid gates every getter. Start finds the
 * Analog, Digital and Digital2 child groups and adds InputPC in the editor or web player. A second
 * later, Resume activates the group for m_inputMethod, and PerformChanged and OnEnable re-apply
 * it.
 */
using UnityEngine;
using System.Collections;

public class InputGame : MonoBehaviour {
	
	bool bDoneStart = false;
	
    [System.Serializable]
    public class trackDefine {
        public bool isUse;
        public float witdh = 0.3f;
    }

    trackDefine m_track;
    public inputMethods m_inputMethod;

    bool __isAnalogOrDigital;
    public bool isAnalogOrDigital
    {
        get
        {
            // The value is loaded from PlayerPrefs once, on first access; a missing key reads as
            // 0, which gives false.
            if (__isFirstAccessIsAnalogOrDigital)
            {
                __isFirstAccessIsAnalogOrDigital = false;
                __isAnalogOrDigital = (PlayerPrefs.GetInt("isAnalogOrDigital") != 0) ? true : false;
            }
            return __isAnalogOrDigital;
        }
        set
        {
            // Reading the getter here triggers the first-access load, so setting a value equal to
            // the stored one writes nothing.
            if (value != isAnalogOrDigital)
            {
                __isAnalogOrDigital = value;
                PlayerPrefs.SetInt("isAnalogOrDigital", __isAnalogOrDigital ? 1 : 0);
            }
        }
    }
	
	private bool __isFirstAccessIsAnalogOrDigital = true;


    public bool dbg_isPC = true;

    public bool m_jumped;
    public bool m_slide;
    public bool m_slideHold; // boolが後優先評価なので Slaideのみだとfalseになる。なら先優先評価のように出来るものにしなければ。
    public bool m_left;
    public bool m_right;
    public bool m_up;
    public bool m_down;
    public float m_analogTargetX;


	private bool __valid = true;
	
	
	public bool m_valid{
		get{
			return __valid;
		} set {
			// Clearing the flags on enable drops presses recorded while input was off, so they do
			// not fire later.
			if( value ){
	    		m_jumped    = false;
				m_slide     = false;
	    		m_slideHold = false;
	    		m_left      = false;
	    		m_right     = false;	
	    		m_up        = false;
	    		m_down      = false;
			}
			__valid = value;
		}
	}
	
	
    public float GetLeftRight() {
        if( !m_valid ){ return 0.0f; }
        // Left and right set together give -1 + 1 = 0.
        float leftRight = (m_left ? -1.0f : 0.0f) + (m_right ? 1.0f : 0.0f);
        m_right = m_left = false;
        return leftRight;
    }

    public float GetForwardBack() {
        if( !m_valid ){ return 0.0f; }
        float forwardBack = (m_down ? -1.0f : 0.0f) + (m_up ? 1.0f : 0.0f);
        m_down = m_up = false;
        return forwardBack;
    }

    public bool IsJumpPressed() {
        if( !m_valid ){ return false; }
        bool pressed = m_jumped;
        m_jumped = false;
        return pressed;
    }

    public bool IsSlidePressed() {
        if( !m_valid ){ return false; }
        bool pressed = m_slide;
        m_slide = false;
        return pressed;
    }

    /// <summary>
    /// Unlike the press getters, this leaves m_slideHold set; it is cleared only when m_valid
    /// becomes true or a writer stores false.
    /// </summary>
    public bool IsSlideHold() {
        if( !m_valid ){ return false; }
        return m_slideHold;
    }
	
    private GameObject m_analog;
    private GameObject m_digital;
    private GameObject m_digital2;

	// Use this for initialization
	void Start () {
		// Marks Start as done so that OnEnable, which runs before the first Start, does not call
		// Resume while the child group fields are still null.
		bDoneStart = true;
	
        m_analog     = transform.Find("Analog").gameObject;
        m_digital    = transform.Find("Digital").gameObject;
        m_digital2   = transform.Find("Digital2").gameObject;

        // InputPC is added in the editor when dbg_isPC is set, or on the Windows or OS X web
        // player.
        if ((dbg_isPC && Application.isEditor)  || 
			(UnityEngine.RuntimePlatform.WindowsWebPlayer == Application.platform || UnityEngine.RuntimePlatform.OSXWebPlayer == Application.platform )){
            gameObject.AddComponent<InputPC>();
        }
		
        StartCoroutine( StartResume() );
	}
	
	
	IEnumerator StartResume(){
		yield return new WaitForSeconds( 1.0f );
		Resume();
	}
	
    void OnEnable(){
		if( bDoneStart ){
			Resume();
		}
	}
	
    public void Pause()
    {
        ca.DeactivateAll( m_digital  );
        ca.DeactivateAll( m_analog   );
        ca.DeactivateAll( m_digital2 );
    }


    public void Resume() {
        // Any other m_inputMethod value matches no case and leaves the groups as they are.
        switch (m_inputMethod) {
            case inputMethods.Digital:
                m_digital.SetActiveRecursively(true);
                m_digital2.SetActiveRecursively(false);
                m_analog.SetActiveRecursively(false);
                break;
            case inputMethods.Digital_2:
                m_digital.SetActiveRecursively(false);
                m_digital2.SetActiveRecursively(true);
                m_analog.SetActiveRecursively(false);
                break;
            case inputMethods.None:
                m_digital.SetActiveRecursively(false);
                m_digital2.SetActiveRecursively(false);
                m_analog.SetActiveRecursively(false);
                break;
        }
    }

    [ContextMenu ("Change Input")]
    public void PerformChanged()
    {
        Resume();
    }
}
