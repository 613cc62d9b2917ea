/*
 * Works as a touch button. A touch shows the sibling named with the "_ON" suffix at the same
 * viewport position for m_waitsec seconds, then sends "Request" plus this object's name upward.
 */
using UnityEngine;
using System.Collections;

public class StartMenuButtonCntrol : MonoBehaviour {
	public float m_waitsec;
	GameObject m_onObj;
	void Start () {
		m_onObj = ca.Find(this.transform.parent.gameObject,this.name + "_ON");
		exViewportPosition u1 = this.GetComponent<exViewportPosition>();
		exViewportPosition u2 = m_onObj.GetComponent<exViewportPosition>();

		u2.x = u1.x;
		u2.y = u1.y;

		m_onObj.active = false;
	}
	void Update () {

		if(ca.IsTouch(this.renderer, true))
		{
			StartCoroutine( "Pushed" );
		}

	}

	IEnumerator Pushed()
	{
		m_onObj.active = true;
		yield return new WaitForSeconds(m_waitsec);
		SendMessageUpwards("Request" + this.name, SendMessageOptions.DontRequireReceiver);
		m_onObj.active = false;

	}
}
