/*
 * Runs the item lottery panel. On Start and on each OnEnable it captures the panel's on-screen
 * position once and parks the panel off-screen to the left. MoveForAppear starts AppearFlow, which
 * slides the panel in, spins through random items, draws the real gift from m_ratioTable and
 * grants it through ItemBuyManager. AppearFlow then slides the panel out with HideFlow and
 * deactivates this object. ScaleEffect is restarted by name for each displayed item, so only one
 * scale animation drives the child panel.
 */
using UnityEngine;
using System.Collections;
using P31RestKit;

public class Item_window_action : MonoBehaviour
{
	/// <summary>
	/// 抽選を表すクラス.
	/// 
	/// itemに指定されたアイテムを付与する時、
	/// ratio(0～100)に指定された確率で付与を決定する
	/// </summary>
	[System.Serializable]
	public class RateTable
	{
		public SkillGift	item;
		public int			ratio;
	}

	/// <summary>
	/// アイテムが表示されている枠.
	/// </summary>
	public ItemPanel m_itemPanel;
	private int m_save;

	private float m_saveTime;
	/// <summary>
	/// アイテム枠がスクリーン内に入ってくる時間.
	/// </summary>
	public float m_appearance_time				= 1.0f;
	/// <summary>
	/// アイテム枠がスクリーン内にある時の座標.
	/// </summary>
	private Vector3 m_refPosition				= Vector3.zero;
	/// <summary>
	/// アイテム枠の子オブジェクトの元サイズ.
	/// </summary>
	private Vector3 m_refScale					= Vector3.zero;

	private SkillGift m_displayItem				= SkillGift.NONE;
	/// <summary>
	/// アイテム枠の子オブジェクトに掛かるエフェクトの間隔.
	/// </summary>
	private float scaletime_ScaleEffect			= 0.0f;
	/// <summary>
	/// 抽選の表.
	/// </summary>
	public RateTable[] m_ratioTable				= new RateTable[1];
	/// <summary>
	/// アイテム枠の子オブジェクトに掛かるエフェクトの開始サイズ.
	/// </summary>
	private float m_startScale					= 0.1f;
	/// <summary>
	/// アイテム枠の子オブジェクトに掛かるエフェクトの終了サイズ.
	/// </summary>
	private float m_goalScale					= 1.3f;

	void Start()
	{
		CheckOrginal();
	}
	
	void OnEnable()
	{
		CheckOrginal();
	}

	/// <summary>
	/// アイテムパネルの初期化.
	/// </summary>
	private void CheckOrginal()
	{
		// 各パラメータの取得が出来ていないのなら取得する
		if( m_refScale == Vector3.zero )
		{
			// A zero m_refScale marks the reference values as not yet captured, so this block runs
			// only on the first call. The values are written back to the transform.
			m_refPosition	= new Vector3( ca.Width( transform.position.x ), ca.Hight( transform.position.y ), transform.position.z );
			m_refScale		= new Vector3( ca.Width( transform.localScale.x ), ca.Hight( transform.localScale.y ), transform.localScale.z );
			
			// 取得した値を再代入
			transform.localScale	= m_refScale;
			transform.position		= m_refPosition;
		}

		// アイテムパネルの子オブジェクトを一旦非表示にしておく
		m_itemPanel.gameObject.active	= false;

		// アイテムパネルを画面外へ持って行く
		Hide();
	}
	
    /// <summary>
    /// This context-menu action puts the panel back at its captured on-screen position.
    /// </summary>
    [ContextMenu("Reset")]
    public void Reset()
    {
        this.transform.position = m_refPosition;
    }

	[ContextMenu("Hide")]
	/// <summary>
	/// アイテムパネルを画面外へ持って行く.
	/// </summary>
	public void Hide()
	{
		// HideFlow ends at this same x, so a panel hidden here and one flicked out rest at the
		// same spot.
		transform.position = new Vector3(
			ca.Screen_TopLeft().x - renderer.bounds.size.x,
			transform.position.y,
			transform.position.z
		);
	}

