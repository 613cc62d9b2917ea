/*
 * Renames each instance T_ and a class-wide count: T_0, T_1, T_2.
 */
using UnityEngine;

public class Tablet : MonoBehaviour {
	static int s_index = 0;
	void Start ()
	{
		this.name = "T_"+s_index.ToString();
		s_index++;
	}
}
