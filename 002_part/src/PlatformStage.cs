/*
 * PlatformStage keeps a ring of 2 × numofStages PlatformStageSet objects, each holding one
 * CloneBase per part kind, addressed by ever-growing indices taken modulo the ring size. Indices
 * from m_oldest_index up to, not including, m_next_index are the live stages: GetNextStage adds
 * one at the front and CleanOldStage restores and drops the oldest. CheckPlayer finds the platform
 * holding the player and totals the running distance behind and ahead of it; PlatformWatchPlayer
 * uses those totals each frame to ask PlatformManager for a new platform or to clear the oldest.
 * Prepare must run first, and live stages must not outnumber the slots or a live slot is reused.
 */
using UnityEngine;

/// <summary>
/// PlatformManagerの共通性を持つクラス
/// </summary>
public class PlatformManagerCmn : MonoBehaviour
{

}

/// <summary>
/// プレイヤーが走破した物をかき集めておけば楽かも
/// </summary>
public class PlatformStage : MonoBehaviour
{
    public int m_next_index;       // platform内の次に使われるstage数値を管理
    public int m_oldest_index;     // platform内の現在最も古いstage数値
    /// <summary>
    /// Replaced by Prepare; GetObj divides by it.
    /// </summary>
    private int m_number_of_objs = 20; // 管理するオブジェクト数(Stage*2)

    /// <summary>stage単位管理テーブル(platform,enemy,item,fanuel他まとめて)</summary>
    private PlatformStageSet[] m_StageSets;

    /// <summary>プレイヤーが含まれるステージのstage情報リスト</summary>
    private PlatformStageSet[] m_current;
    /// <summary>デバッグ確認用プレイヤーが含まれてるプラットフォーム</summary>
    public GameObject dbg_current_platform;

    /// <summary>
    /// 配置物準備
    /// 途中でステージ数が変更されても影響が出ないように細かめにstageを管理する
    /// </summary>
    public void Prepare(int numofStages)
    {
        m_number_of_objs = numofStages * 2;
        GameObject[] go = new GameObject[m_number_of_objs];
        for (int i = 0; i < m_number_of_objs; ++i)
        {
            go[i] = new GameObject();
            go[i].transform.parent = transform;
            go[i].AddComponent<PlatformStageSet>();
        }
        // Collected from the children, so GetObj reaches the slots in hierarchy order.
        m_StageSets = transform.GetComponentsInChildren<PlatformStageSet>();
    }

    /// <summary>
    /// マネージャー情報取得
    /// </summary>
    public PlatformStageSet GetObj(int num)
    {
        // The index must not be negative; with 20 slots index 1003 maps to slot 3, and 1023 to the
        // same slot.
        return m_StageSets[num % m_number_of_objs];
    }

    /// <summary>
    /// Hands out the slot for m_next_index, names it after that index and clears the cached live
    /// list so CheckPlayer rebuilds it.
    /// </summary>
    public PlatformStageSet GetNextStage()
    {
        int current_index = m_next_index;
        m_next_index++;

        PlatformStageSet pss = GetObj(current_index);
        pss.name = current_index.ToString();

        // プレイヤーステージチェッカー更新
        m_current = null;

        return pss;
    }

    /// <summary>
    /// 次に削除する(初期化)オブジェクトを確認
    /// </summary>
    /// <returns></returns>
    private PlatformStageSet GetOldestStage()
    {
        return GetObj(m_oldest_index);
    }

