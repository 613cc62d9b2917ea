/*
 * Runs the player character's body: ExitMan shows or hides its skinned mesh, sorts trigger
 * contacts into item, NPC, death and trash-can handling, blinks the mesh by coroutine and clamps
 * its local x each frame. ExitManAttachItem puts a copy of a prefab in place of the "Pelvis_Ori"
 * node and has ExitMan fetch its renderer again. ExitManChangeManager, whenever it is enabled,
 * loads the object named by G.dlcPlayerCostume from the asset bundles, swaps it in through
 * ExitManAttachItem and 0.1 seconds later passes the result to CostumeSkillWork.SetCostumePlay.
 * The renderer is cached, so after any swap ReconfigSkin must run before showing, hiding or
 * blinking.
 */
using UnityEngine;
using System.Collections;

// ※ RequireComponentなので、左記を付けたオブジェクトに自動的にComponentを付加してくれる。
[RequireComponent(typeof(CharacterController))]
public class ExitMan : MonoBehaviour
{
    /// <summary>
    /// Set in Start only when G.V exists; the item, NPC and trash-can branches of OnTriggerEnter
    /// call it.
    /// </summary>
    PlayerItemWork m_playerItemWork;
    SkinnedMeshRenderer m_skinedMeshRender;
    //------------------------------------------------
    // インスペクタ調整用

    // 点滅表示時間
    public float m_blink_show_time = 0.05f;
    // 非表示時間
    public float m_blink_hide_time = 0.1f;


    // Use this for initialization
    void Start()
    {
        if (G.V)
        {
            m_playerItemWork = G.V.Player.GetComponent<PlayerItemWork>();
        }
        ReconfigSkin();
        EnableRenderAndCollision();
    }

    /// <summary>
    /// 差し替え後は再取得する必要がある
    /// </summary>
    public void ReconfigSkin()
    {
        m_skinedMeshRender = GetComponentInChildren<SkinnedMeshRenderer>();
    }

    /// <summary>
    /// Only the renderer's enabled flag changes; these two methods touch no collider.
    /// </summary>
    public void EnableRenderAndCollision()
    {
        m_skinedMeshRender.enabled = true;
    }

    public void DisableRenderAndCollision()
    {
        m_skinedMeshRender.enabled = false;
    }

    /// <summary>
    /// Checks run in a fixed order and the first match wins: tag "Item", tag "MobNPC", a tag
    /// containing "Death", a tag containing "MustDie", then a name starting with "G_". An item hit
    /// passes the parent of the collider's object, not the object itself.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Item")
        {
            m_playerItemWork.OnTriggerItem(other.gameObject.transform.parent.gameObject);
        }
        else
            if (other.tag == "MobNPC")
            {
                m_playerItemWork.OnTriggerNPC(other.gameObject);
            }
            else
                if (other.tag.Contains("Death"))
                {
                    S.Log("ExitMan in the death area \n" + ca.GetGameObjectInfo(other.gameObject));
                    G.V.CauseOfDeath = other.tag;

                    // In a death area while dashing the player drops back to RUN instead of dying,
                    // though CauseOfDeath is still overwritten with the tag.
                    if (G.V.CurrentBehviorType == playerBehavior.DASH)
                    {
                        G.V.PlayerManager.RequestBehavior(playerBehavior.RUN);
                    }
                    else
                    {
                        G.V.PlayerManager.RequestBehavior_Death();
                    }
                }
                else
                    if (other.tag.Contains("MustDie"))
                    {
                        G.V.CauseOfDeath = other.tag;
                        G.V.PlayerManager.RequestBehavior(playerBehavior.DEATH);
                    }
                    else
                        if (other.name[0] == 'G' && other.name[1] == '_')
                        {
                            if (G.V.CurrentBehviorType == playerBehavior.WEAKEN)
                            {//ダメージを受けているとき
                                m_playerItemWork.OnTriggerTrashCan(other.gameObject);
                            }
                        }
    }

    //-----------------------------------------
    // 点滅テスト用
    public void TestStartBlink()
    {
        // Started by name so that TestStopBlink can stop it by the same name.
        StartCoroutine("BlinkStart_Flow");
    }

    /// <summary>
    /// Repeats until stopped: hidden for m_blink_hide_time, then shown for m_blink_show_time, 0.15
    /// seconds a cycle with the defaults.
    /// </summary>
    IEnumerator BlinkStart_Flow()
    {
        while (true)
        {
            m_skinedMeshRender.enabled = false;
            yield return new WaitForSeconds(m_blink_hide_time);
            m_skinedMeshRender.enabled = true;
            yield return new WaitForSeconds(m_blink_show_time);
        }
    }
    public void TestStopBlink()
    {
        StopCoroutine("BlinkStart_Flow");
        m_skinedMeshRender.enabled = true;
    }

    public void KickBlink(float time)
    {
        StartCoroutine("StartBlink_Flow", time);
    }

    IEnumerator StartBlink_Flow(float time)
    {
        float target_time = Time.time + time;
        // The end time is checked only after a whole hide-and-show cycle, so blinking can run up
        // to one cycle past it; time 0.6 with the default 0.15 second cycle gives about four
        // cycles, then the mesh is left visible.
        while (Time.time < target_time)
        {
            m_skinedMeshRender.enabled = false;
            yield return new WaitForSeconds(m_blink_hide_time);
            m_skinedMeshRender.enabled = true;
            yield return new WaitForSeconds(m_blink_show_time);
        }
        m_skinedMeshRender.enabled = true;
    }

    public void CancelBlink()
    {
        // Stops the coroutine without touching the renderer, so the mesh keeps whatever state it
        // had, possibly hidden.
        StopCoroutine("StartBlink_Flow");
    }

    // Update is called once per frame
    void Update()
    {
        // Keeps local x within -6.5 to 6.5, e.g. 7.2 becomes 6.5.
        float xp = Mathf.Clamp(transform.localPosition.x, -6.5f, 6.5f);
        transform.localPosition = new Vector3(xp, transform.localPosition.y, transform.localPosition.z);
    }
}


