/*
 * Renames each instance C_ and a class-wide count: C_0, C_1, C_2.
 */
using UnityEngine;

public class Capsule : MonoBehaviour
{
	static int s_index = 0;
	void Start ()
	{
		this.name = "C_"+s_index.ToString();
		s_index++;
	}
}
