/*
 * Holds only a reference to an SNS component, assignable in the inspector.
 */
using UnityEngine;

public class twitterIOS : MonoBehaviour {
	
	public SNS m_SNS;
	

}
