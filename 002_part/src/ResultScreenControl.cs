/*
 * Drives the result screen after a run. On enable it takes the run distance as the score, raises
 * the stored course best when it is beaten, and publishes both to SetDigitNumber for the digit
 * display. It also picks a panel texture that matches the cause of death. Restart and quit forward
 * to the calling _3_GameOver after a 0.3 second delay. Sharing lifts the result camera while the
 * Twitter message is sent, and the callback restores it.
 */
using System.Collections;
using UnityEngine;

public class ResultScreenControl : MonoBehaviour
{
    public GameObject m_reffer;
    public _3_GameOver m_callingObject;

    /// <summary>
    /// Best distance for the current course, held by the user info manager and truncated to int;
    /// reads 0 and ignores writes when there is no manager.
    /// </summary>
    public int m_highScore
    {
        get
        {
            if (G.UserInfoManager == null)
            {
                return 0;
            }
            return (int) G.UserInfoManager.GetCourseBestLen(G.CurrentCourseID);
        }
        set
        {
            if (G.UserInfoManager != null)
            {
                G.UserInfoManager.SetCourseBestLen(G.CurrentCourseID, value);
            }
        }
    }

    private int m_score;
    public GameObject m_obj;
    public Material m_mat;
    private float m_time;
    public bool dbg_liveOrDead;
    private float dbg_bestTime;
    private int dbg_hiScore;
    public Texture m_resultScreenDefaultTexture;
    public deathPanelSet[] m_resultScreenTextures;
    private Vector3 savedResultScreenCameraPosition;
    
    /// <summary>
    /// Per-course best time in PlayerPrefs, keyed by the course id followed by "Best Time";
    /// float.MaxValue when unset, so any recorded time is smaller.
    /// </summary>
    public float m_bestTime
    {
        get
        {
            string key = G.V.CourseDataManager.m_CourseData.m_id + "Best Time";
            if (PlayerPrefs.HasKey(key))
            {
                return PlayerPrefs.GetFloat(key);
            }
            return float.MaxValue;
        }
        set
        {
            PlayerPrefs.SetFloat(G.V.CourseDataManager.m_CourseData.m_id + "Best Time", value);
        }
    }

    private void OnEnable()
    {
        CopyObjsPosition.copy(this.m_obj, this.m_reffer);
        if (G.V != null)
        {
            this.m_score = (int)G.V.RunningDistance;
            // Example: a stored best of 1200 and a run of 1350 raise the best to 1350; a run of
            // 900 leaves it at 1200.
            if (this.m_score > this.m_highScore)
            {
                this.m_highScore = this.m_score;
            }
            this.dbg_hiScore = this.m_highScore;
            // Every SetDigitNumber reads these static fields each frame, so the digits update
            // without a reference to this component.
            SetDigitNumber.s_score = this.m_score;
            SetDigitNumber.s_hiScore = this.m_highScore;
            if (G.AClient != null)
            {
                G.AClient.UpdateBestScore();
            }
        }
        Texture panelTexture = null;
        // The name match ignores case, the last matching entry wins, and the default texture is
        // used when nothing matches.
        foreach (deathPanelSet pset in this.m_resultScreenTextures)
        {
            if (pset.name.ToLower() == G.V.CauseOfDeath.ToLower())
            {
                panelTexture = pset.tex;
            }
        }
        if (panelTexture == null)
        {
            panelTexture = this.m_resultScreenDefaultTexture;
        }
        this.m_mat.SetTexture("_MainTex", panelTexture);
        // Sets the global Death_Boolean to whether the player's behaviour is GOAL.
        this.accessFSM();
        this.m_obj.SetActiveRecursively(true);
    }

    private void OnDisable()
    {
        this.m_obj.SetActiveRecursively(false);
    }

    public void ActionForPushedRestart()
    {
        base.StartCoroutine(this.delay_work_for_restart());
    }

    private IEnumerator delay_work_for_restart()
    {
        // The button's effect reaches the game-over object only after this 0.3 second wait.
        yield return new WaitForSeconds(0.3f);
        this.m_callingObject.RestartButtonPushed();
    }

    public void ActionForPushedQuit()
    {
        base.StartCoroutine(this.delay_work_for_quit());
    }

    private IEnumerator delay_work_for_quit()
    {
        yield return new WaitForSeconds(0.3f);
        this.m_callingObject.QuitButtonPushed();
    }

    public void ActionForPushedTwitter()
    {
        S.Log("Action for Twitter");
        // The camera position is saved before the 20 unit lift so ReturnedFromTwitter can put it
        // back exactly.
        this.savedResultScreenCameraPosition = G.V.ResultScreenCamera1.transform.position;
        G.V.ResultScreenCamera1.transform.position += Vector3.up * 20f;
        G.V.SNS.SendTwitterMsg(this.ReturnedFromTwitter, false, G.V.CourseDataManager.m_CourseData.m_id, G.V.RunningDistance);
    }

    private void ReturnedFromTwitter()
    {
        G.V.ResultScreenCamera1.transform.position = this.savedResultScreenCameraPosition;
    }

    private void accessFSM()
    {
        PlayMakerGlobals.Instance.Variables.GetFsmBool("Death_Boolean").Value = G.V.CurrentBehviorType == playerBehavior.GOAL;
    }

    [System.Serializable]
    public class deathPanelSet
    {
        public string name;
        public Texture tex;
    }
}
