/*
 * Copies two float variables into the _Alpha1 and _Alpha2 properties of the target's renderer
 * material. It repeats every frame while isEveryFrame is true, and otherwise finishes after the
 * first write.
 */
using UnityEngine;

[HutongGames.PlayMaker.Tooltip("For NB Shader Texture On Texture")]
public class SetAlphaTonT : HutongGames.PlayMaker.FsmStateAction
{
	
	public HutongGames.PlayMaker.FsmGameObject gameObject;
	public HutongGames.PlayMaker.FsmFloat Alpha1;
	public HutongGames.PlayMaker.FsmFloat Alpha2;
	public HutongGames.PlayMaker.FsmBool isEveryFrame;
		
	public SetAlphaTonT()
	{
	}

	public override void Reset()
	{
	}
	public override void OnUpdate()
	{
		// Reading renderer.material gives this renderer its own material instance, so objects
		// sharing the material are left unchanged.
		gameObject.Value.renderer.material.SetFloat("_Alpha1", Alpha1.Value);
		gameObject.Value.renderer.material.SetFloat("_Alpha2", Alpha2.Value);
		
		if (isEveryFrame.Value == false) {
			Finish();
		}
	}
}
