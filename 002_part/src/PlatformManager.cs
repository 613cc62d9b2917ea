/*
 * Builds and extends a chain of platforms. Start sizes the pools from the player watcher's range,
 * has each part's CloneManager create its copies, then lays out the starting platforms. Each new
 * platform is snapped head-to-tail onto m_latestPlatform through CombineObject, moved into the
 * next PlatformStageSet, and given one copy of each other part at that set's pose.
 * m_latestPlatform must always be the chain's end, or the next piece attaches in the wrong place.
 * Restart resets the watcher and stage, then rebuilds the starting layout.
 */
using UnityEngine;
using System;

public class PlatformManager : MonoBehaviour {

	public LevelData m_levelData;

	/// <summary>
	/// One CloneManager for each part, indexed by partEnum; the properties below are named views
	/// into this array.
	/// </summary>
	CloneManager[] m_clones = new CloneManager[(int)LevelCmn.partEnum.NUM];

	CloneManager m_clonePlatform {
		get {return m_clones[(int)LevelCmn.partEnum.PLATFORM];}
		set {m_clones[(int)LevelCmn.partEnum.PLATFORM] = value;}
	}
	CloneManager m_cloneItem {
		get {return m_clones[(int)LevelCmn.partEnum.ITEM];}
		set {m_clones[(int)LevelCmn.partEnum.ITEM] = value;}
	}
	CloneManager m_cloneNPC {
		get {return m_clones[(int)LevelCmn.partEnum.NPC];}
		set {m_clones[(int)LevelCmn.partEnum.NPC] = value;}
	}
	CloneManager m_cloneGround_r {
		get {return m_clones[(int)LevelCmn.partEnum.GROUND_R];}
		set {m_clones[(int)LevelCmn.partEnum.GROUND_R] = value;}
	}
	CloneManager m_cloneGround_l {
		get {return m_clones[(int)LevelCmn.partEnum.GROUND_L];}
		set {m_clones[(int)LevelCmn.partEnum.GROUND_L] = value;}
	}
	CloneManager m_cloneGroundItem_r {
		get {return m_clones[(int)LevelCmn.partEnum.GROUND_ITEM_R];}
		set {m_clones[(int)LevelCmn.partEnum.GROUND_ITEM_R] = value;}
	}
	CloneManager m_cloneGroundItem_l {
		get {return m_clones[(int)LevelCmn.partEnum.GROUND_ITEM_L];}
		set {m_clones[(int)LevelCmn.partEnum.GROUND_ITEM_L] = value;}
	}

	PlatformManagerCmn m_platformManCmn;
	PlatformCmn m_platformCmn;

	float m_defaultPlatformLen = 42.0f;

	PlatformStage m_stage = null;

	CloneBase m_latestPlatform = null;

	PlatformWatchPlayer m_watchPlayer = null;

	public int dbg_numberOfPlatforms = 0;

	bool m_start_done_internal = false;
	public bool m_start_done {
		get {
			return m_start_done_internal;
		}
	}

	void Start() {
		m_watchPlayer = this.GetComponent<PlatformWatchPlayer>();
		float totalRunningLength = m_watchPlayer.m_ForwardLen + m_watchPlayer.m_BackwardLen;
		// For example, 100 forward plus 50 backward is 150; 150 / 42 gives 3.57, truncated to 3,
		// plus 1 makes 4 platforms. The same count sizes every pool.
		int numberOfPlatforms = (int)(totalRunningLength / m_defaultPlatformLen) + 1;

		dbg_numberOfPlatforms = numberOfPlatforms;
		G.V.PlatformStage.Prepare(numberOfPlatforms);

		m_platformCmn = this.GetComponent<PlatformCmn>();
		m_levelData = G.V.CourseDataManager.m_CourseData.m_levelData;
		
		m_platformManCmn = GetComponent<PlatformManagerCmn>();

		// Each part's manager must sit on the child at the given path, since the Find result is
		// used without a check.
		Action<LevelCmn.partEnum, string> setup = (part, path) => {
			m_clones[(int)part] = this.transform.Find(path).GetComponent<CloneManager>();
			m_clones[(int)part].part = part;
			m_clones[(int)part].CreateCloneALL(m_levelData.m_dataList[(int)part], numberOfPlatforms);
		};

		setup(LevelCmn.partEnum.PLATFORM, "Clones/ClonePlatform");
		setup(LevelCmn.partEnum.ITEM, "Clones/CloneItem");
		setup(LevelCmn.partEnum.NPC, "Clones/CloneNPC");
		setup(LevelCmn.partEnum.GROUND_R, "Clones/CloneGround_r");
		setup(LevelCmn.partEnum.GROUND_L, "Clones/CloneGround_l");
		setup(LevelCmn.partEnum.GROUND_ITEM_R, "Clones/CloneGroundItem_r");
		setup(LevelCmn.partEnum.GROUND_ITEM_L, "Clones/CloneGroundItem_l");

		SetUpPlatforms();


		System.GC.Collect();

		// m_start_done turns true only after the pools and the starting layout are built.
		m_start_done_internal = true;
	}
	
