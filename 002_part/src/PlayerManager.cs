/*
 * Moves the player character every frame and switches its behavior. Update reads input and takes a
 * forward speed from the current behavior's motion data. It adds the sideways step from
 * SideSpeedControl, snaps that step to an analog target or a rounded track position, applies jump
 * force or gravity, and moves the CharacterController. Behavior changes go through RequestBehavior
 * and then RequestMode_internal. That method shuts down the old state, starts the motion or
 * coroutine for the new one, and only then stores the new G.V.CurrentBehviorType. A knockback
 * coroutine blocks requests until it ends. Update does nothing while halted.
 */
using UnityEngine;
using System.Collections;

public class PlayerManager : MonoBehaviour {
	private const float m_inital_gravity = -20.0f;
	private Vector3 m_velocity = Vector3.zero;
	private float m_speed;
	private float m_savedSpeedXforJumpSlide;


	/// <summary>
	/// Behavior of the previous frame, written as the last step of Update.
	/// </summary>
	private playerBehavior m_past_mode;

	private float m_gravity = m_inital_gravity;

	private bool m_jump;
	/// <summary>
	/// Behavior the current jump started from: its motion speed drives forward speed in the air,
	/// and landing requests it again.
	/// </summary>
	private playerBehavior m_jump_past_mode;

	private bool m_slide;
	private playerBehavior m_slide_past_mode;

	/// <summary>
	/// Previous frame's final move, used to spot the first frame after sideways input stops.
	/// </summary>
	private Vector3 m_velocity_past = Vector3.zero;

	private PlayerMotionController m_playerMotionCntr;

    /// <summary>
    /// Controller that Update moves; its position feeds the sideways snapping and its isGrounded
    /// flag decides gravity.
    /// </summary>
    private CharacterController m_exitManCharContr;


    /// <summary>
    /// Built in Start from the input track info; gives the rounded-up or rounded-down x that the
    /// digital snap moves to.
    /// </summary>
    private ConvertRealAnalog m_cv;



    /// <summary>
    /// Also disables or enables the character's CharacterController, so it does not move while
    /// halted.
    /// </summary>
    public void Halt(bool halt) {
        m_halt = halt;

        if (halt) {
            G.V.ExitMan.GetComponentInChildren<CharacterController>().enabled = false;
        } else {
            G.V.ExitMan.GetComponentInChildren<CharacterController>().enabled = true;
        }
    }

    /// <summary>
    /// Fetched here because Start's Restart already calls SetMotion on it.
    /// </summary>
    void Awake() {
        S.Log("PlayerManager.Awake");
		m_playerMotionCntr = GetComponent<PlayerMotionController>();
	}

	/// <summary>
	/// Restart runs first, so the player is placed, set to IDLE and halted before the converter and
	/// controller are cached.
	/// </summary>
	void Start() {
        Restart();

        m_cv = new ConvertRealAnalog(G.V.PlayerCmn.m_inputDefines.m_trackInfo);
        m_exitManCharContr = G.V.ExitMan.GetComponent<CharacterController>();

        m_saveForCheat.Reset();
	}

    /// <summary>
    /// Vertical speed per second for this frame: the jump up force, the gravity value, or 0 on the
    /// ground.
    /// </summary>
    private float m_up = -20.0f;
    /// <summary>
    /// When false, Update clears the sideways part of the move, so a jump or slide without
    /// enableTurn keeps a straight line.
    /// </summary>
    private bool m_enableTurnForJumpSlide = true;

    /// <summary>
    /// Forward speed used during HITSTH and HITTRASHCANWEAKEN; the knockback coroutine sets it to
    /// 0.
    /// </summary>
    private float m_hit_speed;

    /// <summary>
    /// Set for the bump part of a knockback: RequestBehavior refuses every request, and Update
    /// clears sideways movement.
    /// </summary>
    private bool m_banFromRequest;

    /// <summary>
    /// Seconds of invincibility left, counted down in Update; RequestBehavior_Death ignores hits
    /// while it is above 0, and -1 means none.
    /// </summary>
    public float m_invincibleTime = -1;

