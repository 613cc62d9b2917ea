/*
 * Finds the GUICursor at /GUI/etc/GUICursor on first access and caches it for later reads.
 */
using UnityEngine;

public class GUIButtonManager : MonoBehaviour
{
	private GUICursor		__buttonCursor = null;
	public bool				dbg_USE_MOUSE = true;

	public GUICursor buttonCursor{
		get{
			if(__buttonCursor == null){
				__buttonCursor = GameObject.Find("/GUI/etc/GUICursor").GetComponent<GUICursor>();
			}
			return __buttonCursor;
		}
	}
}
