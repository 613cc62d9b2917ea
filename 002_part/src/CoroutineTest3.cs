/*
 * Start does not wait on the coroutine, so the "Before" line prints at once and WaitAndPrint
 * prints two seconds later.
 */
using UnityEngine;
using System.Collections;

public class CoroutineTest3 : MonoBehaviour {
	void Start() {
		print("Starting " + Time.time);
		StartCoroutine(WaitAndPrint(2.0f));
		print("Before WaitAndPrint Finishes " + Time.time);
	}

	IEnumerator WaitAndPrint(float waitTime) {
		yield return new WaitForSeconds(waitTime);
		print("WaitAndPrint " + Time.time);
	}
}
