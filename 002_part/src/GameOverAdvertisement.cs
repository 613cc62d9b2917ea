/*
 * Shows one interstitial on the game-over screen each time its object is enabled. OnEnable hides
 * the next button and runs Flow, which takes the next entry from G.AdInterstital_Code, puts its
 * texture on this quad, sizes the quad to the texture's aspect and places the next button at its
 * top-right corner. Flow sets m_isWorking while it runs, and the AdChange, AdJump and AdNext
 * buttons read that flag. Jump records a click and opens the entry's link, while Next hands
 * control back to m_callback.
 */
using UnityEngine;

/// <summary>
/// ゲームオーバー画面に貼る広告クラス
/// </summary>
public class GameOverAdvertisement : MonoBehaviour
{
    // 広告表示などに関わるカメラ
    public Camera m_camera;

    // 次へボタン
    public GameObject m_next;

    // 続けるボタン
    public GameObject m_callback;

    public bool m_isWorking;

    Advertisement.Adress m_ad;
    string m_pngLink;
    string m_jmpLink;

    string m_analytics_msg;

    void Flow()
    {
        m_isWorking = true;

        // With no entries nothing new is shown: m_ad keeps its earlier value, and the renderer and
        // collider keep their previous state.
        if (G.AdInterstital_Code.GetCount() != 0)
        {
            m_ad = G.AdInterstital_Code.GetNext();
            m_jmpLink = G.AdInterstital_Code.GetJumpURL(m_ad);

            // 取得したAdressから広告アセットを取り出し、替える
            Texture tex = m_ad.tex;

            float aspect = tex.width / tex.height;
            
            // 縦サイズを規定のサイズとする
            transform.localScale = new Vector3(aspect * 10, 10, 1);

            this.renderer.material.SetTexture("_MainTex", tex);

            this.AdjustSize();

            // 広告起動アナリティクス
            m_analytics_msg = G.AdInterstital_Code.GetAnalyticsmsg(m_ad);
            if (G.Analytics) G.Analytics.RegisterView(m_analytics_msg + "_SHOW");

            // (コライダー判定を)ボックスの取得が完了してから有効にするため、ここに記述しています
            this.renderer.enabled = true;
            this.collider.enabled = true;
        }

        m_isWorking = false;
    }

    public void ChangeAdvertisement()
    {
        this.Flow();
    }

    // ジャンプ
    public void Jump()
    {
        // m_ad is null until Flow has taken an entry, so a tap before then does nothing.
        if (m_ad != null)
        {
            // 広告内容アナリティクス
            if (G.Analytics) G.Analytics.RegisterView(G.AdInterstital_Code.GetAnalyticsmsg(m_ad) + "_CLICKED");
            // ジャンプ
            Application.OpenURL(G.AdInterstital_Code.GetJumpURL(m_ad));
        }
    }

    public void Next()
    {
        // Sent without DontRequireReceiver, so Unity logs an error if m_callback has no
        // ReturnedFromAdvertisement receiver.
        m_callback.SendMessage("ReturnedFromAdvertisement");
    }

    private void OnEnable()
    {
        // Hidden first, so the button appears only after AdjustSize has placed it.
        m_next.renderer.enabled = false;
        m_next.collider.enabled = false;

        this.Flow();
    }

    private void AdjustSize()
    {
        Texture tex = this.renderer.material.mainTexture;
        // Height is fixed at 10 units and width follows the texture. For example, 300x250 gives
        // 12x10, which puts the next button 6 right of and 5 above the quad's centre.
        float scaleX = 10f * tex.width / tex.height;

        transform.localScale = new Vector3(scaleX, 10, 1);

        // 次に行くボタンの表示を確定
        m_next.transform.position = new Vector3(this.transform.position.x + scaleX / 2.0f,
                                                this.transform.position.y + transform.localScale.y / 2.0f,
                                                m_next.transform.position.z);
        m_next.renderer.enabled = true;
        m_next.collider.enabled = true;

        // 次へボタンが画面内に入り切っているかどうかだけ、ここでチェックする
        float halfWidth = BugFix.V.ScreenWidth * m_camera.orthographicSize / BugFix.V.ScreenHight;

        // halfWidth is half the visible width in world units, e.g. 960x640 with size 5 gives 7.5.
        // The test uses world x, so it assumes a camera centred at x 0.
        if (m_next.transform.position.x + m_next.renderer.bounds.extents.x > halfWidth)
        {
            // Moves the button left so its right edge sits on the screen edge; for example, a
            // centre of 8 with extent 1 against 7.5 moves to 6.5.
            m_next.transform.position = new Vector3(halfWidth - m_next.renderer.bounds.extents.x,
                                                    m_next.transform.position.y,
                                                    m_next.transform.position.z);
        }
    }
}
