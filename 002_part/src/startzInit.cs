/*
 * When the scene starts, clears G.V, resets the audio, instantiates the client prefab if G.AClient
 * is null, and, if in-app billing exists, starts a coroutine that keeps trying to start the
 * billing service. OnDestroy stops that service. Two private GUI methods draw debug buttons: one
 * set edits stored points and skill item counts and can reload or leave the scene, and the other
 * shows the text in S.s_logGUI.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;

public class startzInit : MonoBehaviour {
    public sz_ItemStand ItemStand;


    public GameObject dbg_ClientSVC_prefab;
    bool m_debugExpand = false;
    public UnityEngine.GUISkin m_skin;

	// Use this for initialization
	void Start () {
        // Clears the S reference that S.Awake publishes as G.V.
        G.V = null;
        if (G.AC_InAppBilling != null) {
            StartCoroutine(StartServices());
        }

        G.AudioReset();
        if (G.AClient == null) {
            GameObject.Instantiate(dbg_ClientSVC_prefab);
        }
    }

    /// <summary>
    /// In the editor on macOS or Windows the coroutine ends at once; on other platforms it calls
    /// StartService every 2 seconds until the service reports that it is available.
    /// </summary>
    private IEnumerator StartServices() {
        if (Application.platform == RuntimePlatform.OSXEditor 
            || Application.platform == RuntimePlatform.WindowsEditor) {
            yield break;
        }

        while (true) {
            // The retry loop also ends as soon as the loaded level index is anything other than 1;
            // for example, if the service becomes available on the third try, StartService has
            // been called three times over about 6 seconds.
            if (Application.loadedLevel != 1) {
                break;
            }

            G.AC_InAppBilling.StartService();
            yield return new WaitForSeconds(2.0f);

            if (G.AC_InAppBilling.IsAvailabeToInAppBillingService()) {
                break;
            }
        }
    }

    /// <summary>
    /// Stops the billing service whenever this object is destroyed and billing exists.
    /// </summary>
    private void OnDestroy() {
        S.Log(GetType().ToString() + ".OnDestroy()");
        if (G.AC_InAppBilling != null) {
            G.AC_InAppBilling.StopService();
        }
    }

    /// <summary>
    /// Each area is 150 by 50 pixels and anchored to the bottom-right corner; each further area
    /// moves 150 pixels left or 50 pixels up.
    /// </summary>
    private void OnGUI_ON() {
        GUILayout.BeginArea(new Rect(Screen.width - 150, Screen.height - 50, 150, 50));
        if (GUILayout.Button("Clr all mem")) {
            PlayerPrefs.DeleteAll();
            Application.LoadLevel(Application.loadedLevel);
            Application.Quit();
        }
        GUILayout.EndArea();

        //////////////////////////////////////////////// Adcc DebugScreen
        GUILayout.BeginArea(new Rect(Screen.width - 300, Screen.height - 50, 150, 50));
        if (G.AClient.IsBusy()) {
            GUILayout.Button("- updateing -");
        } else {
            if (GUILayout.Button("Ap:" + G.AClient.GetUserVal(UserKey.APPDRIVER_POINT))) {
                // If the stored value cannot be parsed, val stays 0, so the new value becomes
                // 1000; a stored value of "250" becomes "1250".
                int val = 0;
                try {
                    val = int.Parse(G.AClient.GetUserVal(UserKey.APPDRIVER_POINT));
                } catch {
                }
                val += 1000;
                StartCoroutine(G.AClient.UpdateServer(UserKey.APPDRIVER_POINT, val.ToString()));
            }
        }
        GUILayout.EndArea();

        GUILayout.BeginArea(new Rect(Screen.width - 450, Screen.height - 50, 150, 50));
        if (GUILayout.Button("DP:" + G.UserInfoManager.GetDistancePoint())) {
            int val = G.UserInfoManager.GetDistancePoint();
            val += 1000;
            G.UserInfoManager.SetDistancePoint(val);
        }
        GUILayout.EndArea();

        GUILayout.BeginArea(new Rect(Screen.width - 300, Screen.height - 100, 150, 50));
        if (G.AClient.IsBusy()) {
            GUILayout.Button("- updateing -");
        } else {
            if (GUILayout.Button("Apd 0")) {
                StartCoroutine(G.AClient.UpdateServer(UserKey.APPDRIVER_POINT, "0"));
            }
        }
        GUILayout.EndArea();

        GUILayout.BeginArea(new Rect(Screen.width - 450, Screen.height - 100, 150, 50));
        if (GUILayout.Button("DP 0")) {
            G.UserInfoManager.SetDistancePoint(0);
        }
        GUILayout.EndArea();

        GUILayout.BeginArea(new Rect(Screen.width - 600, Screen.height - 50, 150, 50));
        GUILayout.Button("ID:" + G.UserInfoManager.GetUserID());
        GUILayout.EndArea();

        // Draws one row per skill, counted up from the bottom: index 0 is at the screen height
        // minus 100, and each next index is 50 higher. The wide button adds 10 items and the "0"
        // button resets the count.
        Action<PlayerSkill, int, string> add = (PlayerSkill skill, int index, string title) => {
            GUILayout.BeginArea(new Rect(0, Screen.height - 50 * (index + 2), 100, 50));
            if (GUILayout.Button(title + ":" + ItemBuyManager.GetNumOfItem(skill))) {
                ItemBuyManager.AddNumToItem(skill, 10);
            }

            GUILayout.EndArea();

            GUILayout.BeginArea(new Rect(100, Screen.height - 50 * (index + 2), 50, 50));
            if (GUILayout.Button("0")) {
                ItemBuyManager.ResetItem(skill);
            }
            GUILayout.EndArea();
        };

        add(PlayerSkill.CONTIUNE, 0, "CONT");
        add(PlayerSkill.DASHSPEEDUP, 1, "DASH");
        add(PlayerSkill.FREETURN, 2, "TURN");
        add(PlayerSkill.SLOW, 3, "SLOW");

        GUILayout.BeginArea(new Rect(Screen.width - 150, Screen.height - 200, 150, 50));
        if (GUILayout.Button("Html")) {
            Application.LoadLevel("html");
        }
        GUILayout.EndArea();
    }

    /// <summary>
    /// Draws the log buffer only when it holds text.
    /// </summary>
    private void OnGUI_LOG() {
        if (S.s_logGUI != null && S.s_logGUI.Length > 0) {
            GUILayout.Button(S.s_logGUI);
        }
    }
}
