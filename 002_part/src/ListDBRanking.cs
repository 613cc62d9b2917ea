/*
 * Fills a PlayMaker ranking board with the top ten entries for one course from a list, plus the
 * player's rank and own score. Each entry is the course at m_cur, which moves forward when
 * bIncrement is set or on the first run, and wraps around the list. Rankings are fetched once per
 * course and cached in m_rankings; entering again without an increment reports OK without touching
 * the fields. Entry fails with m_NG when the client is missing or reports incomplete DB data.
 */
using UnityEngine;
using System.Collections;

public class ListDBRanking : HutongGames.PlayMaker.FsmStateAction
{
	// Transition event
	public HutongGames.PlayMaker.FsmEvent m_OK;
	public HutongGames.PlayMaker.FsmEvent m_NG;
	
	//ranking id
	public HutongGames.PlayMaker.FsmString rankingId_1;
	public HutongGames.PlayMaker.FsmString rankingId_2;
	public HutongGames.PlayMaker.FsmString rankingId_3;
	public HutongGames.PlayMaker.FsmString rankingId_4;
	public HutongGames.PlayMaker.FsmString rankingId_5;
	public HutongGames.PlayMaker.FsmString rankingId_6;
	public HutongGames.PlayMaker.FsmString rankingId_7;
	public HutongGames.PlayMaker.FsmString rankingId_8;
	public HutongGames.PlayMaker.FsmString rankingId_9;
	public HutongGames.PlayMaker.FsmString rankingId_10;

	//ranking name
	public HutongGames.PlayMaker.FsmString rankingName_1;
	public HutongGames.PlayMaker.FsmString rankingName_2;
	public HutongGames.PlayMaker.FsmString rankingName_3;
	public HutongGames.PlayMaker.FsmString rankingName_4;
	public HutongGames.PlayMaker.FsmString rankingName_5;
	public HutongGames.PlayMaker.FsmString rankingName_6;
	public HutongGames.PlayMaker.FsmString rankingName_7;
	public HutongGames.PlayMaker.FsmString rankingName_8;
	public HutongGames.PlayMaker.FsmString rankingName_9;
	public HutongGames.PlayMaker.FsmString rankingName_10;
	
	//ranking value
	public HutongGames.PlayMaker.FsmString rankingValue_1;
	public HutongGames.PlayMaker.FsmString rankingValue_2;
	public HutongGames.PlayMaker.FsmString rankingValue_3;
	public HutongGames.PlayMaker.FsmString rankingValue_4;
	public HutongGames.PlayMaker.FsmString rankingValue_5;
	public HutongGames.PlayMaker.FsmString rankingValue_6;
	public HutongGames.PlayMaker.FsmString rankingValue_7;
	public HutongGames.PlayMaker.FsmString rankingValue_8;
	public HutongGames.PlayMaker.FsmString rankingValue_9;
	public HutongGames.PlayMaker.FsmString rankingValue_10;
	
	
	public HutongGames.PlayMaker.FsmString userScore;
	public HutongGames.PlayMaker.FsmString courseName;
	// Free Run / Time Trial
	public HutongGames.PlayMaker.FsmString lengthOrTime;
	// RANGING RANK for user
	public HutongGames.PlayMaker.FsmString m_position;
	
	public HutongGames.PlayMaker.FsmBool bIncrement;
	
	/// <summary>
	/// Cached ranking rows for the current course; each row is read through its string "id", "name"
	/// and "value" entries. Null means the next OnEnter fetches again.
	/// </summary>
	private Hashtable[] m_rankings = null;
	