	[ContextMenu("Move for Appearance")]
	public void MoveForAppear()
	{
		StartCoroutine( AppearFlow() );
	}
	/// <summary>
	/// アイテムパネルを画面外から画面内へ登場させる.
	/// </summary>
	/// <returns>
	/// The flow.
	/// </returns>
	private IEnumerator AppearFlow()
	{
		// アイテムパネルの子オブジェクトを一旦非表示にしておく
		m_itemPanel.gameObject.active	= false;

		float start_x	= transform.position.x;	
        float goal_x	= m_refPosition.x;
		// Constant speed makes the slide take about m_appearance_time seconds. From x -5 to 3 over
		// 1.0 s gives 8 units per second, about 0.13 per frame at 60 fps.
		float velocity	= ( goal_x - start_x ) / m_appearance_time;
		float x			= start_x;
		while( ca.checkRange( start_x, goal_x, x ) )
		{
			transform.position = new Vector3(
				x,
				transform.position.y,
				transform.position.z
			);
			yield return new WaitForEndOfFrame();
		
			x += velocity * Time.deltaTime;
		}
		// Snaps to goal_x after the loop, so the panel ends exactly on it whatever the last step
		// was.
		transform.position = new Vector3(
			goal_x,
			transform.position.y,
			transform.position.z
		);
		yield return new WaitForEndOfFrame();

		// アイテムパネルの子オブジェクトの表示
		m_itemPanel.gameObject.active	= true;
		yield return new WaitForEndOfFrame();

		// 空打ちアニメーション.
		for( int i=0; i < 20; i++ )
		{
			// Twenty spins of 0.2 s give about four seconds of random items before the real draw.
			float wait	= 0.2f;
			UpdateDisplay( wait );
			yield return new WaitForSeconds( wait );
		}
		// The draw happens only after the spin, and the drawn item stays on show for 1.5 s before
		// it is granted.
		SkillGift gift	= GetSkillGiftByRatio();
		UpdateDisplay( 0.5f, gift );

		// アニメーションの後、アイテムパネルを隠す.

		yield return new WaitForSeconds( 1.5f );

		// The gift is granted before HideFlow, so the count is written even if this object is
		// disabled during the slide-out, which would stop its coroutines.
		Bestow( gift );

		yield return StartCoroutine( HideFlow() );

		// アイテムパネルの子オブジェクトを非表示
		m_itemPanel.gameObject.active	= false;
		// Deactivating the object ends this flow. Because OnEnable re-runs CheckOrginal, the next
		// activation starts off-screen with the panel hidden.
		gameObject.active	= false;
	}

	[ContextMenu("Move for Hide")]
	/// <summary>
	/// アイテムパネルを画面内から画面外へ、フリックアウトさせる。
	/// </summary>
	public void MoveForHide()
	{
		StartCoroutine( HideFlow() );
	}

	/// <summary>
	/// アイテムパネルを画面内から画面外へ、フリックアウトさせる。
	/// </summary>
	/// <returns>
	/// The flow.
	/// </returns>
    private IEnumerator HideFlow()
    {
		// HideFlow always starts from the captured on-screen x, not from the current position, and
		// it ends at Hide's off-screen x.
		float goal_x	= ca.Screen_TopLeft().x - renderer.bounds.size.x;
		float start_x	= m_refPosition.x;
		float velocity	= ( goal_x - start_x ) / m_appearance_time;
		float x			= start_x;
		while( ca.checkRange( start_x, goal_x, x ) ) {
			transform.position = new Vector3(
				x,
				transform.position.y,
				transform.position.z
			);
			yield return new WaitForEndOfFrame();
		
			x += velocity * Time.deltaTime;
		}
		transform.position = new Vector3(
			goal_x,
			transform.position.y,
			transform.position.z
		);
    }

