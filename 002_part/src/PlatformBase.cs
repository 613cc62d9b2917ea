/*
 * Holds a platform piece's head and tail connection anchors and its world bounds. To join pieces,
 * CreateHeadParent or CreateTailParent places a temporary object at an anchor and makes the
 * platform its child, so moving that object moves the platform. The matching Destroy call restores
 * the saved parent and removes the object. Since m_saveParent holds one parent, each Create must
 * be followed by its Destroy before another Create.
 */
using UnityEngine;
using System;

public class PlatformBase : MonoBehaviour {
	[Serializable]
	public class anchorData {
		public bool enabled = false;
		public Vector3 pos;
		public Vector3 angles;
	}

	public anchorData m_headAnchor;
	public anchorData m_tailAnchor;
	
	Transform m_saveParent = null;
	
	GameObject m_headObj = null;
	GameObject m_tailObj = null;

	public float m_runningDistance = 42.0f;
	Bounds m_bounds;

	GameObject dbg_cube;

	/// <summary>
	/// The defaults put the anchors 21 units ahead of and behind the origin and 4 up, matching the
	/// 42-unit running distance; rotating by zero degrees makes both angle sets zero.
	/// </summary>
	public void SetDefault() {
		m_headAnchor.enabled = true;
		m_headAnchor.pos = new Vector3(0.0f, 4.0f, 21.0f);
		GameObject g0 = new GameObject();
		g0.transform.Rotate(Vector3.up, 0.0f);
		m_headAnchor.angles = g0.transform.localRotation.eulerAngles;
		DestroyImmediate(g0);
		
		m_tailAnchor.enabled = true;
		m_tailAnchor.pos = new Vector3(0.0f, 4.0f, -21.0f);
		GameObject g1 = new GameObject();
		g1.transform.Rotate(Vector3.up, 0.0f);
		m_tailAnchor.angles = g1.transform.localRotation.eulerAngles;
		DestroyImmediate(g1);
	}
	
	// Use this for initialization
	void Awake () {
		// Only the head flag is checked here; the tail is checked again in CreateTailParent.
		if (m_headAnchor.enabled == false) {
			SetDefault();
		}

		m_saveParent = null;
		m_headObj = null;
		m_tailObj = null;

		CalcBounds();
	}
	
	public GameObject CreateHeadParent() {
		if (m_headAnchor.enabled == false) {
			SetDefault();
		}

		GameObject obj = CreateAnchorObject(m_headAnchor);
		if (obj == null) {
			Debug.LogError("(obj==null");
		}
		obj.name = "headAnchor";
		if (m_saveParent != null) {
			Debug.LogError("m_saveParent!=null");
		}
		
		m_saveParent = this.transform.parent;
		this.transform.parent = obj.transform;
		
		m_headObj = obj;

		return obj;
	}

	GameObject CreateAnchorObject(anchorData anchor) {
		GameObject obj = new GameObject();
		// The anchor position is in the platform's local space; the rotation is the platform's
		// rotation turned further by the anchor's Euler angles.
		obj.transform.position = this.transform.TransformPoint(anchor.pos);
		obj.transform.rotation = this.transform.rotation;
		obj.transform.Rotate(anchor.angles);
		
		return obj;
	}

	public void DestroyHeadParent() {
		this.transform.parent = m_saveParent;
		m_saveParent = null;
		// The platform is reparented first, so it is not destroyed along with the anchor object;
		// in the editor the object is removed at once.
		if (Application.isEditor) {
			DestroyImmediate(m_headObj);
			m_headObj = null;
		} else {
			Destroy(m_headObj);
			m_headObj = null;
		}
	}
	
	public GameObject CreateTailParent() {
		if (m_tailAnchor.enabled == false) {
			SetDefault();
		}

		GameObject obj = CreateAnchorObject(m_tailAnchor);
		if (obj == null) {
			Debug.LogError("obj==null");
		}
		obj.name = "tailAnchor";
		if (m_saveParent != null) {
			Debug.LogError("m_saveParent!=null");
		}
		
		m_saveParent = this.transform.parent;
		this.transform.parent = obj.transform;
		
		m_tailObj = obj;

		return obj;
	}
	
	public void DestroyTailParent() {
		this.transform.parent = m_saveParent;
		m_saveParent = null;
		if (Application.isEditor) {
			DestroyImmediate(m_tailObj);
			m_tailObj = null;
		} else {
			Destroy(m_tailObj);
			m_tailObj = null;
		}
	}

	public void CalcBounds() {
		Collider[] cols = this.GetComponentsInChildren<Collider>();

		// The box starts as a zero-size box at the platform position, so that point is always
		// inside; with no colliders the box stays that single point.
		m_bounds = new Bounds();
		m_bounds.center = this.transform.position;

		foreach (Collider col in cols) {
			m_bounds.Encapsulate(col.collider.bounds);
		}
	}

	public Bounds GetBounds() {
		return m_bounds;
	}

}
