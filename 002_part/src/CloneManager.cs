/*
 * Keeps one object pool for each prefab index of a single part. Each pool is a holder object; a
 * copy counts as free while it is a child of its holder and as in use once it is reparented
 * elsewhere. CreateCloneALL builds the holders from a dataSet. GetClone returns a holder's first
 * child without moving it, so the caller must reparent the copy to take it.
 * GetCloneForNextPlatform picks the next index: it continues an unfinished series, then tries the
 * course manager's selection, then its fallback sequence, then a wrapping scan. m_selected records
 * the last pick so a series can resume.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CloneManager : MonoBehaviour {
	/// <summary>
	/// A series is an ordered set of one-off pieces handed out one after another; series_index is
	/// the read cursor.
	/// </summary>
	[Serializable]
	public class cloneSetClass {
		public int index;
		public bool isSeries;
		public CloneParent cloneParent;
		public CloneBase[] list;
		int series_index = 0;

		public CloneBase Series_GetNext() {
			if (isSeries == false) {
				Debug.LogError("isSeries==false");
			}
			
			// The cursor moves before the read, so after Series_GetFirst (cursor 0) a 3-piece
			// series yields list[1], list[2], then null; the cursor is left at -1, so a following
			// call returns list[0].
			series_index ++;
			if (series_index >= list.Length) {
				series_index = -1;
				return null;
			}

			return list[series_index];
		}
		
		/// <summary>
		/// Assumes the series has at least one piece.
		/// </summary>
		public CloneBase Series_GetFirst() {
			series_index = 0;
			
			return list[0];
		}
	}

	public LevelCmn.partEnum part;
	public cloneSetClass[] m_list;

	/// <summary>
	/// -1 means nothing has been picked yet, so the series branch below is skipped.
	/// </summary>
	public int m_selected = -1;



	/// <summary>
	/// A pool can give a copy when it has one spare; a series only when its first piece is back in
	/// the pool, meaning the whole series is free.
	/// </summary>
	bool HasFreeCopy(int index) {
		return m_list[index].cloneParent.transform.GetChildCount() > 0
			&& (!m_list[index].isSeries || m_list[index].cloneParent.transform == m_list[index].list[0].transform.parent);
	}

	public CloneBase GetCloneForNextPlatform(bool isPlatform) {
		if (m_selected >= 0 && m_selected < m_list.Length && m_list[m_selected].isSeries) {
			CloneBase ret = m_list[m_selected].Series_GetNext();
			if (ret != null) {
				return ret;
			}
		}
		
		int result = -1;


		int[] seq = null;
		if (result == -1) {
			// seq is filled by this call and used further down as the fallback order of indices.
			result = G.V.CourseManager.GetSelect(this.part, out seq);
			if (result == -1) {
				return null;
			}
			// The selected index is kept only if its holder has a spare and, for a series, only if
			// the first piece is back home; otherwise result returns to -1 and the fallbacks run.
			if (m_list[result].cloneParent.transform.GetChildCount() > 0) {
				if (m_list[result].isSeries) {
					if (m_list[result].cloneParent.transform == m_list[result].list[0].transform.parent) {
					} else {
						result = -1;
					}
				}
			} else {
				if (m_list.Length == 1) {
					return null; // if list len is only 1 and no object! I give up!
				}
				result = -1;
			}
		}
		
		if (result == -1) {
			for (int i=0; i<seq.Length; i++) {
				int index = seq[i];
				// Negative entries in seq are skipped, and so is a series whose first piece is in use.
				if (index >= 0 && HasFreeCopy(index)) {
					result = index;
					break;
				}
			}
		}
		
		// Last resort: scan indices from 0, wrapping around. It gives up after 100 steps for
		// platforms and 10 for other parts; for example, with 4 entries 100 steps visit each index
		// 25 times.
		if (result == -1) {
			int loop = 0;
			int index = 0;
			while (result == -1) {
				result = index;
				if (HasFreeCopy(result)) {
					break;
				}
				
				index++;
				index %= m_list.Length;
				result = -1;
				
				loop ++;
				if (isPlatform) {
					if (loop == 100) {
						return null;
					}
				} else {
					if (loop == 10) {
						return null;
					}
				}
			}
			if (isPlatform) {
				S.Log ("GetCloneForNextPlatform loop = "+loop);
			}
		}
		
		// For a series, GetClone resets the cursor and returns the first piece, and m_selected
		// lets the next call continue the series.
		CloneBase o = GetClone(result);
		
		m_selected = result;
		return o;
	}


	/// <summary>
	/// Returns null for a null list, an index at or past the end, a missing entry or a missing
	/// holder.
	/// </summary>
	public CloneBase GetClone(int index) {
		if (m_list == null || index >= m_list.Length || m_list[index] == null || m_list[index].cloneParent == null) {
			return null;
		}

		if (m_list[index].isSeries) {
			return m_list[index].Series_GetFirst();
		}

		LevelCmn.prefabElement[] src = G.V.CourseDataManager.m_CourseData.m_levelData.m_dataList[(int)part].prefabs;
		// A mismatch is only logged; the method still carries on and serves the copy from the
		// holder.
		if (index >= src.Length) {
			// This should not be happened
			// Master data(Managed by dataSet class) and Runtime index data(Managed by cloneSet class) is inconsistent
			Debug.LogError("index >= prefabs.Length");
		}

		GameObject cloneParentObj = m_list[index].cloneParent.gameObject;
		if (cloneParentObj.transform.GetChildCount() == 0) {
			// no clone found
			return null;
		}

		// Child 0 is a free copy, because copies in use have been moved out of the holder; it
		// stays there until the caller reparents it, so calling again first would return the same
		// copy.
		GameObject clone = cloneParentObj.transform.GetChild(0).gameObject;
		return clone.GetComponent<CloneBase>();

	}

	public void CreateCloneALL(LevelCmn.dataSet data, int numOfStart) {
		List<cloneSetClass> list = new List<cloneSetClass>();

		int numOfObjs;
		// With numOfStart 0 the base count is the number of starting objects; otherwise the
		// caller's count is used.
		if (numOfStart == 0) {
			numOfObjs = data.startingObjsIndex.Length;
		} else {
			numOfObjs = numOfStart;
		}

		// With no prefabs, m_list ends up as an empty array.
		if (data.prefabs != null) {
			for (int i=0; i<data.prefabs.Length; i++) {
				cloneSetClass c = new cloneSetClass();
				c.index = i;
				if (data.prefabs[i].isSeries) {
					S.Log("CreateSeriesClone");
					c.isSeries = true;
					c.list = CreateSeriesClone(i, data.prefabs[i].seriesData, out c.cloneParent);
				} else {
					// percents is read with the same index as prefabs.
					int percent = data.percents[i];
					int num = 0;
					// Copies scale with the prefab's percentage of numOfObjs, minimum one; e.g. 25
					// percent of 6 gives 1.5, truncated to 1.
					num = (int)((float)percent * numOfObjs / 100f);
					if (num == 0) num = 1;

					c.isSeries = false;
					c.list = CreateClone(i, data.prefabs[i].prefab, num, out c.cloneParent);
				}
				list.Add(c);
			}
			
		}
		
		m_list = list.ToArray();
	}

	/// <summary>
	/// Makes a holder named after the index under this manager, destroying any older holder of that
	/// name, then fills it with hidden copies.
	/// </summary>
	CloneBase[] CreateClone(int index, GameObject prefab, int numberOfCopies, out CloneParent cparent) {
		List<CloneBase> list = new List<CloneBase>();
		
		GameObject cloneParent;
		
		// reset old clone
		Transform _old = this.transform.Find(index.ToString());
		if (_old != null) {
			UnityEngine.Object.Destroy(_old.gameObject);
		}
		
		// create clone of NPC
		cloneParent = new GameObject();
		cloneParent.transform.parent = this.transform;
		cloneParent.name = index.ToString();
		cparent = cloneParent.AddComponent<CloneParent>();

		for (int i=0; i<numberOfCopies; i++) {
			// A missing prefab is only logged, so this pool simply gets no copies.
			if (prefab != null) {
				GameObject o = UnityEngine.Object.Instantiate(prefab) as GameObject;
				o.transform.parent = cloneParent.transform;
				o.name = part.ToString() + "-" + cloneParent.name + "-" + i.ToString() + "-" + prefab.name;
				CloneBase c = o.AddComponent<CloneBase>();
				c.save_parent = cloneParent;
				c.original_name = prefab.name;
				c.part = part;
				// Each copy starts hidden and parented under its holder, so it counts as free.
				c.Deactivate();
				
				list.Add(c);
			} else {
				S.Log("CloneManager:CreateClone Skippable ERROR: prefab is missing part=" + part.ToString());
			}
		}

		return list.ToArray();
	}


	/// <summary>
	/// Each series prefab gets exactly one copy, all under one holder, and the holder is then
	/// flagged as a series.
	/// </summary>
	CloneBase[] CreateSeriesClone(int index, SeriesData seriesData, out CloneParent cparent) {
		List<CloneBase> list = new List<CloneBase>();
		
		GameObject cloneParent;
		
		// reset old clone
		Transform _old = this.transform.Find(index.ToString());
		if (_old != null) {
			UnityEngine.Object.Destroy(_old.gameObject);
		}
		
		// create clone of NPC
		cloneParent = new GameObject();
		cloneParent.transform.parent = this.transform;
		cloneParent.name = index.ToString();
		cparent = cloneParent.AddComponent<CloneParent>();
		
		for (int i=0; i<seriesData.seriesPrefabs.Length; i++) {
			GameObject o = UnityEngine.Object.Instantiate(seriesData.seriesPrefabs[i]) as GameObject;
			o.transform.parent = cloneParent.transform;
			o.name = "S)" + part.ToString() + "-" + cloneParent.name + "-" + i.ToString() + "-" + seriesData.seriesPrefabs[i].name;
			CloneBase c = o.AddComponent<CloneBase>();
			c.save_parent = cloneParent;
			c.original_name = seriesData.seriesPrefabs[i].name;
			c.part = part;
			c.Deactivate();

			list.Add(c);
		}

		cparent.SetupSeriesObjs();

		return list.ToArray();
	}
}
