/*
 * Gathers references to scene objects into one component, which publishes itself as G.V in Awake
 * so other code can reach the cameras, platforms, player, GUI and managers through it. Many fields
 * that were already set in the Inspector are kept, and the empty ones are filled by looking up
 * fixed scene paths and fetching components. Each result goes to Check, which only logs an error.
 * Platforms is the exception: it must be set in the Inspector, because the platform and course
 * components are read from it. The class also holds values computed during a run and a static text
 * buffer for on-screen log lines.
 */
using UnityEngine;
using System;

[ExecuteInEditMode]
public class S : MonoBehaviour {
    /// <summary>
    /// Text buffer that LogGUI builds up; static, so it is shared by every instance and persists
    /// across scenes.
    /// </summary>
    public static string s_logGUI = string.Empty;

    public bool Is3D = false;
    public playerBehavior CurrentBehviorType = playerBehavior.IDLE;
    public playerMotion CurrentMotionType = playerMotion.IDLE;
    /// <summary>
    /// Default length of a run, used unless the Inspector or other code changes it.
    /// </summary>
    public float GoalDistance = 3000;

    public AppleGameCenter_3D AppleGameCenter_3D;
    public AssetBundles3D AssetBundles3D;
    public Ad_iAd Ad_iAd;
    public AudioOnOff AudioOnOff;
    public GameObject ExitMan;
    public CharacterController ExitManCharCntr;
    public BoxCollider PlayerCollider;
    public GameObject Platforms;
    public PlatformManager PlatformManager;
    public PlatformStage PlatformStage;
    public PlatformCmn PlatformCmn;
    public CourseManager CourseManager;
    public CourseDataManager CourseDataManager;
    public ItemCmn ItemCmn;
    public ItemBox ItemBox;
    public StarGift StarGift;
    public Item_window_action ItemWindow;
    public Camera GUI_CAMERA;
    public Camera GAME_CAMERA;
    public BoxCollider ItemValidRange;

    // Game
    public GameObject Game;
    public GameCmn GameCmn;
    public GameObject Player;
    public PlayerMotionController PlayerMotCtr;
    public PlayerCmn PlayerCmn;
    public PlayerManager PlayerManager;
    public PlayerItemWork PlayerItemWork;
    public PlayerSkillManager PlayerSkillManager;
    public BonusCmn BonusCmn;
    public CameraManager CameraManager;
    public GUIParent GUI;
    public GUIButtonManager GUIButtonManager;
    public GameObject GUIGameInfo;
    public TimeItem2 TimeItem2;
    public GUITimer GUITimer;
    public GUIButtonAnimationAsset GUIButtonAnimationAsset;
    public InputGame InputGame;
    public EffectsManager EffectsManager;
    public EventManager EventManager;
    public SNS SNS;

    // Result
    public ResultScreenControl ResultScreenControl;
    public Camera ResultScreenCamera1;
    public Camera ResultScreenCamera2;

    // Calculated on Game
    public int DeathCount = 0;
    public bool IsInRollingStart = false;
    public float RunningRealDistance = 0;
    public float RunningRollingDistance = 0;
    public float RunningDistance = 0;
    public float TimeLeft = 0; 
    public float TimeForStarting = 0;
    public float TimeTotalResult = 0;

    // IAP button
    public Material GUIButtonMaterial;
    public Material GUIButtonOnMaterial;

    public bool bDebugScreen = false;
    public float dpi;
    public string CauseOfDeath = null;


