using UnityEngine;

/// <summary>
/// Jump button; its rect comes from the renderer's bounds, offset by half the screen, on the first
/// frame it is zero width.
/// </summary>
public class InputDigitalJump : MonoBehaviour {
    public Rect rect;
    private Renderer rendr;

    void Start() {
        rendr = GetComponentInChildren<Renderer>();
    }

    void Update() {
        if (rect.width == 0.0f) {
            Bounds b4v = rendr.bounds;

            Rect v1 = new Rect(b4v.center.x - b4v.extents.x, b4v.center.y - b4v.extents.y, b4v.size.x, b4v.size.y);
            rect = new Rect(v1.x + Screen.width / 2, v1.y + Screen.height / 2, v1.width, v1.height);
        }

        // Only a Began touch counts, and no check runs while an earlier jump is not yet consumed.
        if (G.V.InputGame && G.V.InputGame.m_jumped == false) {
            foreach (Touch tch in Input.touches) {
                if (tch.phase == TouchPhase.Began && rect.Contains(tch.position)) {
                    G.V.InputGame.m_jumped = true;
                }
            }
        }
    }
}
