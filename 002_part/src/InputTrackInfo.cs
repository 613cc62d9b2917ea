/*
 * Serializable track settings, read by ConvertRealAnalog's constructor to derive its scale,
 * threshold and grid.
 */
using UnityEngine;

[System.Serializable]
public class InputTrackInfo {
	
        public float right_max = 8.0f;
        public float left_max = 8.0f;
        public float threshold = 0.1f;
        public float grid_widht = 0.5f;
}
