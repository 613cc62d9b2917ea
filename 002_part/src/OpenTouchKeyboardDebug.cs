/*
 * Draws a skinned text area that edits m_text while m_done is false. Enabling the component sets
 * m_done, so the area stays hidden until something clears the flag.
 */
using UnityEngine;

public class OpenTouchKeyboardDebug : MonoBehaviour {
	public string m_text;
	public bool m_done;
	public GUISkin m_skin;

	private void OnEnable() {
		m_done = true;
	}

	
	private void OnGUI() {
		GUI.skin = m_skin;

		if (m_done == false) {
			GUILayout.BeginHorizontal();
				GUILayout.Label("Text");
				m_text = GUILayout.TextArea(m_text);
			GUILayout.EndHorizontal();
			if (Event.current.character == '\n') {
				// A newline character ends editing; newlines in the text are replaced with null
				// characters, not removed.
				m_text = m_text.Replace('\n', '\0');
				m_done = true;
			}
		}
	}
}
