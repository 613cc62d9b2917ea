/*
 * Holds five static string parts that IAB_INIT in AC_InAppBilling joins in order from 1 to 5 and
 * Base64-decodes into the billing public key.
 */
using UnityEngine;

public class AC_Key_1 : MonoBehaviour 
{
    public static string key = "YOUR_PUBLIC_KEY_PART_1";
}
public class AC_Key_2 : MonoBehaviour 
{
    public static string key = "YOUR_PUBLIC_KEY_PART_2";
}
public class AC_Key_3 : MonoBehaviour 
{
    public static string key = "YOUR_PUBLIC_KEY_PART_3";
}
public class AC_Key_4 : MonoBehaviour 
{
    public static string key = "YOUR_PUBLIC_KEY_PART_4";
}
public class AC_Key_5 : MonoBehaviour
{
    public static string key = "YOUR_PUBLIC_KEY_PART_5";
}
