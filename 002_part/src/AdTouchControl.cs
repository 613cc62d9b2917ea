/*
 * Turns the end of the first touch into a raycast from m_camera and sends Touched to whatever
 * collider it hits, which is how the advertisement buttons receive taps.
 */
using UnityEngine;

public class AdTouchControl : MonoBehaviour
{
    public Camera m_camera;

    public bool m_sendTouchedMessage = true;

    Vector2 m_pos;
    Vector2 m_vpos;
    public string m_hitname;

	// Use this for initialization
	void Start ()
    {
        m_hitname = string.Empty;
	}

	// Update is called once per frame
	void Update ()
    {
        // NaN marks that no first touch ended this frame, and the next check stops the update
        // there.
        m_pos = (Input.touchCount != 0 && Input.GetTouch(0).phase == TouchPhase.Ended) ? Input.touches[0].position : new Vector2(float.NaN, float.NaN);
        if (float.IsNaN(m_pos.x)) return;
        // Dividing the pixel position by the screen size gives viewport coordinates in 0..1; for
        // example, (480, 320) on a 960x640 screen becomes (0.5, 0.5).
        m_vpos = new Vector2(m_pos.x / Screen.width, m_pos.y / Screen.height);
        Ray ray = m_camera.ViewportPointToRay(new Vector3(m_vpos.x, m_vpos.y, 0.0f));
        RaycastHit hit;

        if (Physics.Raycast(ray, out hit))
        {
            // DontRequireReceiver skips hit objects that have no Touched method without an error.
            // m_hitname records the hit even when messages are off.
            if (m_sendTouchedMessage) hit.collider.gameObject.SendMessage("Touched", SendMessageOptions.DontRequireReceiver);

            m_hitname = hit.collider.name;
        }
    }
}
