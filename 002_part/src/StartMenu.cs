/*
 * Holds one static string, LoadSceneFile, reachable without an instance.
 */
using UnityEngine;

public class StartMenu : MonoBehaviour
{
    public static string LoadSceneFile;
}