    /// <summary>
    /// Counts the frames forward input has been held, and goes back to -1 once the input is
    /// released.
    /// </summary>
    private int m_holdCounter = -1;

    /// <summary>
    /// Starts true, so nothing moves until Halt(false) is called; Restart also ends by halting.
    /// </summary>
    private bool m_halt=true;

    public SideSpeedControl m_ssc = new SideSpeedControl();

	void Update() {
        if (m_halt) {
            return;
        }

        if (m_invincibleTime > 0.0f) {
            m_invincibleTime -= Time.deltaTime;
        }

        // Keeps last frame's final velocity before m_velocity is rebuilt from input.
        m_velocity_past = m_velocity;

        m_ssc.Update(G.V.InputGame.GetLeftRight());

        // With auto-run, forward is always 1 whatever the input; otherwise the forward/back input
        // value scales it.
        if (G.V.PlayerCmn.m_inputDefines.m_IsAutoRun) {
            m_velocity = Vector3.forward;
        } else {
            m_velocity = Vector3.forward * G.V.InputGame.GetForwardBack();
        }

        if (m_velocity.sqrMagnitude > 0) {
            m_holdCounter++;
        }else {
            if (m_holdCounter != -1) {
                m_holdCounter = -1;
            }
        }


        // IDLE, DEATH and START turn speed management off, so below the move is zeroed and only
        // vertical movement applies.
        bool isSpeedManagement = true;
        switch (G.V.CurrentBehviorType) {
            case playerBehavior.IDLE:
                m_enableTurnForJumpSlide = true;
                isSpeedManagement = false;
                m_speed = G.V.PlayerCmn.m_motionData.ad[(int)playerMotion.IDLE].speed;
                break;
            case playerBehavior.DEATH:
                m_enableTurnForJumpSlide = true;
                isSpeedManagement = false;
                m_speed = G.V.PlayerCmn.m_motionData.ad[(int)playerMotion.DEATH].speed;
                break;
            case playerBehavior.START:
                m_enableTurnForJumpSlide = true;
                isSpeedManagement = false;
                m_speed = G.V.PlayerCmn.m_motionData.ad[(int)playerMotion.START].speed;
                break;
		    case playerBehavior.WEAKEN:
                m_enableTurnForJumpSlide = true;
				m_speed = G.V.PlayerCmn.m_motionData.ad[(int)playerMotion.WEAKEN].speed;
				break;
		    case playerBehavior.RUN:
                m_enableTurnForJumpSlide = true;
				m_speed = G.V.PlayerCmn.m_motionData.ad[(int)playerMotion.RUN].speed;
				break;
		    case playerBehavior.DASH:
                m_enableTurnForJumpSlide = true;
				m_speed = G.V.PlayerCmn.m_motionData.ad[(int)playerMotion.DASH].speed;
                G.V.PlayerSkillManager.CheckDash();
				break;
		    case playerBehavior.JUMP:
			    m_enableTurnForJumpSlide = G.V.PlayerCmn.m_behaviorData.jump.enableTurn;
				// A jump keeps the forward speed of the behavior it left, e.g. a jump from DASH
				// keeps dash speed.
				m_speed = G.V.PlayerCmn.m_motionData.ad[(int)m_jump_past_mode].speed;
				break;
            case playerBehavior.HITSTH:
            case playerBehavior.HITTRASHCANWEAKEN:
                m_enableTurnForJumpSlide = true;
                m_speed = m_hit_speed;
                break;
            case playerBehavior.SLIDE:
                m_enableTurnForJumpSlide = G.V.PlayerCmn.m_behaviorData.slide.enableTurn;
                // A slide keeps the speed m_speed had when the slide started (passed to
                // playerSlide.Init).
                m_speed = playerSlide.GetSpeed();
                playerSlide.Update(G.V.InputGame.IsSlideHold());
                break;
		    case playerBehavior.GOAL:
                m_enableTurnForJumpSlide = false;
				m_speed = 0.0f;
				break;
        }

        if (isSpeedManagement) {
            // Forward speed is per second and so is scaled by deltaTime, but the SideSpeedControl
            // value is already a per-frame step; e.g. input 1, speed 10 and dt 0.02 give z = 0.2.
            m_velocity = (m_velocity * m_speed) * Time.deltaTime + new Vector3(m_ssc.GetSpeed(), 0, 0);

			// If this frame's step would cross the analog target, it is cut to land exactly on it:
			// px 0, step 0.5, target 0.3 gives a move of 0.3.
			if(G.V.InputGame.isAnalogOrDigital && !float.IsNaN(G.V.InputGame.m_analogTargetX)){
				float px = m_exitManCharContr.transform.position.x;
				float nx = px + m_velocity.x;
				float tx = G.V.InputGame.m_analogTargetX;

				if(nx>tx&&tx>px || nx<tx&&tx<px){
					float mvx=tx-px;
					m_velocity = new Vector3(mvx,m_velocity.y,m_velocity.z);
				}
			}



			// On the first digital frame with no sideways step after moving, the player is moved
			// to the rounded position ahead: rounded up after moving right, rounded down after
			// moving left.
			if ( !G.V.InputGame.isAnalogOrDigital
			    && m_velocity.x==0 && m_velocity_past.x!=0) {
                float x = m_exitManCharContr.transform.position.x;
                float nx=x;
                if (m_velocity_past.x > 0) {
                    nx = m_cv.getRoundUpReal(x);
                } else {
                    nx = m_cv.getRoundDownReal(x);
                }

                float mvx = nx - x;

				m_velocity = new Vector3(mvx,m_velocity.y,m_velocity.z);
            }
        } else {
            m_velocity = Vector3.zero;
        }

        // Gravity applies only while the controller is not grounded.
        bool gravity = !m_exitManCharContr.isGrounded;
        if (G.V.CurrentBehviorType == playerBehavior.JUMP) {
            // A jump pushes up for force_time seconds after the JUMP motion was set (SetMotion
            // resets this timer), then falls; touching ground after that returns to the behavior
            // the jump left.
            if (PlayerCmn.s_elapsedTimeForCMT < G.V.PlayerCmn.m_behaviorData.jump.force_time) {
                m_up = G.V.PlayerCmn.m_behaviorData.jump.up_force;
			} else {
	            if (gravity) {
	                m_up = m_gravity;
	            }else{
                    RequestBehavior(m_jump_past_mode);
	            }
            }
        } else {
            if (gravity) {
                m_up = m_gravity;
            } else {
                m_up = 0;
            }
        }

        // The fall speed does not build up: with -20 and dt 0.02 each airborne frame moves down
        // 0.4.
        m_velocity.y = m_up * Time.deltaTime;
        if (!m_enableTurnForJumpSlide) {
            m_velocity = new Vector3(0, m_velocity.y, m_velocity.z);
        } else {
            m_savedSpeedXforJumpSlide = m_velocity.x;
        }
        if (m_banFromRequest) {
            m_velocity = new Vector3(0, m_velocity.y, m_velocity.z);
        }
        m_exitManCharContr.Move(m_velocity);

        // A jump is accepted only from WEAKEN, RUN or DASH.
        m_jump = G.V.InputGame.IsJumpPressed();
        if (m_jump) {
            bool jump = false;
            switch (G.V.CurrentBehviorType) {
                case playerBehavior.IDLE:
                    break;
                case playerBehavior.DEATH:
                    break;
                case playerBehavior.START:
                    break;
			    case playerBehavior.WEAKEN:
                    jump = true;
				    break;
			    case playerBehavior.RUN:
                    jump = true;
				    break;
			    case playerBehavior.DASH:
                    jump = true;
				    break;
			    case playerBehavior.JUMP:
				    break;
                case playerBehavior.HITSTH:
                    break;
                case playerBehavior.HITTRASHCANWEAKEN:
                    break;
                case playerBehavior.SLIDE:
                    break;
            }
            if (jump) {
                // Saved before the request so landing can return to this behavior.
                m_jump_past_mode = G.V.CurrentBehviorType;
                RequestBehavior(playerBehavior.JUMP);

                G.V.PlayerSkillManager.CheckHiJump();
                G.V.PlayerSkillManager.CheckFreeTurn();
            }
        }

        // As with jumps, a slide starts only from WEAKEN, RUN or DASH.
        m_slide = G.V.InputGame.IsSlidePressed();
        if (m_slide) {
            bool slide = false;
            switch (G.V.CurrentBehviorType) {
                case playerBehavior.IDLE:
                    break;
                case playerBehavior.DEATH:
                    break;
                case playerBehavior.START:
                    break;
			    case playerBehavior.WEAKEN:
                    slide = true;
				    break;
			    case playerBehavior.RUN:
                    slide = true;
				    break;
			    case playerBehavior.DASH:
                    slide = true;
				    break;
			    case playerBehavior.JUMP:
				    break;
                case playerBehavior.HITSTH:
                    break;
                case playerBehavior.HITTRASHCANWEAKEN:
                    break;
                case playerBehavior.SLIDE:
                    break;
            }
            if (slide) {
                m_slide_past_mode = G.V.CurrentBehviorType;
                RequestBehavior(playerBehavior.SLIDE);

                G.V.PlayerSkillManager.CheckFreeTurn();
            }
        }

        // When the slide's time runs out, the player returns to the behavior the slide started
        // from.
        if (G.V.CurrentBehviorType == playerBehavior.SLIDE && playerSlide.CheckTimeout()) {
            RequestBehavior(playerSlide.Get_SlideSaveBehavior());
        }

        // A dash ends once the time since the DASH motion was set reaches timeLimitSec.
        if (G.V.CurrentBehviorType == playerBehavior.DASH && PlayerCmn.s_elapsedTimeForCMT >= 
		G.V.PlayerCmn.m_behaviorData.dash.timeLimitSec) {
            RequestBehavior(playerBehavior.RUN);
        }


        m_past_mode = G.V.CurrentBehviorType;
    }


