/*
 * Sets the render queue of the first child renderer's material to the queue looked up for order,
 * plus additional.
 */
using UnityEngine;

/// <summary>
/// 2D用のレンダリングオーダー
/// </summary>
public class GUIRenderingOrder : MonoBehaviour 
{
	public RenderingQueue order;
	public int additional;
	
	private Renderer m_render;
	
	// Use this for initialization
	void Start () 
	{
		m_render = GetComponentInChildren<Renderer>();
		
		SetOrder();
	}
	
	/// <summary>
	/// On first enable this runs before Start, while m_render is still null, so SetOrder does
	/// nothing here; that is why Start calls it as well.
	/// </summary>
	private void OnEnable()
	{
		SetOrder();
	}
	
	private void SetOrder()
	{
		if(m_render && RenderingQueueDefines.V)
		{
			m_render.material.renderQueue = RenderingQueueDefines.V.Get(order) + additional;
		}
	}
}
