/*
 * Repositions and rescales a GUI object once, in Awake. It maps its own Anchor to the matching
 * MultiScreen.Anchor and passes its world position to MultiScreen.Adjust. The returned scale
 * multiplies the current localScale, and the returned position replaces the old one. Other
 * components poll m_done to learn when the adjusted transform, and so its renderer bounds, can be
 * read.
 */
using UnityEngine;

public class GUI2DAdjustScreen : MonoBehaviour
{
	[System.Serializable]
	public enum Anchor
	{
		TopLeft,
		TopRight,
		BotLeft,
		BotRight,
		TopCenter,
		BotCenter,
	}
	public Anchor m_anchor;
	[System.NonSerialized]
	public bool		m_done;

	void Awake()
	{
		m_done = false;
		// A scale of 1 and the unchanged position keep the transform as it is if m_anchor matches
		// no case.
		float scale = 1;
		Vector3 pos = this.transform.position;
		switch(m_anchor)
		{
		case Anchor.TopLeft:
			pos = MultiScreen.Adjust(this.transform.position,MultiScreen.Anchor.TopLeft,out scale);
			break;
		case Anchor.TopRight:
			pos = MultiScreen.Adjust(this.transform.position,MultiScreen.Anchor.TopRight,out scale);
			break;
		case Anchor.BotLeft:
			pos = MultiScreen.Adjust(this.transform.position,MultiScreen.Anchor.BotLeft,out scale);
			break;
		case Anchor.BotRight:
			pos = MultiScreen.Adjust(this.transform.position,MultiScreen.Anchor.BotRight,out scale);
			break;
		case Anchor.TopCenter:
			pos = MultiScreen.Adjust(this.transform.position,MultiScreen.Anchor.TopCenter,out scale);
			break;
		case Anchor.BotCenter:
			pos = MultiScreen.Adjust(this.transform.position,MultiScreen.Anchor.BotCenter,out scale);
			break;
		}
		this.transform.localScale *= scale;
		this.transform.position = pos;
		m_done = true;
	}
}
