/*
 * Defines the serialized level data. Each courseSet has one featureSet per part, in partEnum
 * order, and each featureSet holds percent entries that name a prefab or a SeriesData.
 * CalcSelectTable turns those percents into a 1000-slot table of indices into the part's merged
 * prefab array. Select draws one index from that table, together with up to five differing spares.
 */
using System;
using System.Linq;
using UnityEngine;

public class LevelCmn : MonoBehaviour {

	#region serialized
	[System.Serializable]
	public class series
	{
		public string		name;
		public int			numOfPrefabs;			// numOfPrefabs is only for serialize().
		public GameObject[]	prefabs;
	}

	// create from percentage
	[System.Serializable]
	public class percentage {
		public prefabElement	prefab;
		public int			prefabNo;
		public float		percent;				// percent data

		public percentage() {
			prefab		= new prefabElement();
			prefab.isSeries	= false;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="LevelCmn+percentage"/> class.
		/// </summary>
		/// <param name='org'>
		/// コピー元.
		/// </param>
		public percentage ( percentage org )
		{
			// Copies the prefabElement too, so changing the copy's percent or prefab entry leaves
			// the original untouched.
			prefab	= org.prefab.Clone();
			prefabNo=org.prefabNo;
			percent	= org.percent;
		}
	}	// end of class percentage