/// <summary>
/// ExitManの体にアイテムをくっつける
/// スケルトン構造が同じでアイテムをつける場所が同じであれば有効
/// </summary>
public class ExitManAttachItem : MonoBehaviour
{

	public GameObject m_dlc_Pelvis_Ori;
	public GameObject m_ref_Pelvis_Ori;

	/// <summary>
	/// Puts a copy of the given prefab under the same parent as the current "Pelvis_Ori" node, with
	/// its layer and local position, rotation and scale, then removes the old node.
	/// </summary>
	private void Change(GameObject prefab_Pelvis_Ori)
	{
		GameObject target = ca.Find(this.gameObject, "Pelvis_Ori");
		GameObject target_parent = target.transform.parent.gameObject;

		GameObject kari = (GameObject)Instantiate(prefab_Pelvis_Ori);
		kari.transform.parent = target_parent.transform;
		kari.name = prefab_Pelvis_Ori.name;

		kari.layer = target.layer;
		kari.transform.localPosition = target.transform.localPosition;
		kari.transform.localRotation = target.transform.localRotation;
		kari.transform.localScale = target.transform.localScale;

		// Destroy takes effect at the end of the frame, so the old node still exists during this
		// frame; it is deactivated first, so the renderer lookup after the swap skips it.
		target.SetActiveRecursively(false);
		Destroy(target);
	}

	[ContextMenu("Attach")]
	public void Attach()
	{
		Change(m_dlc_Pelvis_Ori);
		// The renderer is fetched again after the attachment, as after Detach.
		G.V.ExitMan.GetComponent<ExitMan>().ReconfigSkin();
	}

	[ContextMenu("Detach")]
	public void Detach()
	{
		Change(m_ref_Pelvis_Ori);
		G.V.ExitMan.GetComponent<ExitMan>().ReconfigSkin();
	}
}

public class ExitManChangeManager : MonoBehaviour
{
	public GameObject m_ref_Pelvis_Ori;

	/// <summary>
	/// Returns true only when a costume name and the asset bundles are set and the bundle yields an
	/// object; otherwise no skin changes and false is returned.
	/// </summary>
	public bool ChangeCostume()
	{
		S.Log(this.GetType() + ":ChangeCostume >" + G.dlcPlayerCostume);

		if( G.dlcPlayerCostume != null && G.AssetBundles!=null )
		{
			Object dlc = G.AssetBundles.GetDlcObject(G.dlcPlayerCostume);
			if( dlc ){
				S.Log("GetDLC > " + dlc.ToString());
			}

			if( dlc == null){ return false; }

			ChangeSkin(dlc);
			//dlcインスタンスの破棄無視
			return true;
		}
		return false;
	}

	/// <summary>
	/// These editor menu setters store a costume name and swap the skin, always returning true;
	/// they do not call SetCostumePlay, so costume abilities are not reapplied.
	/// </summary>
	[ContextMenu("Ninja")]
	public bool ChangeNinja()
	{
		G.dlcPlayerCostume = dlc_reservedProduct.dlc_ninja.ToString();
		ChangeCostume();
		return true;
	}

	[ContextMenu("Gothic")]
	public bool ChangeGothic()
	{
		G.dlcPlayerCostume = dlc_reservedProduct.dlc_gothiclady.ToString();
		ChangeCostume();
		return true;
	}

	[ContextMenu("Otaku")]
	public bool ChangeOtaku()
	{
		G.dlcPlayerCostume = dlc_reservedProduct.dlc_otaku.ToString();
		ChangeCostume();
		return true;
	}


	[ContextMenu("Mummy")]
	public bool ChangeMummy()
	{
		G.dlcPlayerCostume = dlc_reservedProduct.dlc_mummy.ToString();
		ChangeCostume();
		return true;
	}

	/// <summary>
	/// The loaded object must be a GameObject for the cast to succeed; with no ExitManAttachItem in
	/// the children nothing happens, though ChangeCostume still reports true.
	/// </summary>
	void ChangeSkin( Object o )
	{
		ExitManAttachItem attachItem = GetComponentInChildren<ExitManAttachItem>();
		if(attachItem==null){ return; }
		attachItem.m_ref_Pelvis_Ori = m_ref_Pelvis_Ori;
		attachItem.m_dlc_Pelvis_Ori = (GameObject)o;

		attachItem.gameObject.SetActiveRecursively( false );
		attachItem.Attach();
		attachItem.gameObject.SetActiveRecursively( true );

		attachItem.animation.Play("Start");//表示
	}

	[ContextMenu("Reset")]
	public void Reset()
	{
		ExitManAttachItem attachItem = G.V.ExitMan.GetComponent<ExitManAttachItem>();
		attachItem.m_ref_Pelvis_Ori = m_ref_Pelvis_Ori;

		G.V.ExitMan.SetActiveRecursively( false );
		attachItem.Detach();
		G.V.ExitMan.SetActiveRecursively( true );
	}

	void OnEnable()
	{
		bool isComplete = ChangeCostume();

		// The abilities are set after a 0.1 second delay, following the skin swap; without a
		// costume worn only the earlier costume's are cleared.
		ca.TimerAction( 0.1f, ()=>{
			CostumeSkillWork.SetCostumePlay( isComplete );
			} , this );
	}
}
