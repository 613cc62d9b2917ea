// Stand-in for ex2D's layout components (exDev 2D library, global namespace): they hold the screen and viewport
// positions the scripts set and read.
using UnityEngine;

public class exScreenPosition : MonoBehaviour
{
	public float x;
	public float y;
}

public class exViewportPosition : MonoBehaviour
{
	public float x;
	public float y;
}

public class exLayerXY : MonoBehaviour {}
