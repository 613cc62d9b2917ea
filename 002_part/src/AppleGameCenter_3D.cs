/*
 * Finds the root AppleGameCenter object at start and runs its RegisterLengthToRun coroutine on
 * this component, passing either a length with bGoal false or a time with bGoal true.
 */
using UnityEngine;

public class AppleGameCenter_3D : MonoBehaviour
{
    AppleGameCenter m_gc;

	// Use this for initialization
	void Start ()
    {
        GameObject o = GameObject.Find("/AppleGameCenter");
        if (o) m_gc = o.GetComponent<AppleGameCenter>();
    }

    public void RegisterLength(string courseName, int len)
    {
        // Unity's object test is false both when the lookup failed and after the target was
        // destroyed, so the call is then skipped.
        if (m_gc)
        {
            StartCoroutine(m_gc.RegisterLengthToRun(courseName, len, 0, false));
        }
    }


    internal void RegisterTime(string courseName, float time)
    {
        if (m_gc)
        {
            StartCoroutine(m_gc.RegisterLengthToRun(courseName, 0, time, true));
        }
    }
}