    /// <summary>
    /// Requests are ignored during a knockback's bump; code that must switch anyway calls
    /// RequestMode_internal.
    /// </summary>
    public void RequestBehavior(playerBehavior newmode) {
        if (m_banFromRequest) {
            return;
        }
        RequestMode_internal(newmode);
    }

    private void RequestMode_internal(playerBehavior newmode) {
        S.Log("RequestMode_internal "+newmode.ToString());
        // First shuts down the state being left: the slide object is dropped, or the end-of-dash
        // event fires.
        switch (G.V.CurrentBehviorType) {
            case playerBehavior.SLIDE:
                playerSlide.Deinit();
                break;
            case playerBehavior.DASH:
				PlayerEvent.Invoke_EndDash();
                break;
        }

        // Next, starts the motion and any coroutine for the new behavior, while CurrentBehviorType
        // still holds the old one.
        switch (newmode) {
            case playerBehavior.DEATH:
                m_playerMotionCntr.SetMotion(playerMotion.HALT, 0);
                break;
            case playerBehavior.START:
                m_playerMotionCntr.SetMotion(playerMotion.START, 0);
                SetPlayerStartPosition();
                break;
			case playerBehavior.WEAKEN:
				m_playerMotionCntr.SetMotion(
					playerMotion.WEAKEN,G.V.PlayerCmn.m_motionData.crossfade_time_default);
				break;
			case playerBehavior.RUN:
				m_playerMotionCntr.SetMotion(
					playerMotion.RUN,G.V.PlayerCmn.m_motionData.crossfade_time_default);
				break;
			case playerBehavior.DASH:
				PlayerEvent.Invoke_StartDash();
				m_playerMotionCntr.SetMotion(
					playerMotion.DASH,G.V.PlayerCmn.m_motionData.crossfade_time_default);
				break;
			case playerBehavior.JUMP:
				m_jump_past_mode = G.V.CurrentBehviorType;
				m_playerMotionCntr.SetMotion(
					playerMotion.JUMP,G.V.PlayerCmn.m_behaviorData.jump.crossfade_time);
				break;
            case playerBehavior.HITSTH:
                // The behavior being left is passed along, and the coroutine goes on to WEAKEN
                // when the bump ends.
                StartCoroutine(Coroutine_Hit_something(G.V.PlayerCmn.m_behaviorData.hitNpc.hd, G.V.CurrentBehviorType));
                m_playerMotionCntr.SetMotion(playerMotion.BUMP, G.V.PlayerCmn.m_motionData.crossfade_time_default);
                break;
			case playerBehavior.HITTRASHCANWEAKEN:
				StartCoroutine(Coroutine_Hit_something(G.V.PlayerCmn.m_behaviorData.hitTrshcanWeaken.hd, G.V.CurrentBehviorType));
				m_playerMotionCntr.SetMotion(playerMotion.BUMP, G.V.PlayerCmn.m_motionData.crossfade_time_default);
				break;
            case playerBehavior.SLIDE:
                // Passes the behavior being left and the current speed, so the slide can return to
                // that behavior and keep that speed.
                playerSlide.Init(G.V.CurrentBehviorType, G.V.PlayerCmn.m_behaviorData.slide.minimum_time, G.V.PlayerCmn.m_behaviorData.slide.maxmum_time, m_speed);
                m_playerMotionCntr.SetMotion(playerMotion.SLIDE, G.V.PlayerCmn.m_motionData.crossfade_time_default);
                break;
            case playerBehavior.GOAL:
                m_playerMotionCntr.SetMotion(playerMotion.IDLE, G.V.PlayerCmn.m_motionData.crossfade_time_default);
                break;
			case playerBehavior.CONTINUE:
				StartCoroutine(Coroutine_Continue(G.V.PlayerCmn.m_behaviorData.cont));
				break;
            // A mode without a case, IDLE included, logs an error but is still stored below.
            default:
                Debug.LogError("The requesting mode is not valid at RequestBehavior");
                break;
        }



        // Stored last, so both switches above still see the behavior being left.
        G.V.CurrentBehviorType = newmode;
    }

