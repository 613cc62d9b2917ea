/*
 * Shows the game-over screen by activating all children in StartEvent and hides it in Start and
 * EndEvent. StartEvent switches to the off-game camera, swallowing any exception, and EndEvent
 * switches back to the in-game camera. Setting dbg_start or dbg_end fires the matching event on
 * the next Update and clears the flag.
 */
using UnityEngine;

public class GameOver : MonoBehaviour {

	public bool dbg_start;
	public bool dbg_end;

	public GameOver()
	{
	}
	private void Deactivate()
	{
		for(int i=0;i<this.transform.childCount;i++)
		{
			ca.DeactivateAll(this.transform.GetChild(i).gameObject);
		}
	}
	private void Activate()
	{
		for(int i=0;i<this.transform.childCount;i++)
		{
			ca.ActivateAll(this.transform.GetChild(i).gameObject);
		}
	}
	void Start () {
		this.Deactivate();
	}
	public void StartEvent()
	{
		try{
			if(G.V.CameraManager){
				G.V.CameraManager.SetCamera(CameraMode.OFF_GAME_CAMERA);
			}
		}catch(System.Exception) {
			// nop
		}
		this.Activate();
	}
	public void EndEvent()
	{
		this.Deactivate();
		if(G.V.CameraManager){
			G.V.CameraManager.SetCamera(CameraMode.ON_GAME_CAMERA);
		}
	}

	void Update () {
		if(this.dbg_start){
			this.dbg_start = false;
			this.StartEvent();
		}
		if(this.dbg_end){
			this.dbg_end = false;
			this.EndEvent();
		}
	}
}
