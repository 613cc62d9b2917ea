/*
 * Runs door picking on the start menu. Start gives each door the shared material and a one-shot
 * clip that does not autoplay. Update polls for a touch, and Flow then plays that door's
 * animation, stores its scene name and signals a parent one second later.
 */
using UnityEngine;
using System.Collections;

public class StartMenuDoorManager : MonoBehaviour {
	[System.Serializable]
	public class doorData{
		public string name;
		public GameObject obj;
		public AnimationClip anim;
		public string scene;
	}

	public Camera m_camera;
	public Material m_material;
	public GameObject m_stageSelect;

	public doorData[] m_doorList;

	//ドアデータ
	private doorData m_target;

	void Start () {
		m_target = null;

		//ステージ選択
		m_stageSelect.renderer.material = m_material;

		//ドア
		foreach( doorData d in m_doorList ){
			d.obj.renderer.material	= m_material;
			d.obj.animation.clip	= d.anim;
			d.obj.animation.clip.wrapMode			= WrapMode.Once;
			d.obj.animation.playAutomatically	= false;
		}
	}
	
	void OnEnable () {
		m_target = null;
	}

	void Update () {
		// m_target stays set after a pick, so touches are ignored until OnEnable clears it.
		if( m_target == null ){
			foreach( doorData d in m_doorList ){
				// If several doors report a touch in the same frame, the last one in the list
				// wins.
				if( ca.IsTouch( d.obj.renderer,m_camera,true )){
					m_target = d;
				}
			}
			if( m_target != null ){
				StartCoroutine( "Flow" );
			}
		}
	}

	IEnumerator Flow(){
		m_target.obj.animation.Play();
		yield return new WaitForSeconds( 1.0f );
		StartMenu.LoadSceneFile = m_target.scene;
		SendMessageUpwards("GotoNext");
	}
}
