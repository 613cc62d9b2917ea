/*
 * Empty marker component; GUIParent.PauseAndHide collects the objects carrying it to hide and
 * later restore.
 */
using UnityEngine;

public class GUIObject : MonoBehaviour
{
}