    /// <summary>
    /// Because the class has ExecuteInEditMode, Awake also runs in the editor, so these lookups and
    /// the assignment to G.V happen outside play mode as well.
    /// </summary>
    void Awake () {
        // Published first, so that the read of G.V.GameCmn at the end of Awake goes through this
        // instance.
        G.V = this;
        // Is3D is true only when the scene contains an object named "_3D".
        this.Is3D = (GameObject.Find ("_3D") != null);
        AudioOnOff = ca.Find ("/Cameras/Audio").GetComponent<AudioOnOff> ();
        Check (AudioOnOff, "AduioOnOff");
        GameObject objItem = GameObject.Find("/Item");
        Check(objItem, "itemObj");
        this.ItemCmn = objItem.GetComponent<ItemCmn>();
        Check(ItemCmn, "G.V.ItemCmn");

        // The lookup runs only when the Inspector left the field empty; a value assigned there is
        // kept.
        if (GUI_CAMERA == null) {
            GameObject guiCameraObj = GameObject.Find ("GUICamera");
            Check (guiCameraObj, "gameGUICameraObj");
            GUI_CAMERA = guiCameraObj.GetComponent<Camera> ();
            Check (GUI_CAMERA, "GUI_CAMERA");
        }
        if (GAME_CAMERA == null) {
            GameObject gameCameraObj = GameObject.Find ("Camera Main");
            Check (gameCameraObj, "gameCameraObj");
            GAME_CAMERA = gameCameraObj.GetComponent<Camera> ();
            Check (GAME_CAMERA, "GAME_CAMERA");
        }
        if (ItemValidRange == null) {
            this.ItemValidRange = GameObject.Find("ItemValidRange").GetComponent<BoxCollider>();
            Check (ItemValidRange, "ItemValidRange");
        }

        if ((Game == null) || (this.GameCmn == null)) {
            Game = GameObject.Find ("/Game");
            Check (Game, "Game");
            this.GameCmn = Game.GetComponent<GameCmn> ();
            Check (this.GameCmn, "GameCmn");
        }
        // Platforms is never looked up by path, so if the Inspector leaves it empty, Check logs an
        // error and the GetComponent call on the next line throws.
        GameObject obj = this.Platforms;
        Check (obj, "You should set Platforms in the Inspector Window!!!");
          this.PlatformManager = obj.GetComponent<PlatformManager> ();
        Check (this.PlatformManager, "PlatformManager");
          this.PlatformCmn = obj.GetComponent<PlatformCmn> ();
        Check (this.PlatformCmn, "PlatformCmn");
        this.CourseManager = obj.GetComponent<CourseManager>();
        Check (this.CourseManager, "CourseManager");
        // Check only logs an error and does not stop Awake, so if a path lookup returns null, the
        // chained GetComponent throws before Check runs.
        this.CourseDataManager = GameObject.Find("/CourseData").GetComponent<CourseDataManager>();
        Check (this.CourseDataManager, "CourseDataManager");
        if (this.PlatformStage == null) {
            GameObject stageObj = ca.Find(this.Platforms, "/Platforms/Stage");
            Check (stageObj, "plobj");
            this.PlatformStage = stageObj.GetComponent<PlatformStage>();
            Check (this.PlatformStage, "PlatformStage");
        }
        // If any one of these three references is missing, all four player components, including
        // PlayerItemWork, are fetched again from /Player.
        if ((this.PlayerCmn == null) || (PlayerMotCtr == null) || (this.PlayerManager == null)) {
            Player = GameObject.Find ("/Player");
            Check (Player, "Player");
            this.PlayerCmn = Player.GetComponent <PlayerCmn> ();
            Check (this.PlayerCmn, "PlayerCmn");
            PlayerMotCtr = Player.GetComponent <PlayerMotionController> ();
            Check (PlayerMotCtr, "PlayerMotCtr");
            this.PlayerManager = Player.GetComponent <PlayerManager> ();
            Check (this.PlayerManager, "PlayerManager");
            this.PlayerItemWork = Player.GetComponent<PlayerItemWork>();
            Check (this.PlayerItemWork, "PlayerItemWork");
        }
        if (this.CameraManager == null) {
            GameObject o = GameObject.Find ("/Cameras");
			Check (o, "Not Find /Cameras");
            this.CameraManager = o.GetComponent<CameraManager> ();
            Check (this.CameraManager, "CameraManager");
        }
        // GUI and the components below it are looked up every time, overwriting any value set in
        // the Inspector.
        GUI = GameObject.Find ("/GUI").GetComponent<GUIParent> ();
        Check (GUI, "GUI");

        Log ("GUIButtonManager");
        this.GUIButtonManager =
            GUI.GetComponent<GUIButtonManager> ();
        Check (this.GUIButtonManager, "GUIButtonManager");
        GUIGameInfo = ca.Find ("/Game/GUIParts/GameInfo");
        Check (GUIGameInfo, "GUIGameInfo");
        this.GUITimer = (ca.Find ("/Game/GUIParts/GameInfo/Time").GetComponent<GUITimer> ());
        Check (this.GUITimer, "GUITimer");
        if (this.InputGame == null) {
            this.InputGame = (GameObject.Find ("/InputGame").GetComponent<InputGame>());
            Check (this.InputGame, "InputGame");
        }
        if (this.EffectsManager == null) {
            this.EffectsManager = (GameObject.Find ("/Effects").GetComponent<EffectsManager>());
            Check (this.EffectsManager, "EffectsManager");
        }
        // This is the only lookup whose result is not passed to Check.
        this.EventManager = GameObject.Find("/Events").GetComponent<EventManager>();

        dpi = Screen.dpi;

        // Depends on GameCmn having been resolved earlier in this method.
        bDebugScreen = G.V.GameCmn.m_startFromDebug;
    }

    /// <summary>
    /// Logs an error when the object is null (Unity's null check also treats destroyed objects as
    /// null) and does nothing else.
    /// </summary>
    private void Check(UnityEngine.Object o, string s) {
        if (o == null) {
            Debug.LogError(s + " cannnot find!");
        }
    }

    //////////////////// Static ////////////////////

    public static void Log(string s) {
    }

    /// <summary>
    /// Appends with a " / " separator, or replaces the buffer when clearStart is true; for example,
    /// from an empty buffer, "a" gives " / a", then ("b", true) gives "b", and then "c" gives "b /
    /// c".
    /// </summary>
    public static void LogGUI(string s, bool clearStart = false) {
        if (clearStart) {
            s_logGUI = s;
        } else {
            s_logGUI += " / " + s;
        }
    }
}
