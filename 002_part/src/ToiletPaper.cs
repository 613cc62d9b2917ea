/*
 * Renames each instance P_ and a class-wide count: P_0, P_1, P_2.
 */
using UnityEngine;

public class ToiletPaper : MonoBehaviour {
	static int s_index = 0;
	void Start ()
	{
		this.name = "P_"+s_index.ToString();
		s_index++;
	}
}
