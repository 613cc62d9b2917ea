using UnityEngine;

/// <summary>
/// Plays a 16-frame sprite sheet once, then stops.
/// </summary>
public class ExitManDeathAnimatedTexture : MonoBehaviour {
	
	public int uvAnimationTileX = 4; //Number of columns of the sheet.
	public int uvAnimationTileY = 4; //Number of rows of the sheet.
	public float framesPerSecond = 8.0f; //Change how many frames you want in a second.
	
	public float m_timePerFrame;
	float m_countdown;
	
	/// <summary>
	/// -1 means idle; StartAnimation sets it to 0.
	/// </summary>
	public int m_animation_counter = -1;
	
	public void StartAnimation(){
		m_timePerFrame = 1.0f/framesPerSecond;
		m_animation_counter = 0;
		m_countdown = m_timePerFrame;
		UpdateUV(m_animation_counter);
	}
	
	void Update () {
		if(m_animation_counter >= 0 ){
		
			m_countdown -= Time.deltaTime;
			// Advances at most one frame per Update, so a long frame does not skip frames.
			if(m_countdown < 0.0f ){
				m_countdown = m_timePerFrame;
				++ m_animation_counter;
				// 16 fits the default 4x4 sheet; other tile counts need this limit changed to
				// match.
				if(m_animation_counter == 16){
					m_animation_counter = -1;
				}
				else{
					UpdateUV(m_animation_counter);
				}
			}
		}
	}
	
	void UpdateUV(int index){
		Vector2 uvAnimationTileSize = 
		new Vector2(
			1.0f / uvAnimationTileX,
			1.0f / uvAnimationTileY
		);
	
        int u = index % uvAnimationTileX; //Column of the frame
        int v = index / uvAnimationTileX; //Row of the frame
       
        // Frames are read from the top row down, so row 0 sits at v offset 1 minus one tile
        // height.
        Vector2 uvAnimationOffset = new Vector2(u * uvAnimationTileSize.x, 1.0f - uvAnimationTileSize.y -  v * uvAnimationTileSize.y); //Create the offset; v is flipped because
                                                                          //Unity origin(0,0) is at the bottom left corner
        renderer.material.SetTextureOffset("_MainTex", uvAnimationOffset); //Offset the texture to show the desired frame
        renderer.material.SetTextureScale("_MainTex", uvAnimationTileSize);  //This is the size of the frame
		
	}
	
}
