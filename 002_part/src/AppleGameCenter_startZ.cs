/*
 * Holds a Game Center reference and a GUI skin, and has no methods.
 */
using UnityEngine;

public class AppleGameCenter_startZ : MonoBehaviour
{
    AppleGameCenter m_gc;

    public GUISkin m_skin;
}