	/// <summary>
	/// GetClone does not remove a copy from its pool; the reparenting under the stage set is what
	/// takes it, so repeated indices still get distinct copies.
	/// </summary>
	void SetUpPlatforms() {
		m_stage = this.transform.Find("Stage").GetComponent<PlatformStage>();

		m_latestPlatform = null;

		if (m_levelData.m_platform.startingObjsIndex != null) {
			for (int i=0; i<m_levelData.m_platform.startingObjsIndex.Length; i++) {
				PlatformStageSet nextStageParent = m_stage.GetNextStage();

				CloneBase o = m_clonePlatform.GetClone(m_levelData.m_platform.startingObjsIndex[i]);
				if (o == null) {
					Debug.LogError("o=null");
				}

				// The first platform stays at the origin, because CombineObject returns at once
				// when there is no previous platform.
				o.transform.position = Vector3.zero;
				CombineObject(o, m_latestPlatform);
				m_latestPlatform = o;
				o.Activate();
				o.GetPlatformBase().CalcBounds();
				nextStageParent.platform = o;
				// Detaching, moving the set to the platform's pose and then reattaching keeps the
				// platform's world pose and leaves its local pose under the set at identity.
				o.transform.parent = null;
				nextStageParent.transform.position = o.transform.position;
				nextStageParent.transform.rotation = o.transform.rotation;
				o.transform.parent = nextStageParent.transform;



				Action<LevelCmn.partEnum> placePart = (part) => {
					LevelCmn.dataSet data = m_levelData.m_dataList[(int)part];

					// A part gets no piece on this platform when its starting list is shorter or
					// the entry is negative.
					if (i < data.startingObjsIndex.Length && data.startingObjsIndex[i] >= 0) {
						CloneBase _o = m_clones[(int)part].GetClone(data.startingObjsIndex[i]);
						if (_o != null) {
							setTransformObject(nextStageParent.gameObject, _o);
							_o.Activate();
							nextStageParent.list[(int)part] = _o;
						}
					}
				};
	
				placePart(LevelCmn.partEnum.ITEM);
				placePart(LevelCmn.partEnum.NPC);
				placePart(LevelCmn.partEnum.GROUND_R);
				placePart(LevelCmn.partEnum.GROUND_L);
				placePart(LevelCmn.partEnum.GROUND_ITEM_R);
				placePart(LevelCmn.partEnum.GROUND_ITEM_L);

			}
		}

		if (m_levelData.m_backgroundObj) {
			Extensions.ActivateAll(m_levelData.m_backgroundObj);
		}


		// Lighting, fog and skybox are copied from the level data on every setup, including
		// Restart.
		RenderSettings.ambientLight = m_levelData.m_ambientLight;
		RenderSettings.flareStrength = m_levelData.m_flareStrength;
		RenderSettings.fog = m_levelData.m_fog;
		RenderSettings.fogColor = m_levelData.m_fogColor;
		RenderSettings.fogDensity = m_levelData.m_fogDensity;
		RenderSettings.fogEndDistance = m_levelData.m_fogEndDistance;
		RenderSettings.fogMode = m_levelData.m_fogMode;
		RenderSettings.fogStartDistance = m_levelData.m_fogStartDistance;
		RenderSettings.haloStrength = m_levelData.m_haloStrength;
		RenderSettings.skybox = m_levelData.m_skyboxMaterial;


		S.Log("PlatformManager:start end");

	}

