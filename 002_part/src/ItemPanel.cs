/*
 * Shows one cell of a 2 by 2 texture atlas on this renderer, chosen by m_index or by the SkillGift
 * in m_item.
 */
using UnityEngine;

public class ItemPanel : MonoBehaviour {
    public  int m_index;
    public SkillGift m_item;
    
    [ContextMenu("Display Index")]
    void Display() {
        int x = m_index % 2;
        int y = m_index / 2;
        float own_wh = 0.5f;
        // Index 3 gives x 1 and y 1, so offset (0.5, 0.5); index 1 gives offset (0.5, 0).
        Vector2 ofst = new Vector2( x * own_wh, y * own_wh );
        Vector2 scal = new Vector2( own_wh, own_wh );
        Material matr = renderer.material;
        matr.SetTextureOffset( "_MainTex", ofst );
        matr.SetTextureScale( "_MainTex", scal );
    }
    
    [ContextMenu("Display Item")]
    public void DisplayItem() {
        // Any other SkillGift value keeps the current m_index.
        switch( m_item ){
            case SkillGift.FREETURN:
                m_index = 0;
            break;
            case SkillGift.CONTINUE:
                m_index = 1;
            break;
            case SkillGift.SLOWSKILL:
                m_index = 2;
            break;
            case SkillGift.DASH:
                m_index = 3;
            break;
        }
        Display();
    }
}
