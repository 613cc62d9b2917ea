/*
 * Static helpers that show or hide the banner through the global AdMob instance, and only log when
 * none is registered.
 */
using UnityEngine;

public class AdManager : MonoBehaviour 
{
    public static void HideAd()
    {
        if (G.AdMob)
        {
            G.AdMob.Hide();
        }

        S.Log("Hide Advertisement");
    }

    public static void ShowAd()
    {
        if (G.AdMob)
        {
            G.AdMob.Show();
        }

        S.Log("Show Advertisement");
    }
}
