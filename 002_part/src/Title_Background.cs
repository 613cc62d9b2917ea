/*
 * Waits a frame at a time until another script puts a texture in the static s_background_texture,
 * then applies it to this renderer. It then clears the static so the next texture is awaited
 * afresh. Awake clears it too, so a texture set before Awake is dropped.
 */
using System.Collections;
using UnityEngine;

public class Title_Background : MonoBehaviour
{
    public static Texture s_background_texture;
    private Texture dbg_background_texture;

    private void Awake()
    {
        s_background_texture = null;
    }

    private IEnumerator Flow()
    {
        while (s_background_texture == null)
        {
            yield return new WaitForEndOfFrame();
        }
        this.GetComponent<Renderer>().material.SetTexture("_MainTex", s_background_texture);
        this.dbg_background_texture = s_background_texture;
        s_background_texture = null;
    }

    private void OnEnable()
    {
        base.StartCoroutine(this.Flow());
    }
}
