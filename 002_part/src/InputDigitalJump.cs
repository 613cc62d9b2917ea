/*
 * Sets InputGame's jump flag when a touch begins inside the on-screen jump button, whose touch
 * rect comes from its renderer bounds.
 */
using UnityEngine;

public class InputDigitalJump : MonoBehaviour {
    public Rect rect;
    private Renderer rendr;

    void Start() {
        rendr = GetComponentInChildren<Renderer>();
    }

    void Update() {
        if (rect.width == 0.0f) {
            Bounds bounds = rendr.bounds;

            Rect boundsRect = new Rect(bounds.center.x - bounds.extents.x, bounds.center.y - bounds.extents.y, bounds.size.x, bounds.size.y);
            // Shifts the rect by half the screen so bounds centred at the origin land mid-screen:
            // bounds x -50..50 on a 960-wide screen give rect x 430..530.
            rect = new Rect(boundsRect.x + Screen.width / 2, boundsRect.y + Screen.height / 2, boundsRect.width, boundsRect.height);
        }

        if (G.V.InputGame && G.V.InputGame.m_jumped == false) {
            foreach (Touch tch in Input.touches) {
                if (tch.phase == TouchPhase.Began && rect.Contains(tch.position)) {
                    G.V.InputGame.m_jumped = true;
                }
            }
        }
    }
}
