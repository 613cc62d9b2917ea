using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Records the views and events the game reports, in the log and in m_views; the outside
/// analytics service is not part of this project.
/// </summary>
public class Analytics : MonoBehaviour {
	public List<string> m_views = new List<string>();

	void Awake(){
		G.Analytics = this;
	}

	public void RegisterView(string view){
		Debug.Log("Analytics.RegisterView : " + view);
		m_views.Add(view);
	}
}