    /// <summary>
    /// Each live platform's bounds are tested, and the player is taken to stand at the middle of
    /// the one containing them. Platforms before it count as behind and those after as ahead, e.g.
    /// live platforms of 40, 60 and 50 with the player in the second add 40 + 30 = 70 to
    /// len_backward and set len_forward to 30 + 50 = 80. len_backward is added to the caller's
    /// value, while len_forward is overwritten at the hit and then added to.
    /// </summary>
    public void CheckPlayer(Vector3 playerPos, ref float len_forward, ref float len_backward)
    {
        // 前提条件(タイル数とposはワールド上の配置)
        // +x方向に移動している場合を想定

        // 念のためnanをセットしておく
        float distance = float.NaN;
        // The cached list is rebuilt only after GetNextStage or CleanOldStage has cleared it.
        if (m_current == null)
        {
            int numbers = m_next_index - m_oldest_index;
            m_current = new PlatformStageSet[numbers];
            for (int i = 0, j = m_oldest_index; j < m_next_index; i++, j++)
            {
                m_current[i] = GetObj(j);
            }
        }

        foreach (PlatformStageSet n in m_current)
        {
            n.isInPlayer = false;

            PlatformBase p = n.platform.GetPlatformBase();
            Bounds b = p.GetBounds();
            if (b.Contains(playerPos))
            {
                n.isInPlayer = true;

                // If several platforms contain the player, the last one sets distance, while the
                // first is the one counted as the hit below.
                distance = n.platform.GetPlatformBase().m_runningDistance / 2;
                dbg_current_platform = p.gameObject;
            }
        }

        // If no platform contains the player, distance stays NaN, every length goes to
        // len_backward and len_forward is left as passed in.
        bool found_player = false;
        foreach (PlatformStageSet n in m_current)
        {
            if (found_player == false)
            {
                if (n.isInPlayer)
                {
                    //当たり
                    len_backward += distance;
                    len_forward = n.platform.GetPlatformBase().m_runningDistance - distance;
                    found_player = true;
                }
                else
                {
                    //当たっていない間
                    len_backward += n.platform.GetPlatformBase().m_runningDistance;
                }
            }
            else
            {
                //当たった後
                len_forward += n.platform.GetPlatformBase().m_runningDistance;
            }
        }
    }

    /// <summary>
    /// 各オブジェクトが当該エリア内にいるかどうかのチェック
    /// </summary>
    public void CheckInBounds()
    {
        // Does nothing while the cache is cleared, until the next CheckPlayer rebuilds it.
        if (m_current != null)
        {
            foreach (PlatformStageSet pss in m_current)
            {
                CheckInBoundsSub(pss.npc);
                CheckInBoundsSub(pss.item);
                CheckInBoundsSub(pss.groud_l);
                CheckInBoundsSub(pss.groud_r);
                CheckInBoundsSub(pss.groudItem_l);
                CheckInBoundsSub(pss.groudItem_r);
            }
        }
    }

    /// <summary>
    /// 指定した箱の中に存在してるかどうか判定する
    /// </summary>
    private void CheckInBoundsSub(CloneBase cb)
    {
        if (cb == null)
        {
            return;
        }
        // A part is activated or deactivated only when its state differs from whether it lies
        // inside G.V.ItemValidRange.
        bool in_range = G.V.ItemValidRange.bounds.Contains(cb.transform.position);
        if (cb.isActive != in_range)
        {
            //状態が異なる場合
            if (in_range)
            {
                cb.Activate();
            }
            else
            {
                cb.Deactivate();
            }
        }
    }

    //--------------------------------------------------------
    // 古いオブジェクトのクリア
    //--------------------------------------------------------
    internal void CleanOldStage()
    {
        // The slot leaves the live window before its parts are restored; the cache is cleared so
        // the next CheckPlayer omits it.
        int current_index = m_oldest_index;
        m_oldest_index++;
        PlatformStageSet pss = GetObj(current_index);
        pss.name += "x";
        CleanStage(pss);
        m_current = null;
    }

    private static void CleanStage(PlatformStageSet pss)
    {
        if (pss.platform == null)
        {
            Debug.LogError("pss.platform==null");
        }
        pss.platform.RestoreWithDeactivation();
        if (pss.item) pss.item.RestoreWithDeactivation();
        if (pss.npc) pss.npc.RestoreWithDeactivation();
        if (pss.groud_r) pss.groud_r.RestoreWithDeactivation();
        if (pss.groud_l) pss.groud_l.RestoreWithDeactivation();
        if (pss.groudItem_r) pss.groudItem_r.RestoreWithDeactivation();
        if (pss.groudItem_l) pss.groudItem_l.RestoreWithDeactivation();
        // The slot is used again for a later stage, which may get no copy for a part.
        System.Array.Clear(pss.list, 0, pss.list.Length);
    }

