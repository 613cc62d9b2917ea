/*
 * Builds per-stage data once, in Awake. It derives m_id from the object name and creates a child
 * LevelDataCache object whose LevelData merges every course's prefab lists per part. It then fills
 * each course feature's select table with indices into those merged lists. The order matters
 * because CalcSelectTable looks prefabs up in LevelData's arrays, and Create is what fills them.
 * OnDisable destroys the cache object, which is created only in Awake.
 */
using UnityEngine;

/*****************************************************************************/
/** ステージ毎に作られるオブジェクト.												**/
/*****************************************************************************/
public class CourseData : MonoBehaviour
{
	public string					m_id;
	public bool						m_isFollowXYZ;
	public LevelData				m_levelData;
	public GameObject[]				m_startingObjs_Platform;
	public GameObject				m_backGroundObj;
	public Color					m_ambientLight;
	public float					m_flareStrength;
	public bool						m_fog;
	public Color					m_fogColor;
	public float					m_fogDensity;
	public float					m_fogEndDistance;
	public FogMode					m_fogMode;
	public float					m_fogStartDistance;
	public float					m_haloStrength;
	public Material					m_skyboxMaterial;
	public LevelCmn.courseSet[]		m_courses							= new LevelCmn.courseSet[1];


	private void Awake ()
	{
		// The id is the object name minus its first 11 characters, the length of "CourseData_", so
		// "CourseData_A1" gives "A1"; a shorter name makes Substring throw.
		m_levelData					= null;
		//基礎データの作成................
		m_id						= this.name.Substring("CourseData_".Length);
		//LevelData....................
		GameObject	obj				= new GameObject("LevelDataCache");
		obj.transform.parent		= transform;
		m_levelData					= obj.AddComponent<LevelData>();
		m_levelData.Create( this );
		//基礎データの作成................
		foreach ( LevelCmn.courseSet courseSet in m_courses ) {
			// str prefixes the error messages CalcSelectTable logs, naming this stage and course.
			string str	= this.name + ">>" + courseSet.courseName + " >> ";
			for ( int i = 0; i < courseSet.features.Length; i++ ) {
				LevelCmn.featureSet features			= courseSet.features[i];
				if ( features.isNothingToBePlaced ) {
					continue;
				}
				// A feature's array position is read as its part, so features must be ordered like
				// partEnum. Positions with no case here get no select table.
				switch ( (LevelCmn.partEnum)i ) {
					case LevelCmn.partEnum.PLATFORM:	features.CalcSelectTable( m_levelData.m_platform.prefabs, str );	break;
					case LevelCmn.partEnum.NPC:			features.CalcSelectTable( m_levelData.m_npc.prefabs, str );			break;
					case LevelCmn.partEnum.ITEM:		features.CalcSelectTable( m_levelData.m_item.prefabs, str ); 		break;
					case LevelCmn.partEnum.GROUND_R:	features.CalcSelectTable( m_levelData.m_ground_r.prefabs, str ); 	break;
					case LevelCmn.partEnum.GROUND_L:	features.CalcSelectTable( m_levelData.m_ground_l.prefabs, str ); 	break;
					case LevelCmn.partEnum.GROUND_ITEM_R:	features.CalcSelectTable( m_levelData.m_ground_item_r.prefabs, str ); break;
					case LevelCmn.partEnum.GROUND_ITEM_L:	features.CalcSelectTable( m_levelData.m_ground_item_l.prefabs, str ); break;
				}
			}
		}
	}

	private void OnDisable ()
	{
		S.Log( this.name + " : Disabled" );
		if ( m_levelData != null ) {
			Destroy( m_levelData.gameObject );
			S.Log( this.name + "/" + m_levelData.gameObject.name + "->Destroed" );
		}
	}
}
