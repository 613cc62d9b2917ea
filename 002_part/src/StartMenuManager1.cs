/*
 * Logs each menu request it receives; only RequestPlay also swaps this object's hierarchy for
 * m_Next.
 */
using UnityEngine;

public class StartMenuManager1 : MonoBehaviour {
	public GameObject	m_Next;

	void RequestExit (){
		S.Log( "RequestExit" );
	}
	void RequestOption (){
		S.Log( "RequestOption" );
	}
	void RequestPlay (){
		S.Log( "RequestPlay" );
		gameObject.SetActiveRecursively(false);
		m_Next.SetActiveRecursively( true );
	}
}