    [ContextMenu("Reset Start")]
    public void Restart()
    {
        // 保持しているのをクリア
        for (int i = m_oldest_index; i < m_next_index; ++i)
        {
            PlatformStageSet pss = GetObj(i);
            CleanStage(pss);
        }
        // Both indices are set equal, so the live window is empty and the next GetNextStage
        // returns index 1000.
        m_next_index = 1000;
        m_oldest_index = 1000;
        m_current = null;
    }
}

/// <summary>
/// Each property reads or writes one entry of list by LevelCmn.partEnum, so clearing list empties
/// every property at once.
/// </summary>
public class PlatformStageSet : MonoBehaviour
{
    public bool isInPlayer;

    public CloneBase[] list = new CloneBase[(int)LevelCmn.partEnum.NUM];

    public CloneBase platform
    {
        get { return list[(int)LevelCmn.partEnum.PLATFORM]; }
        set { list[(int)LevelCmn.partEnum.PLATFORM] = value; }
    }
    public CloneBase item
    {
        get { return list[(int)LevelCmn.partEnum.ITEM]; }
        set { list[(int)LevelCmn.partEnum.ITEM] = value; }
    }
    public CloneBase npc
    {
        get { return list[(int)LevelCmn.partEnum.NPC]; }
        set { list[(int)LevelCmn.partEnum.NPC] = value; }
    }
    public CloneBase groud_r
    {
        get { return list[(int)LevelCmn.partEnum.GROUND_R]; }
        set { list[(int)LevelCmn.partEnum.GROUND_R] = value; }
    }
    public CloneBase groud_l
    {
        get { return list[(int)LevelCmn.partEnum.GROUND_L]; }
        set { list[(int)LevelCmn.partEnum.GROUND_L] = value; }
    }
    public CloneBase groudItem_r
    {
        get { return list[(int)LevelCmn.partEnum.GROUND_ITEM_R]; }
        set { list[(int)LevelCmn.partEnum.GROUND_ITEM_R] = value; }
    }
    public CloneBase groudItem_l
    {
        get { return list[(int)LevelCmn.partEnum.GROUND_ITEM_L]; }
        set { list[(int)LevelCmn.partEnum.GROUND_ITEM_L] = value; }
    }
}



/// <summary>
/// プレイヤーの位置を追いかけてその過去座標を探る
/// プレイヤー位置より指定数％分、manager_errorから進んだ方向(growdirection)に前にある座標
/// プレイヤー位置より指定数％分、manager_errorから後退する方向(-growdirection)に後ろにある座標
/// その間のマネージャーを起動する
/// それ以外はマネージャー削除対象とする
/// ・削除対象数
/// ・監視数
/// ・プラットフォーム単位で監視する
/// ・配置単位で監視する
/// </summary>
public class PlatformWatchPlayer : MonoBehaviour
{
    public Transform m_playerObj;

    // デバッグ用
    public float dbg_output_forwardlen;
    public float dbg_output_backwardlen;
    // 前準備まわり
    public float m_ForwardLen = 100;
    /// <summary>
    /// Thresholds in the units of m_runningDistance: a platform is requested when less than
    /// m_ForwardLen lies ahead, and the oldest is cleared when more than m_BackwardLen lies behind.
    /// </summary>
    public float m_BackwardLen = 80;

    //================================================================
    // Update
    //================================================================
    [ContextMenu("Reset Start")]
    public void ResetStart()
    {
        m_playerObj = G.V.ExitMan.transform;
    }

    /// <summary>
    /// The lengths are recomputed from zero each frame once PlatformManager reports m_start_done;
    /// at most one platform is added and one cleared per frame, e.g. 80 ahead with the default 100
    /// requests one more.
    /// </summary>
    void Update()
    {
        if (m_playerObj == null)
        {
            m_playerObj = G.V.ExitMan.transform;
        }

        if (G.V && G.V.PlatformManager && G.V.PlatformManager.m_start_done)
        {
            float forwardLen = 0;
            float backwardLen = 0;

            G.V.PlatformStage.CheckPlayer(m_playerObj.position, ref forwardLen, ref backwardLen);

            if (forwardLen < m_ForwardLen)
            {
                G.V.PlatformManager.SetComingPlatform();
            }
            if (backwardLen > m_BackwardLen)
            {
                G.V.PlatformManager.ClearOldestPlatform();
            }
            dbg_output_forwardlen = forwardLen;
            dbg_output_backwardlen = backwardLen;
        }
    }
}
