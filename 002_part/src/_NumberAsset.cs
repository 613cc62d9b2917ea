/*
 * Builds texture offsets for a 4x4 grid of cells and sets a renderer's main texture offset and
 * scale to show one cell; SetDigitNumber uses it to show a digit.
 */
using UnityEngine;

public class _NumberAsset : MonoBehaviour {
	public Material[] m_numbers;
	public Vector2[] m_uv = new Vector2[16];
	public Vector2 m_scale;

	public Renderer dbg_test;

	private void Awake() {
		Init();
	}

	private void Init() {
		int i = 0;
		// Rows run top to bottom (y from 0.75 to 0) and columns left to right, so index 0 is the
		// top-left cell and index 10 is (0.5, 0.25).
		for (float y = 0.75f; y >= 0f; y -= 0.25f) {
			for (float x = 0.0f; x < 1f; x += 0.25f) {
				m_uv[i++] = new Vector2(x, y);
			}
		}

		// A scale of 0.25 on both axes shows exactly one cell of the grid.
		m_scale = new Vector2(0.25f, 0.25f);
	}

	
	// Match offset and scale in Material-type Array
	public void SetMaterialOffsetAndScale(Renderer rdr, int id) {
		rdr.material.SetTextureOffset( "_MainTex", m_uv[id] );
		rdr.material.SetTextureScale ( "_MainTex", m_scale );
	}

	public void SetMatelialOffsetAndScale_for_m(Renderer rdr) {
		// Uses cell 10, which follows the cells 0 to 9 that SetDigitNumber selects for digits.
		rdr.material.SetTextureOffset("_MainTex", m_uv[10]);
		rdr.material.SetTextureScale ("_MainTex", m_scale);
	}

	[ContextMenu("SetM")]
	private void SetM() {
		Init();
		SetMatelialOffsetAndScale_for_m(dbg_test);
	}
}
