/*
 * A button that passes touches, delivered by AdTouchControl's Touched message, to the
 * GameOverAdvertisement found under the same parent, and hides itself while that advertisement
 * reports m_isWorking.
 */
using System;
using UnityEngine;

public class AdChange : MonoBehaviour
{
    GameOverAdvertisement m_goad;

    private void Awake()
    {
        // Destroys the whole game object this button sits on as soon as the component wakes.
        UnityEngine.Object.Destroy(this.gameObject);
    }

    private void Start()
    {
        m_goad = this.transform.parent.GetComponentInChildren<GameOverAdvertisement>();
    }

    private void Touched()
    {
        m_goad.ChangeAdvertisement();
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
