/*
 * Holds a free-text note editable in the Inspector; it does nothing else.
 */
using UnityEngine;

public class _Comment : MonoBehaviour {
	public string comment_0 = "Please Input a comment.";
}