	/// <summary>
	/// Reparenting places the piece at the set's pose, makes it move with the set, and takes it out
	/// of its pool holder.
	/// </summary>
	static void setTransformObject(GameObject parent, CloneBase o) {
		o.transform.position = parent.transform.position;
		o.transform.rotation = parent.transform.rotation;
		o.transform.parent = parent.transform;
	}



	public void SetComingPlatform() {
		PlatformStageSet next_parentObj = m_stage.GetNextStage();

		CloneBase next = m_clonePlatform.GetCloneForNextPlatform(true);
		if (next == null) {
			Debug.LogError("o=null");
		}

		CombineObject(next, m_latestPlatform);
		m_latestPlatform = next;
		next.Activate();
		next_parentObj.platform = next;

		next.transform.parent = null;
		next_parentObj.transform.position = next.transform.position;
		next_parentObj.transform.rotation = next.transform.rotation;
		next.transform.parent = next_parentObj.transform;
		next.GetPlatformBase().CalcBounds();

		
		Action<LevelCmn.partEnum> placePart = (part) => {
			LevelCmn.dataSet data = m_levelData.m_dataList[(int)part];
			
			// Parts with no prefabs are skipped; when no copy is returned, that part's slot in the
			// set is left as it was.
			if (data.prefabs.Length != 0) {
				CloneBase _o = m_clones[(int)part].GetCloneForNextPlatform(false);
				
				if (_o != null) {
					setTransformObject(next_parentObj.gameObject, _o);
					next_parentObj.list[(int)part] = _o;
				}
			}
		};

		// The cheat flags skip NPCs, or items and ground pieces, on newly added platforms.
		if (!G.V.PlayerCmn.m_cheatDefines.m_deleteNPC) {
			placePart(LevelCmn.partEnum.NPC);
		}

		if (!G.V.PlayerCmn.m_cheatDefines.m_deleteITEM) {
			placePart(LevelCmn.partEnum.ITEM);
			placePart(LevelCmn.partEnum.GROUND_R);
			placePart(LevelCmn.partEnum.GROUND_L);
			placePart(LevelCmn.partEnum.GROUND_ITEM_R);
			placePart(LevelCmn.partEnum.GROUND_ITEM_L);
		}



	}



	/// <summary>
	/// Uses anchors: past's head anchor and next's tail anchor each become their platform's
	/// temporary parent, and moving next's tail anchor onto past's head drags next into place. With
	/// default anchors and past at the origin facing +z, the head is at z 21 and next's tail sits
	/// 21 behind its origin, so next ends at z 42. Both anchors must exist before the move and are
	/// removed after it.
	/// </summary>
	public void CombineObject(CloneBase next, CloneBase past) {
		if (past == null) {
			return;
		}

		if (next == null) {
			Debug.LogError("next==null");
		}
		if (past == null) {
			Debug.LogError("past==null");
		}
		if (past.GetPlatformBase() == null) {
			Debug.LogError("past.platformbase==null");
		}

		dbg_next = next.gameObject;
		dbg_past = past.gameObject;
		GameObject past_head = past.GetPlatformBase().CreateHeadParent();
		GameObject next_tail = next.GetPlatformBase().CreateTailParent();

		next_tail.transform.position = past_head.transform.position;
		next_tail.transform.rotation = past_head.transform.rotation;
		
		past.GetPlatformBase().DestroyHeadParent();
		next.GetPlatformBase().DestroyTailParent();
	}

	public GameObject dbg_next;
	public GameObject dbg_past;

	public void ClearOldestPlatform() {
		m_stage.CleanOldStage();
	}

	public void ChangeTarget(Transform t) {
		PlatformWatchPlayer defaultWatchPlayer = this.GetComponent<PlatformWatchPlayer>();
		defaultWatchPlayer.m_playerObj = t;
	}

	/// <summary>
	/// Order matters: the watcher and stage reset first, then SetUpPlatforms clears
	/// m_latestPlatform so the chain restarts at the origin.
	/// </summary>
	[ContextMenu("ResetStart")]
	public void Restart() {
		m_watchPlayer.ResetStart();
		m_stage.Restart();
		SetUpPlatforms();
	}
}
