/*
 * A next button that forwards touches to GameOverAdvertisement.Next and turns off its renderer and
 * collider whenever the component is disabled; nothing in this class turns them back on.
 */
using UnityEngine;

/// <summary>
/// Next draw
/// </summary>
public class AdNext2 : MonoBehaviour
{

    GameOverAdvertisement m_goad;

	// Use this for initialization
	void Start ()
    {
        m_goad = this.transform.parent.GetComponentInChildren<GameOverAdvertisement>();
	}

    void OnDisable()
    {
        this.renderer.enabled = false;
        this.collider.enabled = false;
    }

    private void Touched()
    {
        m_goad.Next();
    }
}
