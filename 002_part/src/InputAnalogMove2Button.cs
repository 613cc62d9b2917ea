/*
 * Compares the grid-snapped analog target from InputAnalogMove with the player's position. It sets
 * a left or right step flag when the gap exceeds the nth dead band, and it also stores the real
 * target x.
 */
using UnityEngine;

public class InputAnalogMove2Button : MonoBehaviour {
    private InputAnalogMove iam;

    private Transform playerTransform;

    private InputTrackInfo info;
	
    private ConvertRealAnalog cv;
	

    void Start() {
        iam = GetComponent<InputAnalogMove>();

        playerTransform = G.V.ExitMan.transform;
        info = G.V.PlayerCmn.m_inputDefines.m_trackInfo;
		
        cv = new ConvertRealAnalog( info );
    }
	
    void Update() {
        // pl.position.x as analog
        // analogval as tgt analog
        float tgtAna = cv.getRoundAnalog(iam.analogval); 
        float plAna = playerTransform.position.x / cv.hlen;

        // With defaults, analogval 0.3 snaps to real 2.5, which is analog 0.3125; player x 1.0 is
        // 0.125, so m_right is set.
        if (tgtAna > plAna + cv.nth) {
            G.V.InputGame.m_right = true;
        } else if (tgtAna < plAna - cv.nth) {
            G.V.InputGame.m_left = true;
        }
        G.V.InputGame.m_analogTargetX = tgtAna * cv.hlen;
    }
}
