/*
 * On enable, finds the entry whose name equals the current course id and puts its texture on the
 * stage icon's material. The last match wins, and with no match or no data the icon keeps its
 * current texture.
 */
using System;
using UnityEngine;

public class StageIconControl : MonoBehaviour
{
    public GameObject m_stageIcon;
    public dataset[] m_data;

    private void OnEnable()
    {
        if (this.m_data != null)
        {
            Texture tex = null;
            Array.ForEach<dataset>(this.m_data, delegate (dataset d) {
                if (d.name == G.V.CourseDataManager.m_CourseData.m_id)
                {
                    tex = d.tex;
                }
            });
            // Unity's Object-to-bool check treats a texture that was never found as false.
            if (tex)
            {
                this.m_stageIcon.GetComponent<Renderer>().material.SetTexture("_MainTex", tex);
            }
        }
    }

    [Serializable]
    public class dataset
    {
        public string name;
        public Texture tex;
    }
}
