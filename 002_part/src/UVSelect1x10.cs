/*
 * Points the material's main texture at one of ten 51-pixel-high bands of a 512-pixel texture,
 * counted from the top by m_id; it can also be run from the Inspector context menu.
 */
using UnityEngine;

/// <summary>
/// UVを設定する。
/// </summary>
public class UVSelect1x10 : MonoBehaviour
{
    public int m_id;
    public float m_scale = 1f;


    [ContextMenu("Select")]
    public void Select()
    {
        // idから上から何番目かを求める。
        float h = 512 - 51 * (m_id + 1);
        // UV origin is at the bottom, so id 0 gives 461/512 ≈ 0.90 and id 9 gives 2/512; ids above
        // 9 go negative.
        float top = h / 512.0f;

        // UVを適用する。
        if (Application.isEditor)
        {
            // In the editor this edits the shared material, which changes the asset and every
            // renderer using it, instead of creating an instance copy.
            this.renderer.sharedMaterial.SetTextureOffset("_MainTex", new Vector2(0, top));
            this.renderer.sharedMaterial.SetTextureScale("_MainTex", new Vector2(m_scale, 51f / 512f));
        }
        else
        {
            this.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, top));
            this.renderer.material.SetTextureScale("_MainTex", new Vector2(m_scale, 51f / 512f));

        }
    }
}
