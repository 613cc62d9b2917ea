/*
 * A button on the same object as GameOverAdvertisement that opens the current advertisement's link
 * when touched, and hides its renderer and collider while m_isWorking is set.
 */
using UnityEngine;

public class AdJump : MonoBehaviour
{
    GameOverAdvertisement m_goad;

    private void Start()
    {
        m_goad = this.GetComponent<GameOverAdvertisement>();
    }

    private void Touched()
    {
        m_goad.Jump();
    }

    private void Update()
    {
        // Writes only when the state changes, not every frame.
        if (m_goad.m_isWorking)
        {
            if (this.renderer.enabled)
            {
                this.renderer.enabled = false;
                this.collider.enabled = false;
            }
        }
        else
        {
            if (!this.renderer.enabled)
            {
                this.renderer.enabled = true;
                this.collider.enabled = true;
            }
        }
    }
}