	/// <summary>
	/// Feature set for part. e.g. Platform, NPC, Item...
	/// </summary>
	[System.Serializable]
	public class featureSet
	{
		public string				id;
		public int					numOfPercentage;
		public percentage[]			list					= new percentage[0];
		public int[]				selectTable;
		/// <summary>
		/// Defaults to true, so CourseData, CourseManager and LevelData skip a feature until it is
		/// marked as having content.
		/// </summary>
		public bool					isNothingToBePlaced		= true;
		/// <summary>
		/// Series entries match by SeriesData reference and the others by prefab reference. The
		/// first matching index is returned, or -1 when nothing matches.
		/// </summary>
		public static int GetNumInPrefabs( percentage pg, prefabElement[] prefabs )
		{
			for ( int i = 0; i < prefabs.Length; i++ ) {
				if ( pg.prefab.isSeries ) {
					if ( pg.prefab.seriesData == prefabs[i].seriesData ) {
						return i;
					}
				} else {
					if ( pg.prefab.prefab == prefabs[i].prefab ) {
						return i;
					}
				}
			}
			return -1;
		}
		/// <summary>
		/// Series entries never match a plain GameObject here.
		/// </summary>
		public static int GetNumInPrefabs( GameObject obj, prefabElement[] prefabs )
		{
			for ( int i = 0; i < prefabs.Length; i++ ) {
				if (prefabs[i].isSeries) {
					continue;
				}
				if ( obj == prefabs[i].prefab ) {
					return i;
				}
			}
			return -1;
		}
		public static int GetNumInPrefabs( prefabElement prefab, GameObject[] prefabs )
		{
			if ( prefab.isSeries ) {
				return -1;
			}
			for ( int i = 0; i < prefabs.Length; i++ ) {
				if ( prefab.prefab == prefabs[i] ) {
					return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// selectTableからランダムな位置の番号を選び、続く別の番号を予備として返す.
		/// </summary>
		/// <returns>The Number choicedl.</returns>
		public int Select ( out int[] spear )
		{
			// Example: slots 0 to 599 hold 0 and slots 600 to 999 hold 1, and beginPos is 590.
			// This returns 0. The wrap-around walk then records each change of value, 1 at slot
			// 600 and 0 at slot 0, giving spare {1, 0, -1, -1, -1}. Spares can repeat, and unused
			// ones stay -1.
			int beginPos			= UnityEngine.Random.Range( 0, 1000 );
			int Num					= selectTable[beginPos];
			
			spear					= new int[] { -1,-1,-1,-1,-1 };
			int	cnt					= 0;
			int preNum				= Num;
			for ( int i = 0; i < 1000; i++ ) {
				int pos				= beginPos + i;
				pos					%= 1000;	// loop buffer.
				int nextNum			= selectTable[pos];
				if ( nextNum != preNum  ) {
					spear[cnt]		= nextNum;
					preNum			= nextNum;
					cnt++;
					if ( cnt >= spear.Length ) {
						break;
					}
				}
			}
			
			return Num;
		}

		public void CalcSelectTable ( prefabElement[] prefabs, string dbgstr )
		{
			//初期値としてNumOfPrefabを代入.............
			if ( prefabs == null ) {
				Debug.LogError( "(prefabs==null" );
			}
			foreach ( var pg in list ) {
				if ( pg == null ) {
					Debug.LogError( dbgstr + "pg==null" + id );
				}
				if ( pg.prefab == null ) {
					Debug.LogError( dbgstr + "pg.prefab==null " + id );
				}
				// prefabNo is the entry's index in the merged prefab array, so every table value
				// addresses that array.
				pg.prefabNo	= GetNumInPrefabs ( pg, prefabs );
				if ( pg.prefabNo < 0 ) {
					Debug.LogError( dbgstr + "pg.prefabNo<0 :" + pg.prefab.name + " : " + id );
				}
			}
			// The table has a fixed 1000 slots. If percents total more than 100, the error is logged
			// and what does not fit is left out.
			selectTable	= new int[1000];
			bool[] checkList	= new bool[prefabs.Length];
			for ( int i = 0; i < checkList.Length; i++ ) {
				checkList[i]	= false;
			}
			// 確率で指定されたリストをもとにしてselectTableを作成.............
			int cnt			= 0;
			foreach ( var pg in list ) {
				checkList[pg.prefabNo]	= true;
				// Each percent takes percent*10 slots, truncated: 25.5 takes 255 slots and 33.33
				// takes 333.
				for ( int i = 0; i < (int)(pg.percent*10); i++ ) {
					if ( cnt >= selectTable.Length ) {
						Debug.LogError( dbgstr + "sum(" + cnt+") >= selectTable.Length" + pg.prefab.name + " : percent = " +pg.percent + " : " + id );
						break;
					}
					selectTable[cnt]			= pg.prefabNo;
					cnt++;
				}
			}
			// 確率が１０００に足りない分を埋める.....................
			int pre				= 0;
			// Leftover slots are filled in turn with prefabs not in the list, starting from index
			// 1. With three prefabs and only index 0 listed, they alternate 1, 2, 1, 2. If every
			// prefab is listed they cycle 1, 2, 0, and with no prefabs they are -1.
			for ( int i = cnt; i < 1000; i++ ) {
				pre				=
				selectTable[i]	= getNext ( pre, ref checkList );
			}
		}

		/// <summary>
		/// 次の番号を取る.
		/// </summary>
		/// <returns>次の番号.</returns>
		/// <param name="num">現在の番号.</param>
		/// <param name="checkList">true:カウントしてOK  false:カウントしてはいけない.</param>
		int getNext ( int num, ref bool[] checkList )
		{
			if ( checkList.Length == 0 ) {
				return -1;
			}
			int nextNum			= num;
			bool allDone		= true;
			foreach ( bool check in checkList ) {
				if ( check == false ) {
					allDone		= false;
				}
			}
			if ( allDone ) {
				nextNum++;
				nextNum			%= checkList.Length;
				return nextNum;
			} else {
				for ( int i = 0 ; i < 1000 ; i++ ) {
					nextNum++;
					nextNum			%= checkList.Length;
					if ( checkList[nextNum] == false ) {
						return nextNum;
					}
				}
			}
			return -1;
		}
	}

	[System.Serializable]
	public class courseSet
	{
		public string		courseName;
		public float		length;
		public featureSet[]	features;
	}

	[System.Serializable]
	public class seriesSet
	{
		public int		numOfSeries;						// numOfSeries is only for serialize().
		public series[]	seriesList;
	}

	/// <summary>
	/// These values index featureSet arrays and LevelData.m_dataList, so their order must match
	/// both. NUM is the count, 7.
	/// </summary>
	[System.Serializable]
	public enum partEnum
	{
		PLATFORM,
		NPC,
		ITEM,
		GROUND_R,
		GROUND_L,
		GROUND_ITEM_R,
		GROUND_ITEM_L,
		NUM,
	}

	[System.Serializable]
	public class prefabElement {
		public bool					isSeries;
		public GameObject			prefab;
		public SeriesData			seriesData;
		public prefabElement Clone() {
			return new prefabElement() { isSeries=isSeries, prefab=prefab, seriesData=seriesData };
		}
		public string name {
			get {
				if ( isSeries ) {
					if ( seriesData != null ) {
						return seriesData.name;
					}
				} else {
					if ( prefab != null ) {
						return prefab.name;
					}
				}
				return null;
			}
		}
	}

	[System.Serializable]
	public class dataSet {
		public prefabElement[] prefabs;
		public int[]	percents;
		public int[]	startingObjsIndex;
	}
	#endregion

}
