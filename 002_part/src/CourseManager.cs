/*
 * Tracks which course of the active CourseData the run is on. Init starts at course 0, and Update
 * moves to the next course, wrapping around, each time the running distance passes the summed
 * course lengths. GetSelect draws a prefab index for one part from the current course's table.
 */
using UnityEngine;

/*****************************************************************************/
/** ステージ内の一つのコースを管理するオブジェクト.									**/
/*****************************************************************************/
public class CourseManager : MonoBehaviour {
	public LevelCmn.courseSet	dbg_cur_courseSet;
	CourseData m_courseData;
	private int m_curCourse;
	private float m_targetRunningDistance;

	/// <summary>
	/// Unity calls OnEnable before Start on first activation. This flag leaves the first Init to
	/// Start and lets later re-enables restart from course 0.
	/// </summary>
	bool m_bDoneStart					= false;
	void Start () {
		m_bDoneStart					= true;
		Init ();
	}

	void OnEnable () {
		if ( !m_bDoneStart ) {
			return;
		}
		Init ();
	}
	
	void Init()
	{
		m_courseData					= G.V.CourseDataManager.m_CourseData;
		m_curCourse	= 0;
		m_targetRunningDistance			= 0.0f;
		SetTargetRunningDistance();
	}
	
	void SetTargetRunningDistance(){
		dbg_cur_courseSet				= m_courseData.m_courses[m_curCourse];
		m_targetRunningDistance			+= m_courseData.m_courses[m_curCourse].length;
	}

	public int GetSelect ( LevelCmn.partEnum part, out int[] spare )
	{
		if ( m_courseData.m_courses[m_curCourse].features[(int)part].isNothingToBePlaced ) {
			spare	= null;
			return -1;
		}
		return m_courseData.m_courses[m_curCourse].features[(int)part].Select ( out spare );
	}

	/// <summary>
	/// With lengths 100 and 200, course 1 starts past 100, course 0 past 300 and course 1 past 400;
	/// the course advances at most one step per frame.
	/// </summary>
	void Update () {
		if ( !G.V.IsInRollingStart && ( G.V.RunningRealDistance > m_targetRunningDistance ) )
		{
			m_curCourse++;
			m_curCourse %= m_courseData.m_courses.Length;
			SetTargetRunningDistance();

		}
	}
}
