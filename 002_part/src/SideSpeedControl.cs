/*
 * Turns left/right input into a sideways step per frame for PlayerManager, using only the input's
 * sign. For the first keepTimeForFirstSpeed seconds of holding, the step is a fixed
 * firstSpeedPerFrame; after that it is secondSpeedPerSec times deltaTime, e.g. 0.1 per frame for
 * 0.7 s and then 10 * 0.02 = 0.2.
 */
using System;
using UnityEngine;

[Serializable]
public class SideSpeedInfo {
	public float firstSpeedPerFrame=0.1f;
	public float keepTimeForFirstSpeed=0.7f;
	public float secondSpeedPerSec=10;
}

[Serializable]
public class SideSpeedControl {
    private float m_past;
    private int m_count;
    private float m_time;
    private float m_speed;
    public float GetSpeed() {
        return m_speed;
    }
    private float Sign(float f) {
        if (f < 0) {
            return -1;
        }
        if (f > 0) {
            return 1;
        }
        return 0;
    }

    public void Update(float dir) {
        float _dir = Sign(dir);
        if (_dir == 0) {
            m_count = 0;
            // Recorded on every frame without input, so CalcSpeed measures how long the current
            // hold has lasted.
            m_time = Time.time;
        } else {
            m_count++;
        }

        m_past = _dir;

        m_speed = CalcSpeed();
    }

    private float CalcSpeed() {
        if(m_count==0){
            return 0;
        }

		float speed;
        if (Time.time-m_time<G.V.PlayerCmn.m_inputDefines.m_sideSpeedInfo.keepTimeForFirstSpeed) {
			speed=G.V.PlayerCmn.m_inputDefines.m_sideSpeedInfo.firstSpeedPerFrame;
        }else{
			speed=G.V.PlayerCmn.m_inputDefines.m_sideSpeedInfo.secondSpeedPerSec*Time.deltaTime;
        }

        return speed*m_past;
    }
}
