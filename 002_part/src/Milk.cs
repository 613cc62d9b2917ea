/*
 * Renames each instance M_ and a class-wide count: M_0, M_1, M_2.
 */
using UnityEngine;

public class Milk : MonoBehaviour {
	static int s_index = 0;
	void Start ()
	{
		this.name = "M_"+s_index.ToString();
		s_index++;
	}
}
