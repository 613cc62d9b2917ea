// Stand-in for ex2D's sprites (exDev 2D library, global namespace; drawing is not rebuilt): they hold the anchor,
// camera, scale and text the scripts set and read.
using UnityEngine;

public class exPlane : MonoBehaviour
{
	public enum Anchor { TopLeft, TopRight, MidCenter, BotLeft, BotRight }

	public Anchor anchor = Anchor.MidCenter;
	public Camera renderCamera;
}

public class exSpriteBase : exPlane
{
	public Vector2 scale = new Vector2(1f, 1f);
}

public class exSprite : exSpriteBase {}

public class exSpriteFont : exSpriteBase
{
	public string text = "";
}
