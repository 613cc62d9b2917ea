/*
 * Copies the world bounds of the left and right touch areas into Bounds_L and Bounds_R. In debug
 * mode the areas are drawn half transparent and kept; otherwise they are opaque and destroyed
 * after the copy.
 */
using UnityEngine;
using System.Collections;

public class GUIArea_LR : MonoBehaviour
{
	public GameObject		DPad_Left;
	public GameObject		DPad_Right;

	public GUI2DAdjustScreen		Area_L;
	public GUI2DAdjustScreen		Area_R;

	public Bounds		Bounds_L;
	public Bounds		Bounds_R;

	//デバッグ用のテストです
	public bool isDebug = true;

    void Awake()
    {
		StartCoroutine(Flow());
	}
	IEnumerator Flow()
	{
		if(isDebug){
			Area_L.GetComponent<Renderer>().material.SetFloat("_Alpha1",0.50f);
			Area_R.GetComponent<Renderer>().material.SetFloat("_Alpha1",0.50f);
		}else{
			Area_L.GetComponent<Renderer>().material.SetFloat("_Alpha1",1.00f);
			Area_R.GetComponent<Renderer>().material.SetFloat("_Alpha1",1.00f);
		}
		// Waiting for both m_done flags makes the bounds reflect the adjusted position and scale
		// rather than the authored ones.
		while(!Area_L.m_done || !Area_R.m_done){
			yield return null;
		}
		Bounds_L = Area_L.GetComponent<Renderer>().bounds;
		Bounds_R = Area_R.GetComponent<Renderer>().bounds;
		if(!isDebug){
			Destroy(Area_L.gameObject);
			Destroy(Area_R.gameObject);
		}
	}
}
