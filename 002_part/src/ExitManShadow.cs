/*
 * Creates a standalone "ExitManShadow" object holding a copy of the shadow prefab at the player's
 * start x and z and the shadow height, then moves it after each frame's updates to follow ExitMan.
 */
using UnityEngine;

public class ExitManShadow : MonoBehaviour
{

    private GameObject m_shadowObj;
    private GameObject m_shadowParent;
    private bool m_2Dor3D;

    // Use this for initialization
    void Start()
    {
        // ２D平面か３Ｄ平面か確認
        if (GameObject.Find("/_2D"))
        {
            m_2Dor3D = true;
        }
        if (GameObject.Find("/_3D"))
        {
            m_2Dor3D = false;
        }

        // 影レイヤプレハブセット
        m_shadowParent = new GameObject();
        m_shadowParent.name = "ExitManShadow";
        m_shadowObj = Instantiate(G.V.PlayerCmn.m_playerShadowPrefab) as GameObject;
        m_shadowObj.transform.parent = m_shadowParent.transform;
        m_shadowParent.transform.position = new Vector3(
            G.V.PlayerCmn.m_3D_playerPosition.x,
            G.V.PlayerCmn.m_shadowY,
            G.V.PlayerCmn.m_3D_playerPosition.z
            );
    }

    void LateUpdate()
    {
        // While ExitMan is below height 4 the shadow goes to x and z zero, taking y from the
        // copy's world height; otherwise it follows ExitMan's x and z at unchanged height.
        if (G.V.ExitMan.transform.position.y < 4)
        {
            m_shadowParent.transform.position = new Vector3(0, m_shadowObj.transform.position.y, 0);
        }
        else
        {
            //影。yは一定に。xとzをプレイヤーの位置に合わせる。
            float x = G.V.ExitMan.transform.position.x;
            float z = G.V.ExitMan.transform.position.z;
            m_shadowParent.transform.position = new Vector3(
                x,
                m_shadowParent.transform.position.y,
                z);
        }
    }
}