    /// <summary>
    /// Knockback: e.g. bump_time 0.5 and invincible_time 1 give 1.5 s of invincibility at the
    /// start. When the bump ends, it is set back to 1 so it counts from that point, and the
    /// behavior becomes WEAKEN.
    /// </summary>
    private IEnumerator Coroutine_Hit_something(PlayerCmn.hitData hd, playerBehavior type) {
        m_invincibleTime = hd.bump_time + hd.invincible_time;
        m_banFromRequest = true;
        G.V.PlayerCollider.enabled = false;

        m_hit_speed = 0;

        float time = 0;
        while (time < hd.bump_time) {
            if (time < hd.force_time) {
                // force_vector is applied once per frame, not scaled by deltaTime, for as long as
                // force_time lasts.
                G.V.ExitManCharCntr.Move(hd.force_vector);
            }
            yield return new WaitForEndOfFrame();
            time += Time.deltaTime;
        }

        G.V.PlayerCollider.enabled = true;
        m_banFromRequest = false;

        m_invincibleTime = hd.invincible_time;
        RequestMode_internal(playerBehavior.WEAKEN);
    }

	private IEnumerator Coroutine_Continue(PlayerCmn.continueDataClass cont) {
        // Waits one frame, then grants invincibility and starts running again.
        yield return 0;

        m_invincibleTime = cont.invincible_time;

		RequestMode_internal (playerBehavior.RUN);
	}

