/*
 * Marker component with no members that GUIParent.GetLabel looks up by object name.
 */
using UnityEngine;

[RequireComponent(typeof(GUIObject))]
public class GUILabel : MonoBehaviour
{
}
