/*
 * Turns one quad into a digit display by pointing its material's main texture offset and scale at
 * one cell of a digit sheet. Awake fills two tables of ten offsets, one per digit row. SetNumber
 * or SetNumber2 then selects an entry by index.
 */
using UnityEngine;

public class GUIStaticsAtlas : MonoBehaviour 
{
	public int test_num = 0;

	readonly float texel = 1.0f/512.0f;
	
	readonly Vector2 window_uv_pos = new Vector2(0, 383.0f/512.0f);
	readonly Vector2 window_uv_scale = new Vector2(501.0f/512.0f, 32.0f/256.0f);
	
	readonly Vector2 number_uv_start_pos = new Vector2(0, 224.0f/256.0f);
	readonly Vector2 number_uv_scale = new Vector2(42.0f/512.0f, 32.0f/256.0f);
	
	Vector2[] number_uv = new Vector2[11];
	
	readonly Vector2 number2_uv_start_pos = new Vector2(0, 160.0f/256.0f);
	readonly Vector2 number2_uv_scale = new Vector2(42.0f/512.0f, 32.0f/256.0f);
	
	Vector2[] number2_uv = new Vector2[11];

	// Use this for initialization
	void Awake ()
	{
		init_number_uv();
		init_number2_uv();
	}
	
	void init_number_uv()
	{
		// Cells are 42 texels wide on a sheet 512 texels wide, so digit 3 starts at x = 126/512.
		// Index 10 is never filled and stays at (0,0).
		for(int i = 0; i < 10; ++i)
		{
			float x = (42)*i*texel;
			number_uv[i] = new Vector2(x, number_uv_start_pos.y);
		}
	}
	
	void init_number2_uv()
	{
		for(int i = 0; i < 10; ++i)
		{
			float x = (42)*i*texel;
			number2_uv[i] = new Vector2(x, number2_uv_start_pos.y);
		}
	}
	
	/// <summary>
	/// Shows the window region instead of a digit; it can be run from the inspector context menu.
	/// </summary>
	[ContextMenu("SetWindow")]
	void SetWindow()
	{
		renderer.material.SetTextureOffset("_MainTex", window_uv_pos);
		renderer.material.SetTextureScale("_MainTex", window_uv_scale);
	}
	
	public void SetNumber(int i)
	{
		renderer.material.SetTextureOffset("_MainTex", number_uv[i]);
		renderer.material.SetTextureScale("_MainTex", number_uv_scale);
	}
	
	public void SetNumber2(int i)
	{
		renderer.material.SetTextureOffset("_MainTex", number2_uv[i]);
		renderer.material.SetTextureScale("_MainTex", number2_uv_scale);
	}
	
	[ContextMenu("SetNumber_Test")]
	void SetNumber_Test()
	{
		init_number_uv();
		SetNumber(test_num);
	}
}
