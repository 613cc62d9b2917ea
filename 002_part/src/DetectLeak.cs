/*
 * Draws a panel at (0,50), 200 by 340, listing how many loaded objects of each type exist, also
 * while editing. It queries again on every GUI event. Buttons serve as labels; their clicks are
 * ignored.
 */
using UnityEngine;

[ExecuteInEditMode]
public class DetectLeak : MonoBehaviour {

	void OnGUI()
	{
		GUILayout.BeginArea(new Rect(0,50,200,340));
		// Object here is UnityEngine.Object, so this total includes every category below.
		GUILayout.Button( "All "+Resources.FindObjectsOfTypeAll(typeof(Object)).Length );
		GUILayout.Button( "Textures "+Resources.FindObjectsOfTypeAll(typeof(Texture)).Length );
		GUILayout.Button( "AudioClips "+Resources.FindObjectsOfTypeAll(typeof(AudioClip)).Length );
		GUILayout.Button( "Meshes "+Resources.FindObjectsOfTypeAll(typeof(Mesh)).Length );
		GUILayout.Button( "Materials "+Resources.FindObjectsOfTypeAll(typeof(Material)).Length );
		GUILayout.Button( "GameObjects "+Resources.FindObjectsOfTypeAll(typeof(GameObject)).Length );
		GUILayout.Button( "Components "+Resources.FindObjectsOfTypeAll(typeof(Component)).Length );
		GUILayout.EndArea();
	}
}
