/*
 * Covers the renderer last passed to Set. The cursor sits one unit in front of the target's front
 * face, so a centre at z=5 with extent 2 puts it at z=2. Position and scale are recalculated only
 * when the target changes. A frame with no Set call shrinks the cursor to zero.
 */
using UnityEngine;

public class GUICursor : MonoBehaviour
{
	private Transform	thisTransform;
	private Renderer	target = null;
	private Renderer	past_target = null;

	void Start ()
	{
		thisTransform = transform;
	}
	public void Set(Renderer render)
	{
		target = render;
	}
	void LateUpdate()
	{
		if(target == null){
			past_target = null;
			if(thisTransform.localScale != Vector3.zero){
				thisTransform.localScale = Vector3.zero;
			}
			return ;
		}
		if(target != past_target){
			past_target = target;
			Bounds bounds = target.bounds;

			thisTransform.position = bounds.center - Vector3.forward * (1.0f + bounds.extents.z);
			thisTransform.localScale = bounds.size;
		}
		target = null;
	}
}
