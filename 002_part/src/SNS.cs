/*
 * Holds the share-message templates, course name translations and the waiting overlay for posting
 * a run result. SendTwitterMsg hands these and the callback to the AndroidTwitter component under
 * this object, whose coroutine runs here.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SNS : MonoBehaviour {
	public GameObject m_Android;
	public GameObject m_iOS;
	public TwitterWaiting m_tw;
	public float m_initTimeout = 10F;

	/// <summary>
	/// {0} takes the distance in metres and {1} a place name. The Goal templates below take seconds
	/// for {0}.
	/// </summary>
	public string m_engTwitter_msg = "I ran for {0}m at the {1} before crapping in my pants! #ToiletDash http://toiletdash.example/toilet/";
	public string m_jpnTwitter_msg = "{1}で{0}mもパンツを汚さずに走りました！ #トイレダッシュ http://toiletdash.example/toilet/";

	public string m_Goal_engTwitter_msg = "YES!! I reached the {1} toilet within {0} sec!! Didn't wet my pants!! http://toiletdash.example/toilet/ #ToiletDash";
	public string m_Goal_jpnTwitter_msg =  "よっし！{0}秒で{1}のトイレに到着できました！パンツを汚しませんでした！ http://toiletdash.example/toilet/ #ToiletDash ";

	[System.Serializable]
	public class Lang {
		public string id;
		public string eng;
		public string jpn;
	}
	public List<Lang> m_courseName = new List<Lang>();

	void Awake() {
		// The iOS branch is switched off on start, leaving the Android one active.
		m_iOS.SetActiveRecursively(false);
	}

	public void SendTwitterMsg( Action cb, bool isGoalOrDead, string courseID, float value) {
		// If no child has an AndroidTwitter component, the next line throws
		// NullReferenceException.
		AndroidTwitter twitter = GetComponentInChildren<AndroidTwitter>();
		StartCoroutine(twitter.SendTwitter(m_tw, cb, isGoalOrDead, courseID, value));
		
	}


}
