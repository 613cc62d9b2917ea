/*
 * On the goal result screen, lifts the result camera 20 units while a Twitter post is sent through
 * SNS, and puts it back when SNS calls CB_from_Twitter.
 */
using UnityEngine;

public class GoalPlay : MonoBehaviour {

    private SNS m_sns;
    private Camera m_goalPlayCamara;
    private Vector3 savedResultScreenCameraPosition;

    void Start()
    {

        G.AudioReset();
        //--- twitter Posting ---
        m_sns = GameObject.Find("/SNS").GetComponent<SNS>();
        m_goalPlayCamara = GameObject.Find("/Game Over Screen Goal/OFF/Result_Screen_Goal").GetComponentInChildren<Camera>();
	}

    void ActionForPushedTwitter()
    {

        S.Log("Called Action for Pushed Twitter");

        // Kept in a field so CB_from_Twitter can restore the exact position when the callback
        // arrives.
        savedResultScreenCameraPosition = m_goalPlayCamara.transform.position;

        m_goalPlayCamara.transform.position += Vector3.up * 20.0f;
        m_sns.SendTwitterMsg(CB_from_Twitter, true, "OFC", G.V.TimeTotalResult );
    }

    void CB_from_Twitter()
    {

        m_goalPlayCamara.transform.position = savedResultScreenCameraPosition;

    }
}
