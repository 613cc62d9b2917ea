/*
 * Converts between real track positions and analog values by scaling with half the track length,
 * and snaps real positions to a grid. It is built from an InputTrackInfo, and every field is fixed
 * at construction.
 */
using UnityEngine;

/**
 * realとanalogの値の相互変換
 */
class ConvertRealAnalog {
    public readonly float len;
    public readonly float hlen;
    public readonly float nth;
    public readonly float gwidth;
    public readonly float gwidth4add;
	
	
    public ConvertRealAnalog( InputTrackInfo self ){
        len  = self.right_max + self.left_max;
        hlen = len/2;
        // This is the threshold as an analog value: with InputTrackInfo defaults, len is 16, hlen
        // is 8 and nth is 0.1/2/8 = 0.00625.
        nth  = self.threshold/2/ hlen;
        gwidth  = self.grid_widht;
        gwidth4add  = gwidth - self.threshold /2.0f;
    }
		
    public float analog2real( float a ){
        return a * hlen;
    }
	
    public float real2analog(float r) {
        return r/ hlen;
    }
	
    public float round4real( float r ) {
        float a = Mathf.Abs(r);
        // Rounds the magnitude to the nearest grid step, with halves going up: with gwidth 0.5,
        // 1.3 gives (1.3+0.25)/0.5 = 3.1, truncated to 3, so 1.5, and -1.3 gives -1.5.
        int offsetCount = (int)((a + (gwidth/2.0f)) /gwidth);
        float offsetReal = offsetCount * gwidth;
        if( r < 0 ) {
            return -offsetReal;
        } else {
            return offsetReal;
        }
    }
	
    public float getRoundAnalogFromReal(float r) {
        float rr = round4real(r);

        return real2analog(rr);
    }

    public float getRoundAnalog(float a) {
        float r = analog2real(a);
        float rr = round4real(r);

        return real2analog(rr);
    }

    public float getRoundUpReal(float r) {
        float tmp1 = r/ gwidth;

        float tmp2 = Mathf.Ceil(tmp1);

        return tmp2 * gwidth;
    }
    public float getRoundDownReal(float r) {
        float tmp1 = r/ gwidth;

        float tmp2 = Mathf.Floor(tmp1);

        return tmp2 * gwidth;
    }
}
