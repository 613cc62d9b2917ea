/*
 * Shows the owned count of the skill in m_skill as three digits in the TextMesh on the same
 * object, and refreshes the count every frame.
 */
using UnityEngine;

public class sz_ItemCounter : MonoBehaviour {
    public PlayerSkill m_skill;
    TextMesh m_tm;

    void OnEnable() {
        m_tm = GetComponent<TextMesh>();
    }

	void Update () {
        int num = -1;
        switch (m_skill) {
            case PlayerSkill.CONTIUNE:
                num = ItemBuyManager.GetNumOfItem(PlayerSkill.CONTIUNE);
                break;
            case PlayerSkill.DASHSPEEDUP:
                num = ItemBuyManager.GetNumOfItem(PlayerSkill.DASHSPEEDUP);
                break;
            case PlayerSkill.SLOW:
                num = ItemBuyManager.GetNumOfItem(PlayerSkill.SLOW);
                break;
            case PlayerSkill.HIGHJUMP:
                num = ItemBuyManager.GetNumOfItem(PlayerSkill.HIGHJUMP);
                break;
            case PlayerSkill.FREETURN:
                num = ItemBuyManager.GetNumOfItem(PlayerSkill.FREETURN);
                break;
        }

        // A skill not handled by the switch, such as NONE, leaves num at -1; in that case an error
        // is logged and the display shows 000.
        if (num < 0) {
            Debug.LogError("Unexpected");
            num = 0;
        }

        // Pads the number to at least three digits: 7 becomes "007", and 1234 stays "1234".
        string s = num.ToString("d3");
        if (m_tm.text != s) {
            m_tm.text = s;
        }
	}
}
