/*
 * On Awake or Reset, hides the InputGame object on the NoDisplay layer and disables input.
 * StartMove rolls the object in from m_startY and enables input only once that move finishes.
 */
using UnityEngine;

using System.Collections;

public class InputGUIControl : MonoBehaviour {
	public GameObject m_InputGameObj;
	public InputGame  m_InputGame;
	
	private Vector3   m_save_InputGameOrgPosition;
	
	public float      m_startY = -264.0f;
	public float      m_time   = 1.0f;
	
	void Awake(){
		Reset();
	}
	
	public void Reset(){
		ca.changeLayer( m_InputGameObj, LayerMask.NameToLayer( "NoDisplay" ) );
		
    	m_InputGame.m_valid = false;
    }

    [ContextMenu("StartMove")]
    public void StartMove()
    {
		StartCoroutine( StartMove_coroutine() );
	}
	
	private IEnumerator StartMove_coroutine(){
		yield return base.StartCoroutine( ca.RollingStartMove_coroutine( m_InputGameObj, 
            new Vector3(m_InputGameObj.transform.position.x, m_startY, m_InputGameObj.transform.position.z),
            1.0f, MultiScreen.Anchor.BotCenter ) );
		
		// Setting m_valid true also clears every pending input flag.
		m_InputGame.m_valid = true;
	}
}
