using UnityEngine;

/// <summary>
/// Pulses the second alpha between 0 and 1; Speed 7 gives a period of about 0.9 s.
/// </summary>
public class GUIButtonBlink : MonoBehaviour {

	public float	Speed = 7.0f;

	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		Material m = this.renderer.material;
		m.SetFloat("_Alpha1",1.0f);
		float u = Time.time*Speed;
		m.SetFloat("_Alpha2",0.5f*Mathf.Sin(u)+0.5f);
	}
}
