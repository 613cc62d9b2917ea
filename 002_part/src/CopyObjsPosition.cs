/*
 * Recursively copies local position, rotation and scale from one hierarchy onto another. The child
 * pairing is by name, not by sibling order. At each level both sides' children are sorted by name
 * and the i-th of each are matched, so the two trees must have equal child counts at every level.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CopyObjsPosition : MonoBehaviour {

	public static void copy(GameObject dest, GameObject refer){
		copy_c(dest.transform, refer.transform);
	}

	static void copy_c(Transform dest, Transform refer){
		dest.localPosition = refer.localPosition;
		dest.localRotation = refer.localRotation;
		dest.localScale = refer.localScale;

		#region Assert	btw me
		// A count mismatch is only logged, and the loop still indexes refer by dest's count.
		if(dest.childCount != refer.childCount)
			Debug.LogError("dest.childCount != refer.childCount");
		List<Transform> li_dest = new List<Transform>();
		List<Transform> li_refer = new List<Transform>();
		for(int i = 0; i < dest.childCount; i++){
			li_dest.Add(dest.GetChild(i));
			li_refer.Add(refer.GetChild(i));
		}
		// Sorting by name makes pairing independent of sibling order; two children with the same
		// name pair in no fixed order.
		li_dest.Sort(delegate(Transform a, Transform b){
			return a.name.CompareTo(b.name);
		});
		li_refer.Sort(delegate(Transform a, Transform b){
			return a.name.CompareTo(b.name);
		});
		#endregion

		for(int i = 0; i < dest.childCount; i++){
			copy_c(li_dest[i], li_refer[i]);
		}
	}

}
