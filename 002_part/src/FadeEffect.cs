/*
 * Draws a screen-sized curtain: a plane mesh scaled over the screen, textured with a 256x1 strip
 * running from transparent through a ramp to opaque black. A fade moves a horizontal UV window
 * across that strip through s_tilePlane.UpdateIdentical, one step per FixedUpdate. The curtain is
 * shown or hidden by moving it between s_show_z and a depth beyond the GUI camera's far plane.
 * FadeinClass runs from the transparent end to the opaque end, and FadeoutClass runs back and then
 * hides. Both classes use static fields set in Start, so Start must run first.
 */
using UnityEngine;
using DatabaseNS;
using ParameterJsonNS;

[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
public class FadeEffect : MonoBehaviour {

    private enum statusFEEnum {
        BEFORE_FADE,
        FADING,
        FADING_1,
        FADING_2,
        AFTER_FADE
    };

    private Camera m_GUI_CAMERA;
    
    private int m_numX = 15;
    private int m_numY = 10;

    /// <summary>
    /// Window values are in 512ths of the texture width, so one unit is half a texel: roughly 0 to
    /// 63/512 is transparent, 63/512 to 447/512 is the ramp, and 447/512 upward is opaque.
    /// </summary>
    class FadeinClass  {
        private statusFEEnum    m_status ;
        private float           m_time_countdown ;
        private float m_v,m_d,m_w;
        private bool m_completion;
        /// <summary>
        /// Counted down in FixedUpdate, where Time.deltaTime is the fixed step; at Unity's default
        /// 0.02 s, 1.0 lasts 50 steps.
        /// </summary>
        private float m_wait_before = 1.0f;
        /// <summary>
        /// Left at 0, so AFTER_FADE ends on its first step.
        /// </summary>
        private float m_wait_after;
        private int m_step1 = 30;
        private int m_step2 = 30;
        /// <summary>
        /// Starts complete, so IsWorking is false and Update does nothing until Init.
        /// </summary>
        public FadeinClass() {
            m_completion = true;
        }
        public void Init() {
            m_time_countdown = m_wait_before;
            m_status = statusFEEnum.BEFORE_FADE;
            m_completion = false;
            // While waiting, shows a window inside the transparent part and moves the curtain to
            // the visible depth.
            s_tilePlane.UpdateIdentical(new Rect(1f / 512f, 0f, 62f / 512, 1f));
            s_ThisTransform.position = new Vector3(s_ThisTransform.position.x, s_ThisTransform.position.y, s_show_z);
            s_thisMeshFilter.mesh.RecalculateBounds();
        }
        public bool Update() {
            if (m_completion)
            {
                return m_completion;
            }
            switch (m_status)
            {
                case statusFEEnum.BEFORE_FADE:
                    {
                        m_time_countdown -= Time.deltaTime;
                        if (m_time_countdown < 0)
                        {
                            m_status = statusFEEnum.FADING_1;
                            // With m_step1 = 30, m_d = 446/512/30, about 14.9/512, so the width
                            // grows from 2/512 to 448/512 and passes 446/512 on step 30, which is
                            // 0.6 s at the default fixed step.
                            m_v = 63f / 512f;
                            m_d = 446f / 512f / m_step1;
                            m_w = 2f / 512f;
                        }
                    }
                    break;
                case statusFEEnum.FADING_1:
                    {
                        // The rect is drawn before it is changed, so each step shows the width
                        // from the step before.
                        s_tilePlane.UpdateIdentical(new Rect(m_v, 0f, m_w, 1f));
                        m_w += m_d;
                        if (m_w > 446 / 512f)
                        {
                            m_status = statusFEEnum.FADING_2;
                            // FADING_2 shrinks the width and moves the left edge right by the same
                            // amount, so the right edge stays near 511/512 in the opaque part
                            // until the window is under 2/512 wide.
                            m_d = 446f / 512f / m_step2;
                        }
                    }
                    break;
                case statusFEEnum.FADING_2:
                    {
                        s_tilePlane.UpdateIdentical(new Rect(m_v, 0f, m_w, 1f));
                        m_w -= m_d;
                        m_v += m_d;
                        if (m_w < 2f / 512f)
                        {
                            m_status = statusFEEnum.AFTER_FADE;
                            m_time_countdown = m_wait_after;
                        }
                    }
                    break;
                case statusFEEnum.AFTER_FADE:
                    {
                        m_time_countdown -= Time.deltaTime;
                        if (m_time_countdown < 0)
                        {
                            // The curtain stays at the visible depth after a fade in; FadeoutClass
                            // or FadeOutImmediately moves it away.
                            m_completion = true;
                        }
                    }
                    break;
                default:
                    break;
            }
            return m_completion;
        }
        public bool IsWorking() {
            return !m_completion;
        }
    };

    class FadeoutClass {
        private statusFEEnum m_status;
        private float m_time_countdown;
        private float m_v, m_d, m_w;
        private bool m_completion;
        private float m_wait_before = 1.0f;
        private float m_wait_after;
        private int m_step1 = 30;
        private int m_step2 = 30;
        public FadeoutClass() {
            m_completion = true;
        }
        public void Init() {
            m_time_countdown = m_wait_before;
            m_status = statusFEEnum.BEFORE_FADE;
            m_completion = false;
            // Starts with a window in the opaque part, so the curtain is black while waiting.
            s_tilePlane.UpdateIdentical(new Rect(447f / 512f, 0f, 62f / 512, 1f));
            s_ThisTransform.position = new Vector3(s_ThisTransform.position.x, s_ThisTransform.position.y, s_show_z);
            s_thisMeshFilter.mesh.RecalculateBounds();
        }
        public bool Update()
        {
            if (m_completion) {
                return m_completion;
            }
            switch (m_status) {
                case statusFEEnum.BEFORE_FADE:
                    {
                        m_time_countdown -= Time.deltaTime;
                        if (m_time_countdown < 0) {
                            m_status = statusFEEnum.FADING_1;
                            // FADING_1 moves the left edge left and widens the window by the same
                            // amount, holding the right edge at 449/512 while the left edge
                            // crosses the ramp toward 3/512.
                            m_v = 447f / 512f;
                            m_d = 447f / 512f / m_step1;
                            m_w = 2f / 512f;
                        }
                    }
                    break;
                case statusFEEnum.FADING_1:
                    {
                        s_tilePlane.UpdateIdentical(new Rect(m_v, 0f, m_w, 1f));
                        m_v -= m_d;
                        m_w += m_d;
                        if (m_v < 3f/512)
                        {
                            m_status = statusFEEnum.FADING_2;
                            m_d = 447f / 512f / m_step2;
                            // Pins the left edge at 1/512; FADING_2 then narrows the window from
                            // the right, so it ends inside the transparent part.
                            m_v = 1f / 512f;
                        }
                    }
                    break;
                case statusFEEnum.FADING_2:
                    {
                        s_tilePlane.UpdateIdentical(new Rect(m_v, 0f, m_w, 1f));
                        m_w -= m_d;
                        if (m_w < 2f / 512f) {
                            m_status = statusFEEnum.AFTER_FADE;
                            m_time_countdown = m_wait_after;
                        }
                    }
                    break;
                case statusFEEnum.AFTER_FADE:
                    {
                        m_time_countdown -= Time.deltaTime;
                        if (m_time_countdown < 0)
                        {
                            // Only the fade-out moves the curtain to the hidden depth when it
                            // finishes.
                            s_ThisTransform.position = new Vector3(s_ThisTransform.position.x, s_ThisTransform.position.y, s_hide_z);
                            s_thisMeshFilter.mesh.RecalculateBounds();
                            m_completion = true;
                        }
                    }
                    break;
                default:
                    break;
            }
            return m_completion;
        }
        public bool IsWorking() {
            return !m_completion;
        }

    };
    /// <summary>
    /// Both are stepped every FixedUpdate; if both run at once, the fade-out's window is written
    /// last in each step.
    /// </summary>
    private FadeinClass m_fadein  = new FadeinClass();
    private FadeoutClass m_fadeout = new FadeoutClass();
    /// <summary>
    /// Static, so every FadeEffect instance shares one curtain, owned by whichever instance ran
    /// Start last.
    /// </summary>
    private static float s_hide_z;
    private static float s_show_z;
    private static UnityEngine.Transform    s_ThisTransform;
    private static MeshFilter               s_thisMeshFilter;

    private static UserMesh.plane_MxN_UV s_tilePlane = null;

    // Use this for initialization
    void Start () {
        m_GUI_CAMERA = G.V.GUI_CAMERA;
        var mf = GetComponent<MeshFilter>();

        // Create gets 15x10 tiles, a 1x1 size, origin 0,0 and the full UV rect.
        s_tilePlane = new UserMesh.plane_MxN_UV(mf);
        s_tilePlane.Create(
            m_numX, m_numY,  // MxN plane
            1.0f, 1.0f, // width, height
            0f, 0f, // position
            new Rect(0, 0, 1, 1));

        mf.mesh.RecalculateBounds();  // Very important!

        // The scale divides by renderer.bounds.size, which is why the bounds were recalculated
        // first; the 1.01 factor makes the curtain 1% larger than the screen.
        transform.localScale = new Vector3(Screen.width / renderer.bounds.size.x * 1.01f, Screen.height / renderer.bounds.size.y * 1.01f, transform.localScale.z);
        transform.position = new Vector3(-Screen.width / 2f * 1.01f, -Screen.height / 2f * 1.01f, transform.position.z);
        s_show_z = transform.position.z;
        // Ten units past the GUI camera's far clip plane, so the hidden curtain falls outside the
        // camera's depth range.
        s_hide_z = m_GUI_CAMERA.transform.position.z + m_GUI_CAMERA.farClipPlane + 10f;      
        s_ThisTransform = transform;
        s_thisMeshFilter = GetComponent<MeshFilter>();
        // Starts hidden; the z of the scaled position was kept above as the show depth.
        transform.position = new Vector3(transform.position.x, transform.position.y, s_hide_z);

        Texture2D texture = new Texture2D(256, 1, TextureFormat.ARGB32, false);
        // Texels 0-31 are transparent, 32-223 have alpha (x - 32) / 191, so x = 127 gives about
        // 0.50, and 223-255 are opaque; texel 223 is written twice with the same value.
        for( int x=0;x <= 31 ;x ++)
        { 
            texture.SetPixel(x, 0, new Color(0, 0, 0, 0));
        }
        for (int x = 32; x <= 223; x++)
        {
            float a = (x*1.0f - 32.0f)/(223.0f - 32);
            texture.SetPixel(x, 0, new Color(0, 0, 0, a));
        }
        for (int x = 223; x <= 255; x++)
        {
            texture.SetPixel(x, 0, new Color(0, 0, 0, 1));
        }
        
        texture.Apply();
        Material material = new Material(Shader.Find("NB/Overlay Screen"));
        renderer.material = material;

        // Draw order comes from RenderingQueueDefines.V.FadeCartain.
        renderer.material.renderQueue = RenderingQueueDefines.V.FadeCartain;
        renderer.material.mainTexture = texture;
    }
    public void StartFadeIn() {
        m_fadein.Init();
    }
    public void StartFadeOut()
    {

        m_fadeout.Init();
    }
    /// <summary>
    /// Sets the opaque window and shows the curtain at once; m_fadein and m_fadeout are untouched,
    /// so a running fade keeps writing its own window over this one.
    /// </summary>
    public void FadeInImmediately() {
        s_tilePlane.UpdateIdentical(new Rect(447f / 512f, 0f, 62f / 512, 1f));
        s_ThisTransform.position = new Vector3(s_ThisTransform.position.x, s_ThisTransform.position.y, s_show_z);
        s_thisMeshFilter.mesh.RecalculateBounds();
    }
    /// <summary>
    /// Hides by depth only and leaves the window as it was.
    /// </summary>
    public void FadeOutImmediately() {
        s_ThisTransform.position = new Vector3(s_ThisTransform.position.x, s_ThisTransform.position.y, s_hide_z);
        s_thisMeshFilter.mesh.RecalculateBounds();
    }

    /// <summary>
    /// False before the first StartFadeIn, and again once its AFTER_FADE wait ends.
    /// </summary>
    public bool FadeInIsWorking() {
        return m_fadein.IsWorking();
    }
    public bool FadeOutIsWorking() {
        return m_fadeout.IsWorking();
    }
    public void FixedUpdate () {
        m_fadein.Update();
        m_fadeout.Update();
    }

}
