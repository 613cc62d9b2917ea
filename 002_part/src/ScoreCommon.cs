/*
 * Shows an integer score on a sprite font with at least four digits; it runs in edit mode so
 * m_test_score can be previewed.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ScoreCommon : MonoBehaviour {

	private int[] m_numberIndexes;
	private bool m_doneSetupNumbers;

	public exSpriteFont m_dig4;
	
	public int m_score;

	public int m_test_score = 1234;

	public void Test_SetNumbers()
	{
		S.Log( "Transacting Test_SetNumbers");
		SetScore( m_test_score);
	}
	
	public void SetScore( int score)
	{
		m_score = score;
		// "d4" pads with zeros: 42 becomes "0042", while 12345 stays whole.
		m_dig4.text = m_score.ToString( "d4");
		
	}


	// Update is called once per frame
	void Update () 
	{
		
	}
}
