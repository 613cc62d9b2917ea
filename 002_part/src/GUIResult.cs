using UnityEngine;

public class GUIResult : MonoBehaviour 
{
	exSpriteFont m_sprite;
	// Use this for initialization
	void Start () 
	{
		// Reads the distance once, so the result text does not change after Start.
		m_sprite = GetComponent<exSpriteFont>();
		int dist = (int)G.V.RunningRealDistance;
		m_sprite.text = "RESULT " + dist.ToString() + "M";
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
