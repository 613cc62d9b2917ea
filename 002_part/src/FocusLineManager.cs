/*
 * Shows the GetEffect_Camera and the focus lines while the behaviour is DASH and hides both
 * otherwise, acting only on frames where the behaviour changes.
 */
using UnityEngine;

public class FocusLineManager : MonoBehaviour
{
	//呼び出し道具
	public GetEffect_Camera		 m_getEffect;
	public FocusLineControler    m_focusLineControler;
    private playerBehavior   m_save = playerBehavior.IDLE;

	void Update()
	{
        if (m_save == G.V.CurrentBehviorType) return;
		m_save = G.V.CurrentBehviorType;
        if (m_save == playerBehavior.DASH)
        {
           m_getEffect.Show();
		   m_focusLineControler.Show();
        }
        else
        {
			m_getEffect.Hide();
			m_focusLineControler.Hide();
        }
	}
}
