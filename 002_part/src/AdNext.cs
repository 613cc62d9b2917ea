/*
 * A button that asks the GameOverAdvertisement under the same parent to hand control back to its
 * callback object when touched, and hides itself while that advertisement is working.
 */
using UnityEngine;

/// <summary>
/// Next draw
/// </summary>
public class AdNext : MonoBehaviour
{
    GameOverAdvertisement m_goad;

    private void Start()
    {
        // Searches the parent's whole hierarchy. If nothing is found, m_goad stays null and Update
        // would throw.
        m_goad = this.transform.parent.GetComponentInChildren<GameOverAdvertisement>();
    }

    private void Touched()
    {
        m_goad.Next();
    }

    private void Update()
    {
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
