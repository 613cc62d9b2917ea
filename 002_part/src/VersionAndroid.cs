/*
 * Holds the Android version string in a static, writable field.
 */
using UnityEngine;

public class VersionAndroid {
    public static string Version = "3.01";
}
