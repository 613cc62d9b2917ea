/*
 * Finds the active CourseData among the children of the root CourseData object and caches it. The
 * setter replaces the cache, and a null cache makes the next read search again.
 */
using UnityEngine;

/*****************************************************************************/
/** CourseDataを管理するオブジェクト.												**/
/*****************************************************************************/
public class CourseDataManager : MonoBehaviour
{
	CourseData __m_CourseData;
	public CourseData m_CourseData
	{
		get
		{
			// アクティブなコースデータを取得
			if( __m_CourseData == null )
			{
				// The loop does not stop at the first match, so with several active entries the
				// last in child order wins; if none is active the result stays null.
				foreach( CourseData data in GetList() )
				{
					if( data.gameObject.active )
					{
						__m_CourseData	= data;
					}
				}
			}
			return __m_CourseData;
		}
		set
		{
			__m_CourseData	= value;
		}
	}

        
	/// <summary>
	/// コースマネージャオブジェクト（親）の中の子オブジェクトのコースデータを返す
	/// </summary>
	/// <returns>The list.</returns>
	public static CourseData[] GetList()
	{
		GameObject	obj							= GameObject.Find( "/CourseData" );
		return obj.GetComponentsInChildren<CourseData>( true );
	}

}
