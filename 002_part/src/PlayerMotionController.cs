/*
 * Plays the player's animation clips and shrinks the collider while sliding. SetMotion sets the
 * speed of the clip for a motion type, cross-fades to it, records G.V.CurrentMotionType and resets
 * PlayerCmn.s_elapsedTimeForCMT. Update adds frame time to that timer, so it measures seconds
 * since the last motion change; PlayerManager reads it to time jumps and dashes.
 * characterControlerModify watches the current motion type each frame, halves the
 * CharacterController's height and center when SLIDE begins, and restores them when SLIDE ends.
 */
using UnityEngine;


public class PlayerMotionController : MonoBehaviour {
	private characterControlerModify m_ccm;

	public void SetMotion(playerMotion type,float fade) {
		// A negative fade is treated as an instant switch.
		if (fade < 0.0f) {
			fade = 0;
		}
		switch (type) {
		    case playerMotion.DEATH:
			    G.V.ExitMan.animation[G.V.PlayerCmn.m_motionData.ad[(int)playerMotion.DEATH].clip.name].speed = G.V.PlayerCmn.m_motionData.ad[(int)playerMotion.DEATH].motionSpeed;
			    G.V.ExitMan.animation.CrossFade(G.V.PlayerCmn.m_motionData.ad[(int)playerMotion.DEATH].clip.name, fade);
			    break;
		    case playerMotion.START:
			    G.V.ExitMan.animation[G.V.PlayerCmn.m_motionData.ad[(int)playerMotion.START].clip.name].speed = G.V.PlayerCmn.m_motionData.ad[(int)playerMotion.START].motionSpeed;
			    G.V.ExitMan.animation.CrossFade(G.V.PlayerCmn.m_motionData.ad[(int)playerMotion.START].clip.name, fade);
			    break;
		    case playerMotion.IDLE:
			    G.V.ExitMan.animation[G.V.PlayerCmn.m_motionData.ad[(int)playerMotion.IDLE].clip.name].speed = G.V.PlayerCmn.m_motionData.ad[(int)playerMotion.IDLE].motionSpeed;
			    G.V.ExitMan.animation.CrossFade(G.V.PlayerCmn.m_motionData.ad[(int)playerMotion.IDLE].clip.name, fade);
			    break;
		    case playerMotion.WEAKEN:
			    G.V.ExitMan.animation[G.V.PlayerCmn.m_motionData.ad[(int)playerMotion.WEAKEN].clip.name].speed = G.V.PlayerCmn.m_motionData.ad[(int)playerMotion.WEAKEN].motionSpeed;
			    G.V.ExitMan.animation.CrossFade(G.V.PlayerCmn.m_motionData.ad[(int)playerMotion.WEAKEN].clip.name, fade);
			    break;
		    case playerMotion.RUN:
			    G.V.ExitMan.animation[G.V.PlayerCmn.m_motionData.ad[(int)playerMotion.RUN].clip.name].speed = G.V.PlayerCmn.m_motionData.ad[(int)playerMotion.RUN].motionSpeed;
			    G.V.ExitMan.animation.CrossFade(G.V.PlayerCmn.m_motionData.ad[(int)playerMotion.RUN].clip.name, fade);
			    break;
		    case playerMotion.DASH:
			    G.V.ExitMan.animation[G.V.PlayerCmn.m_motionData.ad[(int)playerMotion.DASH].clip.name].speed = G.V.PlayerCmn.m_motionData.ad[(int)playerMotion.DASH].motionSpeed;
			    G.V.ExitMan.animation.CrossFade(G.V.PlayerCmn.m_motionData.ad[(int)playerMotion.DASH].clip.name, fade);
			    break;
		    case playerMotion.JUMP:
			    G.V.ExitMan.animation[G.V.PlayerCmn.m_motionData.ad[(int)playerMotion.JUMP].clip.name].speed = G.V.PlayerCmn.m_motionData.ad[(int)playerMotion.JUMP].motionSpeed;
			    G.V.ExitMan.animation.CrossFade(G.V.PlayerCmn.m_motionData.ad[(int)playerMotion.JUMP].clip.name, fade);
			    break;
            case playerMotion.BUMP:
		            G.V.ExitMan.animation[G.V.PlayerCmn.m_motionData.ad[(int)playerMotion.BUMP].clip.name].speed = G.V.PlayerCmn.m_motionData.ad[(int)playerMotion.BUMP].motionSpeed;
		            G.V.ExitMan.animation.CrossFade(G.V.PlayerCmn.m_motionData.ad[(int)playerMotion.BUMP].clip.name, fade);
                break;
            case playerMotion.SLIDE:
                G.V.ExitMan.animation[G.V.PlayerCmn.m_motionData.ad[(int)playerMotion.SLIDE].clip.name].speed = G.V.PlayerCmn.m_motionData.ad[(int)playerMotion.SLIDE].motionSpeed;
                G.V.ExitMan.animation.CrossFade(G.V.PlayerCmn.m_motionData.ad[(int)playerMotion.SLIDE].clip.name, fade);
                break;
			// HALT stops all animation on the character instead of fading to a clip; PlayerManager
			// uses it for DEATH.
			case playerMotion.HALT:
				G.V.ExitMan.animation.Stop();
				break;
            default:
                Debug.LogError("SetMotion");
                break;
        }

        G.V.CurrentMotionType = type;

        // Every motion change restarts the shared timer, even when the new motion is the same as
        // the old one.
        PlayerCmn.s_elapsedTimeForCMT = 0;
    }
    void Update() {
        PlayerCmn.s_elapsedTimeForCMT += Time.deltaTime;

        m_ccm.Update();
    }