    /// <summary>
    /// Each hit that is not absorbed by invincibility counts as a death, and CheckDeath then picks
    /// knockback or death.
    /// </summary>
    public void RequestBehavior_Death() {
        if (m_invincibleTime > 0) {
            return;
        }

        G.V.DeathCount++;
        S.Log("G.V.DeathCount = "+G.V.DeathCount);

        S.Log("RequestBehavior_Death : " + G.V.DeathCount);

        CheckDeath(delegate {
            RequestBehavior(playerBehavior.HITSTH);
        }, delegate {
            RequestBehavior(playerBehavior.DEATH);
        });
    }

    /// <summary>
    /// With m_undeadTime 2, death counts 1 and 2 run weak_action and count 3 runs death_action;
    /// with 0 the first hit kills.
    /// </summary>
    public void CheckDeath(System.Action weak_action, System.Action death_action) {
        if (G.V.DeathCount <= G.V.PlayerCmn.m_cheatDefines.m_undeadTime) {
			weak_action();
        } else if (G.V.DeathCount > G.V.PlayerCmn.m_cheatDefines.m_undeadTime) {
			death_action();
        }
    }


    public playerBehavior GetPastBehaviorAtJump() {
        return m_jump_past_mode;
    }

    public void NortifyGameStarted() {
        RequestBehavior(playerBehavior.RUN);
    }
    public void NortifyGameEnded() {
        // A knockback still running ends with the game, so it cannot later turn the dead player
        // back to WEAKEN, and a continue's request is not refused.
        EndKnockback();
        RequestMode_internal(playerBehavior.DEATH);
    }

