/*
 * Re-anchors a sprite laid out on an 800 by 480 reference screen to the corners of the actual
 * screen in Awake. The anchor comes from exSpriteFont or exSprite, and exSprite wins when both
 * exist. The sprite keeps its offset from the matching reference corner on the real screen.
 */
using UnityEngine;

public class GUIex2DAdjustScreen : MonoBehaviour 
{
	exSpriteFont m_exSpriteFont;
	exSprite m_exSprite;
	
	Vector3 m_orgPosition;
	
	exPlane.Anchor m_anchor;
	
	readonly float m_refWidth = 800.0f;
	readonly float m_refHight = 480.0f;

	readonly float m_topLeft_x = -400.0f;
	readonly float m_topLeft_y = 240.0f;
	
	readonly float m_topRight_x = 400.0f;
	readonly float m_topRight_y = 240.0f;
	
	readonly float m_botLeft_x = -400.0f;
	readonly float m_botLeft_y = -240.0f;
	
	readonly float m_botRight_x = 400.0f;
	readonly float m_botRight_y = -240.0f;
	
	// Use this for initialization
	void Awake()
	{
		m_orgPosition = transform.position;
		
		m_exSpriteFont = GetComponent<exSpriteFont>();
		if(m_exSpriteFont != null)
		{
			m_anchor = m_exSpriteFont.anchor;
		}
		
		m_exSprite = GetComponent<exSprite>();
		if(m_exSprite != null)
		{
			m_anchor = m_exSprite.anchor;
		}
		
		// Only the four corner anchors move the object; any other anchor leaves its position
		// unchanged.
		switch(m_anchor)
		{
		case exPlane.Anchor.TopLeft:
			AdjustTopLeft();
			break;
			
		case exPlane.Anchor.TopRight:
			AdjustTopRight();
			break;
			
		case exPlane.Anchor.BotLeft:
			AdjustBotLeft();
			break;
			
		case exPlane.Anchor.BotRight:
			AdjustBotRight();
			break;
		}
	}
	
	void AdjustTopLeft()
	{
		// On a 1280 by 720 screen, a TopLeft sprite at (-380, 220) is 20 from each edge, so it
		// lands at (-620, 340).
		float distX = Mathf.Abs(m_topLeft_x - m_orgPosition.x);
		float distY = Mathf.Abs(m_topLeft_y - m_orgPosition.y);
		
		float x = -Screen.width/2.0f + distX;
		float y =  Screen.height/2.0f - distY;
		
		transform.position = new Vector3(x, y, m_orgPosition.z);
	}
	
	void AdjustTopRight()
	{
		float distX = Mathf.Abs(m_topRight_x - m_orgPosition.x);
		float distY = Mathf.Abs(m_topRight_y - m_orgPosition.y);
		
		float x = Screen.width/2.0f - distX;
		float y = Screen.height/2.0f - distY;
		
		transform.position = new Vector3(x, y, m_orgPosition.z);
	}
	
	void AdjustBotLeft()
	{
		float distX = Mathf.Abs(m_botLeft_x - m_orgPosition.x);
		float distY = Mathf.Abs(m_botLeft_y - m_orgPosition.y);
		
		float x = -Screen.width/2.0f + distX;
		float y = -Screen.height/2.0f + distY;
		
		transform.position = new Vector3(x, y, m_orgPosition.z);
	}
	
	/// <summary>
	/// As with the other corners, distances are measured inward, here from the right and bottom
	/// edges.
	/// </summary>
	void AdjustBotRight()
	{
		float distX = Mathf.Abs(m_botRight_x - m_orgPosition.x);
		float distY = Mathf.Abs(m_botRight_y - m_orgPosition.y);
		
		float x = Screen.width/2.0f - distX;
		float y = -Screen.height/2.0f + distY;
		
		transform.position = new Vector3(x, y, m_orgPosition.z);
	}
}