	void Start(){
		// Built in Start so it captures the controller's size before any slide has changed it.
		m_ccm = new characterControlerModify(G.V.ExitManCharCntr);
	}

}

/// <summary>
/// Keeps the controller's original size and the half-size used while sliding: height 2 with center
/// y 1 becomes height 1 with center y 0.5.
/// </summary>
class characterControlerModify {
    public CharacterController m_cc;
	public float m_saveHight;
	public float m_saveRadius;
	public Vector3 m_saveCenter;

	public Vector3  m_modifiedCenter;
	public float m_modifiedHight;

	public bool m_isModified;

	private playerMotion m_savePlayerMotionType=playerMotion.IDLE;

	public characterControlerModify(CharacterController cc) {
		m_cc = cc;
		m_saveHight = cc.height;
		m_saveRadius = cc.radius;
		m_saveCenter = cc.center;

		m_modifiedCenter = new Vector3(cc.center.x,cc.center.y/2,cc.center.z);
		m_modifiedHight = cc.height/2;

		m_isModified = false;
	}

	public void Modify() {
		// The flag makes repeated calls harmless and keeps the saved original from being lost.
		if (m_isModified) {
			return;
		}
		m_cc.center = m_modifiedCenter;
		m_cc.height = m_modifiedHight;

		m_isModified = true;
	}

	public void Retrieve() {
		if (!m_isModified) {
			return;
		}
		m_cc.center = m_saveCenter;
		m_cc.height = m_saveHight;

		m_isModified = false;
	}

	/// <summary>
	/// Acts only when the motion type has changed since its last call, first undoing a slide's
	/// shrink and then applying it if the new motion is SLIDE.
	/// </summary>
	public void Update() {
		if (m_savePlayerMotionType == G.V.CurrentMotionType) {
			return;
		}
		if (m_savePlayerMotionType == playerMotion.SLIDE) {
			Retrieve();
		}
		if (G.V.CurrentMotionType == playerMotion.SLIDE) {
			Modify();
		}

		m_savePlayerMotionType = G.V.CurrentMotionType;
	}
}