    /// <summary>
    /// Stops a running knockback and lifts its ban on requests and its disabled collider.
    /// </summary>
    private void EndKnockback() {
        StopAllCoroutines();
        m_banFromRequest = false;
        G.V.PlayerCollider.enabled = true;
    }

    /// <summary>
    /// The start position depends on whether the game is in 3D or 2D mode.
    /// </summary>
    private void SetPlayerStartPosition() {
        if (G.V.Is3D) {
            G.V.ExitMan.transform.position = G.V.PlayerCmn.m_3D_playerPosition;
        } else {
            G.V.ExitMan.transform.position = G.V.PlayerCmn.m_2D_playerPosition;
        }
    }

    /// <summary>
    /// The first Reset snapshots four PlayerCmn tuning values; any later Reset writes that snapshot
    /// back, undoing changes made to them in between.
    /// </summary>
    private SaveForCheat m_saveForCheat = new SaveForCheat();
    class SaveForCheat {
		private bool isDone;
		private bool PlayerCmn_m_behaviorData_jump_enableTurn;
		private bool PlayerCmn_m_behaviorData_slide_enableTurn;
		private float PlayerCmn_m_motionData_ad_DASH_speed;
		private int PlayerCmn_m_cheatDefines_m_undeadTime;

		public void Reset() {
			if (isDone) {
				Restore ();
				return;
			}
			isDone = true;

			PlayerCmn_m_behaviorData_jump_enableTurn = G.V.PlayerCmn.m_behaviorData.jump.enableTurn;
			PlayerCmn_m_behaviorData_slide_enableTurn = G.V.PlayerCmn.m_behaviorData.slide.enableTurn;
			PlayerCmn_m_motionData_ad_DASH_speed = G.V.PlayerCmn.m_motionData.ad [(int)playerMotion.DASH].speed;
			PlayerCmn_m_cheatDefines_m_undeadTime = G.V.PlayerCmn.m_cheatDefines.m_undeadTime;
		}

		void Restore() {
			G.V.PlayerCmn.m_behaviorData.jump.enableTurn = PlayerCmn_m_behaviorData_jump_enableTurn;
			G.V.PlayerCmn.m_behaviorData.slide.enableTurn = PlayerCmn_m_behaviorData_slide_enableTurn;
			G.V.PlayerCmn.m_motionData.ad [(int)playerMotion.DASH].speed = PlayerCmn_m_motionData_ad_DASH_speed;
			G.V.PlayerCmn.m_cheatDefines.m_undeadTime = PlayerCmn_m_cheatDefines_m_undeadTime;
		}
	}


    /// <summary>
    /// Can also be run from the component's context menu in the editor.
    /// </summary>
    [ContextMenu("Reset Start")]
    public void Restart() {
        // A knockback cut short by the restart, or by deactivating this object before it, leaves
        // no ban on requests, disabled collider or invincibility for the next run.
        EndKnockback();
        m_invincibleTime = -1;

        // IDLE is set directly rather than requested, because RequestMode_internal has no IDLE
        // case and would log an error.
        m_playerMotionCntr.SetMotion(playerMotion.IDLE, G.V.PlayerCmn.m_motionData.crossfade_time_default);
        G.V.CurrentBehviorType = playerBehavior.IDLE;
        SetPlayerStartPosition();


        Halt(true);
    }
}
