/*
 * Holds the iOS version string in a static, writable field.
 */
using UnityEngine;

public class VersionIOS {
    public static string Version = "3.01";
}
