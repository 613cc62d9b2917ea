using UnityEngine;

// For Tutorial. WriteText always uses the owner's TextMesh and can't specify one.
public class WriteTextToTextMesh : HutongGames.PlayMaker.FsmStateAction {
    
    public HutongGames.PlayMaker.FsmString m_message;
    public TextMesh m_textMesh;

    /// <summary>
    /// m_textMesh must be assigned in the inspector.
    /// </summary>
    public override void OnEnter() {

        m_textMesh.text = m_message.Value;
        Finish();
    }
}
