/*
 * Maps a touch's horizontal position to analogval, from -1 to 1, across a strip spanning the
 * Range-Left and Range-Right renderers. Touches outside the strip but in the left half of the
 * screen give plus or minus 1, by side.
 */
using UnityEngine;
using System;


public class InputAnalogMove : MonoBehaviour {
	
    private GameObject rangeLeft;
    private GameObject rangeRight;
    public Rect range;
    public Rect s_range;
	private float s_range_center_x;
	
	public float analogval;
	
    void Start() {
        rangeLeft = transform.Find("Range-Left").gameObject;
        rangeRight = transform.Find("Range-Right").gameObject;



        range = new Rect( 0.0f, 0.0f, Screen.width /2.0f, Screen.height );

        Bounds bounds;
        bounds = rangeLeft.GetComponentInChildren<Renderer>().bounds;
        bounds.Encapsulate(
            rangeRight.GetComponentInChildren<Renderer>().bounds
        );

        Rect rect = ca.GetRectFromBounds(bounds);

        s_range = new Rect(rect.x, 0.0f, rect.width, Screen.height);
        s_range_center_x = s_range.x + s_range.width / 2.0f;
    }

    void Update() {
        float value = float.NaN;
        foreach (Touch tch in Input.touches) {
            // Any touch not in its Began phase ends Update before analogval is written, so
            // analogval keeps last frame's value.
            if (tch.phase != TouchPhase.Began) {
                return;
            }
            if (float.IsNaN(value)) {
				
                if (s_range.Contains(tch.position)) {
                    // Example: a strip at x 100 with width 200 has its centre at 200, so a touch
                    // at x 250 gives 50/100 = 0.5.
                    value = (tch.position.x - s_range_center_x) / (s_range.width/2.0f);
                } else if (range.Contains(tch.position)) {
                    value = (tch.position.x - s_range_center_x > 0) ? 1 : -1;
                }
            }
        }
		
		// The value is NaN when there are no touches or when no touch fell in either rect.
		analogval = value;
        return;
    }
}
