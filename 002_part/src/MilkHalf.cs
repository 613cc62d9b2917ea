/*
 * Renames each instance H_ and a class-wide count: H_0, H_1, H_2.
 */
using UnityEngine;

public class MilkHalf : MonoBehaviour {
	static int s_index = 0;
	void Start ()
	{
		this.name = "H_"+s_index.ToString();
		s_index++;
	}
}
