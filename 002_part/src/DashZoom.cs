/*
 * Plays a short slow-motion zoom when the player enters DASH. A private camera, copied from the
 * game camera's settings, takes over and is parented to G.V.ExitMan. It moves to the fixed offset
 * distPosVsExitman, waits, moves back, and then hands control back to the camera manager. Timing
 * uses real time, so the lowered Time.timeScale does not stretch it. Update detects entry into
 * DASH, and the dbg_start and dbg_end flags act as inspector triggers.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// とりあえず作ってみました。
/// ゼロ位置設定でおかしくなります。
/// 増速中に終了するとやや隙が残る。
/// </summary>
public class DashZoom : MonoBehaviour
{
    private Camera m_refcam;
    private Camera m_camera;

    public bool dbg_start=false;
    public bool dbg_end=false;

    public Vector3 distPosVsExitman = new Vector3(0, 3.730f, -3.730f);

    public float zoomInTime = 0.01f;
    public float waitingTime = 0.25f;
    public float zoomOutTime = 0.10f;

    public float timeStopSpeed  = 0.2f;

    private playerBehavior   m_pastBehavior     = playerBehavior.IDLE;
    private Vector3          m_moveZoomIn       ;
    private Vector3          m_moveZoomOut      ;

    public Vector3           dbg_camera_loc;
    
    /// <summary>
    /// Start was called on the frame when the script is enabled just before
    /// any of the Update methods is called the first time.
    /// </summary>
    private void Start()
    {
        m_refcam = G.V.GAME_CAMERA;
        // Created once and kept inactive between effects; only settings are copied here, and its
        // pose is taken from the game camera each time an effect starts.
        m_camera = (new GameObject()).AddComponent<Camera>();
        m_camera.transform.parent = this.transform;
        m_camera.gameObject.SetActive(false);

        m_camera.clearFlags = m_refcam.clearFlags;
        m_camera.backgroundColor = m_refcam.backgroundColor;
        m_camera.cullingMask = m_refcam.cullingMask;
        m_camera.isOrthoGraphic = m_refcam.isOrthoGraphic;
        m_camera.fieldOfView = m_refcam.fieldOfView;
        m_camera.nearClipPlane = m_refcam.nearClipPlane;
        m_camera.farClipPlane = m_refcam.farClipPlane;
        m_camera.depth = m_refcam.depth;
    }

    private void StartEffect() {
        StartCoroutine(StartEffect_sub());
    }

    private IEnumerator StartEffect_sub() {
        Time.timeScale = timeStopSpeed;
        m_camera.transform.position = G.V.GAME_CAMERA.transform.position;
        m_camera.transform.rotation = G.V.GAME_CAMERA.transform.rotation;
        G.V.CameraManager.SetCamera(CameraMode.ALL_OFF);
        m_camera.gameObject.SetActive(true);
        // Done after copying the world pose, so localPosition becomes the camera's offset from
        // ExitMan, which the zoom vectors below are measured from.
        m_camera.transform.parent = G.V.ExitMan.transform;

        // Velocities in units per real second. Example: a starting offset of (0, 5, -8) differs by
        // (0, -1.27, 4.27); over zoomInTime 0.01 that is (0, -127, 427) per second, and over
        // zoomOutTime 0.10 it is (0, -12.7, 42.7).
        m_moveZoomIn = (distPosVsExitman - m_camera.transform.localPosition) / zoomInTime;
        m_moveZoomOut = (distPosVsExitman - m_camera.transform.localPosition ) / zoomOutTime;



        float targetTime = Time.realtimeSinceStartup + zoomInTime;
        // deltaTime is the real time of the previous frame, measured around the yield; it is 0 on
        // the first pass, so the first step does not move.
        float deltaTime = 0;
        while (Time.realtimeSinceStartup < targetTime)
        {
            m_camera.transform.localPosition += m_moveZoomIn * deltaTime;
            deltaTime = Time.realtimeSinceStartup;
            yield return new WaitForEndOfFrame();
            deltaTime = Time.realtimeSinceStartup - deltaTime;
        }
        // Snaps to the exact offset, since the last step can stop short or overshoot.
        m_camera.transform.localPosition = distPosVsExitman;

		targetTime = Time.realtimeSinceStartup + waitingTime;
        while (Time.realtimeSinceStartup < targetTime)
        {
            yield return new WaitForEndOfFrame();
        }
	   

        targetTime = Time.realtimeSinceStartup + zoomOutTime;
        deltaTime = 0;
        while (Time.realtimeSinceStartup < targetTime)
        {
            // Subtracting the zoom-out velocity for zoomOutTime moves the camera back about the
            // distance it came in, toward its starting offset; there is no snap afterwards.
            m_camera.transform.localPosition -= m_moveZoomOut * deltaTime;
            deltaTime = Time.realtimeSinceStartup;
            yield return new WaitForEndOfFrame();
            deltaTime = Time.realtimeSinceStartup - deltaTime;
        }

        // Parks the camera back under this object before hiding it.
        m_camera.transform.parent          = this.transform ;
        m_camera.gameObject.SetActive(false);
        G.V.CameraManager.SetCamera(CameraMode.GAME_AND_GUI_CAMERA);
        Time.timeScale = 1f;
        yield break;
    }

    private void StopEffect() {
        StopAllCoroutines();
        m_camera.transform.parent = this.transform;
        m_camera.gameObject.SetActive(false);
        G.V.CameraManager.SetCamera(CameraMode.GAME_AND_GUI_CAMERA);
        
    }
    /// <summary>
    /// Matches the message name that EffectsManager.AbortAllEffects sends to its direct children.
    /// Unlike StopEffect, it also puts Time.timeScale back to 1.
    /// </summary>
    private void AbortEffect() {
        StopAllCoroutines();
        m_camera.transform.parent = this.transform;
        m_camera.gameObject.SetActive(false);
        G.V.CameraManager.SetCamera(CameraMode.GAME_AND_GUI_CAMERA);
        Time.timeScale = 1f;
    }

    void Update() {
        // Fires only on the frame the behaviour becomes DASH. The effect is skipped when that DASH
        // follows a JUMP whose history, from PlayerManager.GetPastBehaviorAtJump, is DASH.
        if ((G.V.CurrentBehviorType == playerBehavior.DASH) && (m_pastBehavior != playerBehavior.DASH))
        {
            if( (m_pastBehavior != playerBehavior.JUMP)||
                (G.V.PlayerManager.GetPastBehaviorAtJump() != playerBehavior.DASH)
              )
             StartEffect();
        }
        m_pastBehavior = G.V.CurrentBehviorType;

        if (dbg_start) {
            dbg_start = false;
            StartEffect();
        }
        if (dbg_end) {
            dbg_end = false;
            StopEffect();
        }
        // Mirrors the camera offset into a public field every frame for viewing in the inspector.
        dbg_camera_loc = m_camera.transform.localPosition;
    }
}