	public UserKey[] m_courseList = null;
	/// <summary>
	/// Index into m_courseList; Reset sets it to -1 so the first OnEnter advances it to 0.
	/// </summary>
	private int m_cur = -1;
	
	
	// Set information for each rank (preset to name, value ... as String Value in playmaker)
	private void SetRanking (int rank, string id, string name, string value, UserKey course) {
		
		// Only values starting with a digit are reformatted, so the "N/A" filler passes through
		// unchanged; course names containing "_len" show whole numbers and others one decimal,
		// e.g. "12.34" becomes "12" or "12.3".
		if ( char.IsDigit( value, 0 ) ) {
			if (course.ToString().ToLower().Contains("_len")) {
				value = float.Parse( value, System.Globalization.CultureInfo.InvariantCulture ).ToString( "f0" );
			}
			else {
				value = float.Parse( value, System.Globalization.CultureInfo.InvariantCulture ).ToString( "f1" );
			}
		}
		// The player's own row shows the locally stored user name instead of the name from the
		// ranking data.
		if (id == G.UserInfoManager.GetUserID()) {
			name = G.UserInfoManager.GetUserName();
		}
		
		switch( rank ) {
		case 1:
			rankingId_1.Value = id;		// 1st rank id
			rankingName_1.Value = name;	// 1st rank name
			rankingValue_1.Value = value;	// 1st rank value
			break;
		case 2:
			rankingId_2.Value = id;
			rankingName_2.Value = name;	// 2nd rank name
			rankingValue_2.Value = value;	// 2nd rank value
			break;
		case 3:
			rankingId_3.Value = id;
			rankingName_3.Value = name;	// 3rd rank name
			rankingValue_3.Value = value;	// 3rd rank value
			break;
		case 4:
			rankingId_4.Value = id;
			rankingName_4.Value = name;	// 4th rank name
			rankingValue_4.Value = value;	// 4th rank value
			break;
		case 5:
			rankingId_5.Value = id;
			rankingName_5.Value = name;	// 5th rank name
			rankingValue_5.Value = value;	// 5th rank value
			break;
		case 6:
			rankingId_6.Value = id;
			rankingName_6.Value = name;	// 6th rank name
			rankingValue_6.Value = value;	// 6th rank value
			break;
		case 7:
			rankingId_7.Value = id;
			rankingName_7.Value = name;	// 7th rank name
			rankingValue_7.Value = value;	// 7th rank value
			break;
		case 8:
			rankingId_8.Value = id;
			rankingName_8.Value = name;	// 8th rank name
			rankingValue_8.Value = value;	// 8th rank value
			break;
		case 9:
			rankingId_9.Value = id;
			rankingName_9.Value = name;	// 9th rank name
			rankingValue_9.Value = value;	// 9th rank value
			break;
		case 10:
			rankingId_10.Value = id;
			rankingName_10.Value = name;	// 10th rank name
			rankingValue_10.Value = value;	// 10th rank value
			break;
		default:
			// Only ranks 1 to 10 have fields; anything else is just logged.
			Debug.LogError("Unexpected");
			break;
		}	
	}
	
	public override void Reset()
	{
		courseName = null;
		m_cur = -1;
	}
	
	// Code that runs on entering the state.
	public override void OnEnter()
	{
		if (	G.AClient == null ||
				G.AClient.isAllDBData() == false) {
			Fsm.Event(m_NG);
			Finish();
			return;
		}

		// Example with three courses: the first entry moves m_cur from -1 to 0, and an increment
		// at index 2 gives 3, which the modulo below wraps to 0.
		if (bIncrement.Value == true || m_cur < 0) {
			bIncrement.Value = false;
			
			++m_cur;
			m_rankings = null;
		}
		
		m_cur = m_cur%m_courseList.Length;

		if (m_rankings == null) {
			int rank = 0;
			m_rankings = G.AClient.GetRanking(m_courseList[m_cur], out rank );
			if (rank < 0) {
				m_position.Value = "N/A";
			} else {
				m_position.Value = rank.ToString();
			}
		} else {
			// Same course and rankings already cached, so the fields still hold this course's data
			// and the action reports OK without refreshing them.
			Fsm.Event(m_OK);
			Finish();
			return;
		}
		
		courseName.Value = m_courseList[m_cur].ToString();
		// The label follows the same "_len" test that SetRanking uses to choose the number format.
		lengthOrTime.Value = courseName.Value.ToLower().Contains("_len")?"Length":"Time";

		// Top 10 Rank list 
		for( int i=0 ; i<10 ; i++ ) {
			// Missing rows are filled with N/A, e.g. four rows leave ranks 5 to 10 as N/A.
			if (null == m_rankings || i >= m_rankings.Length) {
				SetRanking( i+1, "N/A", "N/A", "N/A", m_courseList[m_cur]);
			}
			else {
				SetRanking( i+1, (string)m_rankings[i]["id"], (string)m_rankings[i]["name"], (string)m_rankings[i]["value"], m_courseList[m_cur]);
			}
		}
		
		// With a position list the ranking is queried again and its rank replaces the position set
		// above; without one the position shows N/A.
		if (G.AClient.IsPositionList()) {
			int rank;
			m_rankings = G.AClient.GetRanking(m_courseList[m_cur], out rank );
			if (rank < 0) {
				m_position.Value = "N/A";
			} else {
				m_position.Value = rank.ToString();
			}
		}
		else {
			m_position.Value = "N/A";
		}

		// Valule of playing character
		string val = G.AClient.GetUserVal(m_courseList[m_cur]);
		try {
			float n = float.Parse(val, System.Globalization.CultureInfo.InvariantCulture);
			// A zero or unparsable stored value counts as no score and is shown as N/A.
			if( 0 == n ) {
				val = "N/A";
			}
		}
		catch
		{
			val = "N/A";
		}

		// Same formatting rule as SetRanking: whole numbers for "_len" courses, one decimal
		// otherwise.
		if ( char.IsDigit( val, 0 ) ) {
			if (m_courseList[m_cur].ToString().ToLower().Contains("_len")) {
				float f = float.Parse(val, System.Globalization.CultureInfo.InvariantCulture);
				val = f.ToString("f0");
			}
			else {
				float f = float.Parse(val, System.Globalization.CultureInfo.InvariantCulture);
				val = f.ToString("f1");
			}
		}
		userScore.Value = val;
		
		Fsm.Event(m_OK);
		Finish();
	}

}
