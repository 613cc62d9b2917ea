/*
 * Renames each instance F_ and a class-wide count: F_0, F_1, F_2.
 */
using UnityEngine;

public class FirstAidKit : MonoBehaviour
{
	static int s_index = 0;
	void Start ()
	{
		this.name = "F_"+s_index.ToString();
		s_index++;
	}
}
