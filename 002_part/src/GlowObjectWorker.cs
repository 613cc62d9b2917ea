/*
 * Drives a glow effect by setting the "_Alpha2" float of the object's renderer material to 1 for
 * on and 0 for off.
 */
using UnityEngine;
using System.Collections;

public class GlowObjectWorker
{
    public static void GlowOnce(MonoBehaviour mono)
    {
        mono.StartCoroutine(GlowOnceFlow(mono));
    }

    public static IEnumerator GlowOnceFlow(MonoBehaviour mono)
    {
        mono.renderer.material.SetFloat("_Alpha2", 1.0f);
        // After 0.8 seconds the value drops back to 0, which also undoes a GlowEver called during
        // the wait.
        yield return new WaitForSeconds(0.8f);
        mono.renderer.material.SetFloat("_Alpha2", 0.0f);
    }

    internal static void GlowEver(MonoBehaviour mono)
    {
        mono.renderer.material.SetFloat("_Alpha2", 1.0f);
    }

    internal static void UnglowEver(MonoBehaviour mono)
    {
        mono.renderer.material.SetFloat("_Alpha2", 0.0f);
    }
}
