/*
 * Adds each run's distance to the saved total, converts that distance to distance points at a
 * caller-given rate, and lets callers read, spend or overwrite the point balance. All storage goes
 * through G.UserInfoManager. Only RecordNewLength checks it for null.
 */
using UnityEngine;

public class DistancePointManager {
    public static void RecordNewLength(int len, float exchangeRato, out int earnedPoints) {
        earnedPoints = 0;
        
        // A negative length leaves earnedPoints at 0 and saves nothing.
        if (len < 0) {
            Debug.LogError("Unexpected");
            return;
        }
        
        // Nothing is recorded before UserInfoManager.Awake has registered the instance.
        if (G.UserInfoManager == null) {
            return;
        }

        int tdis = G.UserInfoManager.GetTotalDistance();
        int update_tdis = tdis + len;
        G.UserInfoManager.SetTotalDistance(update_tdis);

        // The cast truncates: len 125 at rate 0.5 gives 62 points.
        earnedPoints = (int)(len * exchangeRato);

        // ポイント記録を更新する
        int dpt = G.UserInfoManager.GetDistancePoint();
        int update_dpt = dpt + earnedPoints;
        G.UserInfoManager.SetDistancePoint(update_dpt);
    }

    public static int GetDistancePoint() {
        return G.UserInfoManager.GetDistancePoint();
    }

    public static void WithdrawDistancePoint(int point) {
        int dpt =G.UserInfoManager.GetDistancePoint();
        int update_dpt = dpt - point;
        // A result below zero is logged but still written.
        if (update_dpt < 0) {
            Debug.LogError("Unexpected");
        }
        G.UserInfoManager.SetDistancePoint(update_dpt);
    }

    public static void SetDistancePoint(int point) {
        G.UserInfoManager.SetDistancePoint(point);
    }
}
