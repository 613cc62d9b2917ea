/*
 * Holds the animation clips that GUIButton.Init adds to a button's Animation.
 */
using UnityEngine;

public class GUIButtonAnimationAsset : MonoBehaviour
{
	public AnimationClip[] clips;
}
