using UnityEngine;

public class GUIScore : MonoBehaviour 
{
	exSpriteFont m_sprite;
	
	// Use this for initialization
	void Start () 
	{
		m_sprite = GetComponent<exSpriteFont>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// The fraction is truncated, so 12.9 shows as 12.
		int dist = (int)G.V.RunningRealDistance;
		m_sprite.text = dist.ToString();
	}
}
