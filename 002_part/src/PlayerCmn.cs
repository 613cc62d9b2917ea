/*
 * Spawns the player model when the scene loads and holds the inspector-tuned motion, behavior,
 * input and cheat settings. Awake instantiates the model prefab and, if one is set, attaches an
 * extra prefab. It caches the model's CharacterController and box collider on G.V, then places the
 * model at the 2D or 3D start position. Start parents the model under G.V.Player and, after a
 * short delay, asks the ExitManChangeManager on this object to apply the costume. The nested input
 * and cheat classes read their values from PlayerPrefs on first use and cache them, with -1
 * meaning not yet read.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class PlayerCmn : MonoBehaviour {
	public GameObject m_playerModelPrefab;
	public GameObject m_playerShadowPrefab;
	public GameObject m_playerAttachPrefab;
	public Vector3 m_2D_playerPosition;
	public Vector3 m_3D_playerPosition;
	public float m_shadowY;
	public GameObject m_invisiblePlayer;
	/// <summary>
	/// Static, so one value is shared by every instance and kept across scenes; it starts at
	/// float.MaxValue.
	/// </summary>
	public static float s_elapsedTimeForCMT = float.MaxValue;

	//マトリックス的な、プレイヤーが取るモーションのまとめ
	public motionDataClass m_motionData = new motionDataClass();

	//挙動データをまとめていく
	public behaviorDataClass m_behaviorData = new behaviorDataClass();

	//入力に関する設定
	public inputDefinesClass	m_inputDefines;

	/// <summary>
	/// True only for HITSTH and HITTRASHCANWEAKEN; every other behavior gives false.
	/// </summary>
	public static bool IsBehaviorHit(playerBehavior behavior)
	{
		return (behavior == playerBehavior.HITSTH) || (behavior == playerBehavior.HITTRASHCANWEAKEN);
	}
	
	//==========================<motion>==========================

	//======モーション名と、そのモーションのクリップ名を関連づける========
	[Serializable]
	public class animationDataClass
	{
		public playerMotion 			motion;
		public AnimationClip			clip;
		public float					speed;
		public float					motionSpeed;//単位は1秒間に何モーション再生させるか。ゾンビや、移動とアニメーションのステップを合わせるのに使用。-1ならデフォ
	}
	
	[Serializable]
	public class motionDataClass
	{
		public string					comment;
		public float					crossfade_time_default;
		public animationDataClass[]		ad;
	}
	
	//==========================<behavior>==========================

	[Serializable]
	public class hitData
	{
		/// <summary>
		/// Groups the tuning of one hit reaction; both hit data classes below embed it as hd.
		/// </summary>
		public float speed;
		public Vector3 force_vector;
		public float force_time;
		public float bump_time;
		public float invincible_time;
	}


	[Serializable]
	public class hitNpcDataClass
	{
		/// <summary>
		/// In each data class, the behavior field is preset to the behavior that class configures.
		/// </summary>
		public playerBehavior behavior = playerBehavior.HITSTH;
		public hitData hd;
	}



	[Serializable]
	public class jumpDataClass
	{
		public playerBehavior behavior = playerBehavior.JUMP;
		public float up_force;
		public float force_time;
		public float flick_sensitive;
		public float crossfade_time;
		public bool enableTurn;
	}

	[Serializable]
	public class dashDataClass
	{
		public playerBehavior	behavior = playerBehavior.DASH;
		public float 			timeLimitSec;
	}

	[Serializable]
	public class hitTrashCanAtWeakenDataClass
	{
		public playerBehavior behavior = playerBehavior.HITTRASHCANWEAKEN;
		public hitData hd;
	}

	[Serializable]
	public class slideDataClass
	{
		public playerBehavior	behavior = playerBehavior.SLIDE;
		public bool				enableTurn;
		public float			minimum_time = 3f;//最低何秒スライディングするか
		public float			maxmum_time = 6f;//何秒で強制終了するか
	}
	
	[Serializable]
	public class runDataClass
	{
		public playerBehavior		behavior = playerBehavior.RUN;
		public AnimationClip		_2ndClip;
	}

	[Serializable]
	public class continueDataClass
	{
		public float invincible_time = 2f;
	}

	[Serializable]
	public class behaviorDataClass
	{
		public hitNpcDataClass					hitNpc;
		public jumpDataClass					jump;
		public dashDataClass					dash;
		public hitTrashCanAtWeakenDataClass		hitTrshcanWeaken;
		public slideDataClass					slide;
		public continueDataClass				cont;
	}

	[Serializable]
	public class inputDefinesClass
	{
		/// <summary>
		/// Cache of the saved auto-run flag: -1 until read, then 0 or 1.
		/// </summary>
		int		__isAutoRun = -1;
		public	bool		m_IsAutoRun{
			get {
				// Without the debug screen, auto-run is always on and the saved value is ignored.
				if (!G.V.bDebugScreen) return true;
				if (__isAutoRun == -1) {
					// The first read loads the saved value, or 1 (on) when no key exists; later
					// reads use the cache.
					if (PlayerPrefs.HasKey("isAutoRun"))
						__isAutoRun = PlayerPrefs.GetInt("isAutoRun");
					else
						__isAutoRun = 1;
				}
				return (__isAutoRun == 1);
			}
			set {
				// The setter stores and saves even when the debug screen is off, though the getter
				// then still returns true.
				__isAutoRun = value ? 1 : 0;
				PlayerPrefs.SetInt("isAutoRun", __isAutoRun);
			}
		}
		public	bool				m_IsForceRemote;
		public	InputTrackInfo		m_trackInfo;
		public	SideSpeedInfo		m_sideSpeedInfo;
	}


	[Serializable]
	public class cheatClass
	{
		/// <summary>
		/// Each cache starts at -1, meaning it has not yet been read from PlayerPrefs.
		/// </summary>
		int		__undeadTimes = -1;
		int		__deleteNPC = -1;
		int		__deleteITEM = -1;
		int		__forceCameraSetting = -1;

		public int	m_undeadTime{
			get{
				// Outside the debug screen the value comes from G.V.GameCmn, and the saved cheat
				// is ignored.
				if (!G.V.bDebugScreen) return G.V.GameCmn.__defaultUndeadTime;
				
				if (__undeadTimes == -1) {
					// GetInt returns 0 for a missing key, so a missing or non-positive saved value
					// becomes 1 on the next line.
					__undeadTimes = PlayerPrefs.GetInt("Cheat_undeadTimes");
				}
				if (__undeadTimes <=0) __undeadTimes = 1; // とりあえず下限値だけ 上限があるかどうか知らん
				return __undeadTimes;
			}
			set{
				// Unlike the other cheat setters, this one does nothing when the debug screen is
				// off.
				if (G.V.bDebugScreen) {
					__undeadTimes = value;
					PlayerPrefs.SetInt("Cheat_undeadTimes", __undeadTimes);
				}
			}
		}

		public	bool	m_deleteNPC{
			get{
				if (!G.V.bDebugScreen) return false;

				// A missing key reads as 0, which means off.
				if (__deleteNPC == -1) {
					__deleteNPC = PlayerPrefs.GetInt("Cheat_isDeleteNPC");
				}
				return __deleteNPC == 1;
			}
			set{
				__deleteNPC = value ? 1 : 0;
				PlayerPrefs.SetInt("Cheat_isDeleteNPC", __deleteNPC);
			}
		}

		public	bool	m_deleteITEM{
			get{
				if (!G.V.bDebugScreen) return false;

				if (__deleteITEM == -1) {
					__deleteITEM = PlayerPrefs.GetInt("Cheat_isDeleteITEM");
				}
				return __deleteITEM == 1;
			}
			set{
				__deleteITEM = value ? 1 : 0;
				PlayerPrefs.SetInt("Cheat_isDeleteITEM", __deleteITEM);
			}
		}

		public	CameraMode		m_forceCameraSetting{
			get{
				// The stored int is cast straight to CameraMode, so a missing key yields the
				// member whose value is 0.
				if (!G.V.bDebugScreen) return CameraMode.NONE;

				if (__forceCameraSetting == -1) {
					__forceCameraSetting = PlayerPrefs.GetInt("Cheat_isforceCameraSetting");
				}
				return (CameraMode)__forceCameraSetting;
			}
			set{
				__forceCameraSetting = (int)value;
				PlayerPrefs.SetInt("Cheat_isforceCameraSetting", __forceCameraSetting);
			}
		}
	}
	
	public cheatClass	m_cheatDefines;

	void Awake()
	{
		// Behavior and motion are set to START before the model exists.
		G.V.CurrentBehviorType = playerBehavior.START;
		G.V.CurrentMotionType = playerMotion.START;
		if (G.V == null) Debug.LogError ("1");

		//プレイヤを実体化
		G.V.ExitMan = (GameObject)Instantiate(m_playerModelPrefab);
		if (!G.V.ExitMan)
			Debug.LogError ("s_ExitMan does not exist!");

		if (m_playerAttachPrefab != null) {
			// The model stays deactivated while the attachment is added. m_dlc_Pelvis_Ori must be
			// set before Attach is called.
			G.V.ExitMan.active = false;
			ExitManAttachItem eai = G.V.ExitMan.GetComponent<ExitManAttachItem>();
			eai.m_dlc_Pelvis_Ori = m_playerAttachPrefab;
			eai.Attach();
			G.V.ExitMan.active = true;

		}
		G.V.ExitManCharCntr = G.V.ExitMan.GetComponent<CharacterController>();
		if (!G.V.ExitManCharCntr)
			Debug.LogError ("s_ExitManCharCntr does not exist!");
		
		// Requires the model to have a child at Armature/Collider that carries a BoxCollider.
		G.V.PlayerCollider = G.V.ExitMan.transform.Find("Armature/Collider").GetComponent<BoxCollider>();
		if (!G.V.PlayerCollider)
			Debug.LogError ("s_PlayerCollider does not exist!");
		
		
		
		// An object named _2D anywhere in the scene selects the 2D start position; otherwise the
		// 3D one is used.
		if (GameObject.Find ("_2D")) {
			G.V.ExitMan.transform.position = m_2D_playerPosition;
		} else {
			G.V.ExitMan.transform.position = m_3D_playerPosition;
		}
		// Logs an error whenever forced remote input is left enabled.
		if (m_inputDefines.m_IsForceRemote == true) Debug.LogError ("Should be a false exceptTEST ");
	}

	void Start () {
		// Setting transform.parent keeps the world position assigned in Awake while making the
		// model a child of G.V.Player.
		G.V.ExitMan.transform.parent = G.V.Player.transform;

		StartCoroutine(Flow());
	}

	IEnumerator Flow()
	{
		// 3D表示が一瞬出る不具合へのごまかし初期化
		yield return new WaitForSeconds(0.1f);
		// Requires an ExitManChangeManager on this same GameObject.
		ExitManChangeManager emcm = GetComponent<ExitManChangeManager>();
		emcm.ChangeCostume();
	}
}
