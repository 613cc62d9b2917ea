/*
 * Start waits on the nested coroutine, so "Done" prints only after WaitAndPrint has waited two
 * seconds and printed.
 */
using UnityEngine;
using System.Collections;

public class CoroutineTest2 : MonoBehaviour {
	IEnumerator Start() {
		print("Starting " + Time.time);
		yield return StartCoroutine(WaitAndPrint(2.0f));
		print("Done " + Time.time);
	}

	IEnumerator WaitAndPrint(float waitTime) {
		yield return new WaitForSeconds(waitTime);
		print("WaitAndPrint " + Time.time);
	}
}
