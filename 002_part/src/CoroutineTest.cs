/*
 * Starts a coroutine by name that prints every frame, then stops it by that same name one second
 * later.
 */
using UnityEngine;
using System.Collections;

public class CoroutineTest : MonoBehaviour {

	IEnumerator Start(){
		StartCoroutine("DoSomething", 2.0f);
		yield return new WaitForSeconds(1);
		StopCoroutine("DoSomething");
	}
	IEnumerator DoSomething(float someParameter){
		while (true){
			print("DoSomething Loop " + Time.realtimeSinceStartup);
			yield return null;
		}
	}
}