	/// <summary>
	/// アイテムの抽選を行う.
	/// </summary>
	/// <returns>
	/// <c>SkillGift</c>当選を記録
	/// </returns>
	private SkillGift GetSkillGiftByRatio()
	{
		// サイコロを振って
		int rnd	= Random.Range( 0, 100 );
		// Each row covers a cumulative range of rnd, 0 to 99. Ratios 30 and 50 give the first row
		// for 0 to 29, the second for 30 to 79 and NONE for 80 to 99. Rows past a running total of
		// 100 are never drawn.
		int sum	= 0;
		// サイコロの目の番号に該当するアイテムを付与する.
		// スケールや確率が変更されてもトレース出来るように、０から逆算で計算するようにしている
		foreach( RateTable table in m_ratioTable )
		{
			sum	+= table.ratio;
			if( rnd < sum )
			{
				return table.item;
			}
		}
		return SkillGift.NONE;
	}

	/// <summary>
	/// アイテムの表示を更新する.
	/// </summary>
	/// <param name="scaletime">Scaletime.</param>
	/// <param name="item">Item.</param>
	private void UpdateDisplay( float scaletime, SkillGift item=SkillGift.NONE )
	{
		// アイテムが指定されていない場合は適当なアイテムを表示してスケールエフェクトを掛ける
		if( item != SkillGift.NONE )
		{
			m_displayItem		= item;
			m_itemPanel.m_item	= m_displayItem;
			m_itemPanel.DisplayItem();
		}
		else
		{
			// The spin picks rows uniformly and ignores ratio, so any listed item can flash by.
			int index			= Random.Range( 0, m_ratioTable.Length );
			m_displayItem		= m_ratioTable[ index ].item;
			m_itemPanel.m_item	= m_displayItem;
			m_itemPanel.DisplayItem();
		}
		// スケールエフェクトの開始
		StopCoroutine("ScaleEffect");
		// StopCoroutine by name only stops coroutines that were started by name, hence the string
		// StartCoroutine. The duration goes through this field because the coroutine takes no
		// argument.
		scaletime_ScaleEffect = scaletime;
		StartCoroutine("ScaleEffect");
	}

	/// <summary>
	/// アイテムの子オブジェクトに掛かるスケールエフェクト.
	/// </summary>
	/// <returns>
	/// The effect.
	/// </returns>
	private IEnumerator ScaleEffect()
	{
		// Scale rises from 0.1 toward 1.3 over scaletime_ScaleEffect seconds: 0.2 s gives 6 per
		// second, and 0.5 s gives 2.4.
		float velocity	= ( m_goalScale - m_startScale ) / scaletime_ScaleEffect;
		float scale		= m_startScale;
		while( ca.checkRange( m_startScale, m_goalScale, scale ) )
		{
			m_itemPanel.transform.localScale	= Vector3.one * scale;
			yield return new WaitForEndOfFrame();
		
			scale += velocity * Time.deltaTime;
		}
	}

	/// <summary>
	/// 当選したスキルを獲得する.
	/// </summary>
	/// <param name="gift">当選したスキル.</param>
	private void Bestow( SkillGift gift )
	{
		// Each gift adds one to the matching PlayerSkill count; NONE and unlisted gifts add
		// nothing.
		switch( gift )
		{
			case SkillGift.CONTINUE:
				// コンティニュースキルは使用回数が増える以外の効果はなし.
				ItemBuyManager.AddNumToItem( PlayerSkill.CONTIUNE, 1 );
				break;
			
			case SkillGift.DASH:
				ItemBuyManager.AddNumToItem( PlayerSkill.DASHSPEEDUP, 1 );
				break;
			
			case SkillGift.FREETURN:
				ItemBuyManager.AddNumToItem( PlayerSkill.FREETURN, 1 );
				break;
			
			case SkillGift.SLOWSKILL:
				ItemBuyManager.AddNumToItem( PlayerSkill.SLOW, 1 );
				break;
		}
	}

}
