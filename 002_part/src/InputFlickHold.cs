/**
 * Flick操作が使われるごとに記録し、保持状態を返す。
 */
public class InputFlickHold {
    bool m_bHold;

    public void SetFlicked(){
        m_bHold = true;
    }

    /// <summary>
    /// Overwrites the hold state with bHold on each call, including a state that SetFlicked set.
    /// </summary>
    public void Update( bool bHold ){
        if( bHold ){
            m_bHold = true;
        } else {
            m_bHold = false;
        }
    }

    public bool GetHold(){
        return m_bHold;
    }
}
