using UnityEngine;

/// <summary>
/// GameObject extension methods, the same as ca.ActivateAll and ca.DeactivateAll.
/// </summary>
public static class Extensions {
	public static void ActivateAll(this GameObject obj){
		ca.ActivateAll(obj);
	}
	public static void DeactivateAll(this GameObject obj){
		ca.DeactivateAll(obj);
	}
}
