/*
 * Caches one stage's merged data, which CourseData fills through Create. For each part it gathers
 * every non-empty course feature list, plus the starting objects for platforms only. It merges
 * entries that share a GameObject and stores the result as parallel prefab and percent arrays. It
 * also copies the stage's background, skybox, ambient, flare, fog and halo settings. The per-part
 * accessors read m_dataList by partEnum position.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

/*****************************************************************************/
/** １ステージの情報を再計算し、キャッシュを持つクラス.									**/
/*****************************************************************************/
public class LevelData : MonoBehaviour
{
	public GameObject					m_backgroundObj;
	public Color						m_ambientLight							= Color.black;
	public float						m_flareStrength;
	public bool							m_fog;
	public Color						m_fogColor								= Color.black;
	public float						m_fogDensity;
	public float						m_fogEndDistance;
	public FogMode						m_fogMode								= FogMode.ExponentialSquared;
	public float						m_fogStartDistance;
	public float						m_haloStrength;
	public Material						m_skyboxMaterial;
	/// <summary>
	/// Holds one dataSet per part, in partEnum order. Create loops up to NUM, which must equal this
	/// array's length.
	/// </summary>
	public  LevelCmn.dataSet[]			m_dataList								=	new LevelCmn.dataSet[] {
		new LevelCmn.dataSet()	// m_platform
		,new LevelCmn.dataSet()	// m_npc
		,new LevelCmn.dataSet()	// m_item
		,new LevelCmn.dataSet()	// m_ground_r
		,new LevelCmn.dataSet()	// m_ground_l
		,new LevelCmn.dataSet()	// m_ground_item_r
		,new LevelCmn.dataSet()	// m_ground_item_l
	};
	public LevelCmn.dataSet m_platform
	{
		get{
			return m_dataList[(int)LevelCmn.partEnum.PLATFORM];
		}
	}
	public LevelCmn.dataSet m_npc
	{
		get{
			return m_dataList[(int)LevelCmn.partEnum.NPC];
		}
	}
	public LevelCmn.dataSet m_item
	{
		get{
			return m_dataList[(int)LevelCmn.partEnum.ITEM];
		}
	}
	public LevelCmn.dataSet m_ground_r
	{
		get{
			return m_dataList[(int)LevelCmn.partEnum.GROUND_R];
		}
	}
	public LevelCmn.dataSet m_ground_l
	{
		get{
			return m_dataList[(int)LevelCmn.partEnum.GROUND_L];
		}
	}
	public LevelCmn.dataSet m_ground_item_r
	{
		get{
			return m_dataList[(int)LevelCmn.partEnum.GROUND_ITEM_R];
		}
	}
	public LevelCmn.dataSet m_ground_item_l
	{
		get{
			return m_dataList[(int)LevelCmn.partEnum.GROUND_ITEM_L];
		}
	}

	
	internal void Create ( CourseData courseData ) {
		for ( int i = 0; i < (int)LevelCmn.partEnum.NUM; i++ ) {
			CreateAllData	( ref courseData, ref m_dataList[i], (LevelCmn.partEnum)i );
		}
		m_backgroundObj			= courseData.m_backGroundObj;
		m_skyboxMaterial		= courseData.m_skyboxMaterial;
		m_ambientLight			= courseData.m_ambientLight;
		m_flareStrength			= courseData.m_flareStrength;
		m_fog					= courseData.m_fog;
		m_fogColor				= courseData.m_fogColor;
		m_fogDensity			= courseData.m_fogDensity;
		m_fogEndDistance		= courseData.m_fogEndDistance;
		m_fogMode				= courseData.m_fogMode;
		m_fogStartDistance		= courseData.m_fogStartDistance;
		m_haloStrength			= courseData.m_haloStrength;
		m_skyboxMaterial		= courseData.m_skyboxMaterial;
	}
	private void CreateAllData ( ref CourseData courseData, ref LevelCmn.dataSet dataSet, LevelCmn.partEnum partEnum ) {
		List<LevelCmn.percentage[]> list	= new List<LevelCmn.percentage[]>();
		//	スタートオブジェクト
		if ( partEnum == LevelCmn.partEnum.PLATFORM ) {
			List<LevelCmn.percentage> buffList		= new List<LevelCmn.percentage>();
			// Starting objects enter with percent 1.0. A course that lists the same prefab with a
			// higher percent raises it in CompoundPercentage.
			foreach ( var startingObj in courseData.m_startingObjs_Platform ) {
				var p		= new LevelCmn.percentage();
				p.prefab.prefab	= startingObj;
				p.percent	= 1.0f;
				buffList.Add( p );
			}
			list.Add( buffList.ToArray() );
		}
		//	コース
		foreach ( var courseSet in courseData.m_courses ) {
			if ( courseSet.features[(int)partEnum].isNothingToBePlaced == false ) {
				// Course lists are cloned so that the percent raised during merging changes
				// copies. The entries the CourseData's featureSets keep, and later read in
				// CalcSelectTable, stay as they were.
				list.Add( Clone(courseSet.features[(int)partEnum].list) );
			}
		}
		LevelCmn.percentage[] pgs			= CompoundPercentage( list );
		//	代入
		dataSet.prefabs						= new LevelCmn.prefabElement[pgs.Length];
		dataSet.percents					= new int[pgs.Length];
		for ( int i = 0; i < pgs.Length; i++ ) {
			dataSet.prefabs[i]				= new LevelCmn.prefabElement();
			dataSet.prefabs[i]				= pgs[i].prefab;
			// Percents are truncated to int here: 12.5 becomes 12.
			dataSet.percents[i]				= (int)pgs[i].percent;
		}

		// Every part gets an index array sized to the starting objects, but only platforms fill
		// it, with each starting object's position in the merged prefabs. Other parts hold -1.
		dataSet.startingObjsIndex			= new int[courseData.m_startingObjs_Platform.Length];	// stage startings
		for ( int i = 0; i < courseData.m_startingObjs_Platform.Length; i++ ) {
			if ( partEnum == LevelCmn.partEnum.PLATFORM ) {
				dataSet.startingObjsIndex[i]= LevelCmn.featureSet.GetNumInPrefabs( courseData.m_startingObjs_Platform[i], dataSet.prefabs );	// stage startings
			} else {
				dataSet.startingObjsIndex[i]= -1;	// stage startings
			}
		}
	}
	public LevelCmn.percentage[] CompoundPercentage ( List<LevelCmn.percentage[]> pglists ) {
		// Entries are keyed by the series' or prefab's GameObject, so two entries for the same
		// object merge into one.
		Dictionary<GameObject,LevelCmn.percentage>	dict	= new Dictionary<GameObject, LevelCmn.percentage>();
		foreach ( var pglist in pglists ) {
			foreach ( var  pg in pglist ) {
				GameObject obj	= null;
				try {
				obj	= pg.prefab.isSeries ? pg.prefab.seriesData.gameObject : pg.prefab.prefab.gameObject;
				if ( obj != null ) {
					// Dictionary.Add throws when the key is already present. The catch then keeps
					// the first entry and raises its percent to the larger of the two, so 20 and
					// 35 give 35.
					dict.Add( obj, pg );
				}
				} catch ( System.Exception ) {
					if ( dict.Count>0 && obj != null ) {
						var p	= dict[obj];
						p.percent	= Mathf.Max( p.percent, pg.percent );
					}
				}
			}
		}
		LevelCmn.percentage[] outs	= new LevelCmn.percentage[dict.Count];
		dict.Values.CopyTo( outs, 0 );
		return outs;
	}
	/// <summary>
	/// Deep-copies each entry through the percentage copy constructor.
	/// </summary>
	private LevelCmn.percentage[] Clone( LevelCmn.percentage[] org ) {
		LevelCmn.percentage[] outs	= new LevelCmn.percentage[org.Length];
		for ( int i = 0; i < org.Length; i++ ) {
			outs[i]					= new LevelCmn.percentage( org[i] );
		}
		return outs;
	}
}
