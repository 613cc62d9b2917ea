/*
 * Covers an orthographic camera's view with a black quad whose opacity changes by swapping among
 * 256 prebuilt 1x1 textures, where index i has alpha i/255. Work sizes and places the quad, then
 * acts on m_fadeType: it shows the quad opaque, hides it, or starts a coroutine. That coroutine
 * steps the index up for FADE_IN (transparent to black) or down for FADE_OUT (black to
 * transparent, then the renderer is hidden). Awake runs Work once when m_autoStart is set.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(MeshRectangle))]
public class FadeInOut : MonoBehaviour
{
    public FADETYPE m_fadeType = FADETYPE.BLACK_OFF;      //フェードの初期設定
    public float m_time = 1.0f;     //フェードの時間

    private Texture2D[] m_textures;
    private MeshFilter m_mf;
    [System.NonSerialized]
    public float m_screenWidth;
    [System.NonSerialized]
    public float m_screenHight;

    public Camera m_camera;
    public bool m_autoStart;

    void Awake()
    {
        // Read once here; Work takes its aspect ratio from these values.
        m_screenHight = Screen.height;
        m_screenWidth = Screen.width;

        //１つ１つの不透明度分のテクスチャを作る。
        //方法:1x1のテクスチャに対して、色と不透明度を決めて、Apply
        m_textures = new Texture2D[256];
        for (int i = 0; i < 256; i++)
        {
            m_textures[i] = new Texture2D(1, 1, TextureFormat.ARGB32, false);
            //最初に黒にしておく
            m_textures[i].SetPixel(0, 0, new Color(0, 0, 0, i / 255f));
            m_textures[i].Apply();
        }
        Material material = new Material(Shader.Find("ex2D/Alpha Blended"));
        renderer.material = material;
        if (m_autoStart)
        {
            Work();
        }
        else
        {
            renderer.enabled = false;
        }
    }
    private void Work() {
        // A fade still running would keep swapping textures over the new one.
        StopAllCoroutines();
        renderer.enabled = true;
        // Offset from the camera along world z by the near clip distance plus 0.1.
        transform.position = m_camera.transform.position + new Vector3(0, 0, m_camera.nearClipPlane + 0.1f);
        // Height of the orthographic view, with the width following the screen aspect;
        // orthographicSize 5 at 800x480 gives 10 by 16.67.
        float tmpH = m_camera.orthographicSize * 2;
        float tmpW = tmpH * m_screenWidth / m_screenHight;
        transform.localScale = new Vector3(tmpW, tmpH, 1);                          //座標とカメラのサイズを調整

        switch (m_fadeType)
        {
            case FADETYPE.BLACK_ON:
                renderer.material.mainTexture = m_textures[255];
                break;
            case FADETYPE.BLACK_OFF:
                renderer.enabled = false;
                break;
            case FADETYPE.FADE_IN:
                renderer.material.mainTexture = m_textures[0];              //フェードイン時は透明にしておく
                StartCoroutine(StartFadeIn_sub());
                break;
            case FADETYPE.FADE_OUT:
                renderer.material.mainTexture = m_textures[255];            //フェードアウト時は黒にしておく
                StartCoroutine(StartFadeOut_sub());
                break;
        }
    }

    public void FadeIn() {
        m_fadeType = FADETYPE.FADE_IN;
        Work();
    }
    public void FadeOut() {
        m_fadeType = FADETYPE.FADE_OUT;
        Work();
    }
    /// <summary>
    /// フェードイン関数
    /// コルーチンで実行したので注意 30fpsでも対応できるように処理した
    /// </summary>
    IEnumerator StartFadeIn_sub()
    {
        float i;
        // Each level lasts m_time / 256 seconds, and i advances by the frame time over that. With
        // m_time = 1 at 60 fps this is about 4.3 levels per frame, roughly 60 frames in all.
        float step_time = m_time / 256;       //不透明度:0～255の256段階なので

        S.Log("StartFadeIn_sub");
        yield return new WaitForEndOfFrame();

        //不透明度0から順に大きくしていく
        for (i = 0; i < 256;)
        {
            yield return new WaitForEndOfFrame();
            // i was checked against 256 before the yield and does not change until after this
            // read, so the index stays within 0-255.
            renderer.material.mainTexture = m_textures[(int)i];
            i += Time.deltaTime / step_time;
        }
        // Ends opaque, whichever level the last step reached.
        renderer.material.mainTexture = m_textures[255];
    }

    /// <summary>
    /// フェードアウト関数
    /// </summary>
    IEnumerator StartFadeOut_sub()
    {
        float i;
        float step_time = m_time / 256;       //不透明度:0～255の256段階なので

        S.Log("StartFadeOut_sub");
        yield return new WaitForEndOfFrame();

        //不透明度255から順に小さくしていく
        for (i = 255; i >= 0; )
        {
            yield return new WaitForEndOfFrame();
            renderer.material.mainTexture = m_textures[(int)i];
            i -= Time.deltaTime / step_time;
        }
        renderer.material.mainTexture = m_textures[0];
        // Only the fade-out disables the renderer; a finished fade-in leaves the quad showing
        // black.
        renderer.enabled = false;
    }

}
