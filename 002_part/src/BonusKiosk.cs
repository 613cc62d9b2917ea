/*
 * Drives a kiosk that, with a set chance each time it is enabled, drops one bonus item for the
 * player. When the player comes within range on the z axis, the kiosk waits for an animation time,
 * takes a pooled item, places it above itself and lowers it to a fixed height. The item goes back
 * to the pool once it falls behind the game camera's near plane. Tuning comes from the shared
 * BonusCmn on G.V, and the dbg_ fields mirror state for inspection.
 */
using System;
using UnityEngine;

public class BonusKiosk : MonoBehaviour
{
	public bool				m_doesSheGivegAway;

	ca.enhancedObject		m_itemObject	=	null;
	public	GameObject	dbg_itemObject	=	null;

	//----------------------------------------------------------------
	float m_kioskLady_warningRange;
	float	m_kioskLady_waeningRange_Square;
	float m_kioskLady_itemDownSpeed;
	float m_kioskLady_itemHightFromGround;
	float m_kioskLady_itemHightFallingFrom;
	/// <summary>
	/// Advances READY, THROW_BEGIN, THROW_ITEM_ASCEND, THROW_ITEM_CREST, THROW_ITEM_DESCEND, DONE;
	/// only OnEnable sets it back to READY.
	/// </summary>
	BonusKioskItemStepEnum	m_step;
	//----------------------------------------------------------------
	public	Vector3	dbg_v				=	Vector3.zero;
	public	float	dbg_vMagnitude		=	0f;
	public	float	dbg_vSqrMagnitude	=	0f;
	public	Vector3	dbg_item_bounds_center;
	public	Vector3	dbg_item_bounds_endtents;
	public	Vector3	dbg_item_bounds_size;
	timerCounter	m_timer=null;
	
	bool IsThrowing()
	{
		return	BonusKioskItemStepEnum.THROW_BEGIN == m_step
			||	BonusKioskItemStepEnum.THROW_ITEM_ASCEND == m_step
			||	BonusKioskItemStepEnum.THROW_ITEM_CREST == m_step
			||	BonusKioskItemStepEnum.THROW_ITEM_DESCEND == m_step;
	}
	void Start()
	{
		m_kioskLady_warningRange	= G.V.BonusCmn.m_kioskLady_warningRange;
		m_kioskLady_itemDownSpeed	= G.V.BonusCmn.m_fallingVerocity;
		m_kioskLady_itemHightFromGround	= G.V.BonusCmn.m_hightFromGround;
		m_kioskLady_itemHightFallingFrom	= G.V.BonusCmn.m_kioskLady_itemHightFallingFrom;
		m_itemObject		=	null;
		dbg_itemObject		=	null;
		m_step = BonusKioskItemStepEnum.READY;
	}

	void	OnEnable()
	{
		m_step = BonusKioskItemStepEnum.READY;
		m_itemObject = null;
		dbg_itemObject = null;

		//--
		int r = UnityEngine.Random.Range (0, 100);
		if (r < G.V.BonusCmn.m_kioskLady_percent_of_giving_away) {
			m_doesSheGivegAway = true;
		} else {
			m_doesSheGivegAway = false;
		}
	}
	void Update()
	{
		if (!m_doesSheGivegAway) {
			return;
		}

		dbg_v = G.V.ExitMan.transform.position - transform.position;
		// Only the z distance counts, so the player's sideways and vertical offsets have no
		// effect.
		float distanceZ = Mathf.Abs (dbg_v.z);
		if( BonusKioskItemStepEnum.READY == m_step)
		{
			if( distanceZ < m_kioskLady_warningRange)
			{
				ThrowItem();
			}
		}

		// ThrowingItem advances at most one step per frame.
		if (IsThrowing ()) {
			ThrowingItem ();
		}

		//--
		if (null != m_itemObject)
		{
			Bounds	bounds = m_itemObject.GetRendererBounds();
			if(null==G.V.GAME_CAMERA)	Debug.LogError("2");
			if(null==m_itemObject.GetTransform())	Debug.LogError("3");
			
			// Once the item's z plus its bounds' center and extent falls below the camera's z plus
			// its near distance, the item goes back to the pool and the step becomes DONE, even
			// during the descent.
			if( m_itemObject.GetTransform().position.z
				+bounds.center.z
				+bounds.extents.z
				<G.V.GAME_CAMERA.near + G.V.GAME_CAMERA.transform.position.z)
			{
				if (!G.V.BonusCmn.TryAbandonClone (m_itemObject)) {
					Debug.LogError("Error");
				}
				m_itemObject = null;
				dbg_itemObject = null;
				m_step = BonusKioskItemStepEnum.DONE;
			}
		}
	}

	void ThrowItem()
	{
		m_step = BonusKioskItemStepEnum.THROW_BEGIN;
	}

	void ThrowingItem()
	{
		switch (m_step) {
		case	BonusKioskItemStepEnum.THROW_BEGIN:
				m_timer = null;
				// The ascend step lasts until this timer crosses below zero.
				m_timer = new timerCounter(G.V.BonusCmn.m_kioskLady_animationTime);
				m_step = BonusKioskItemStepEnum.THROW_ITEM_ASCEND;
			break;

		case	BonusKioskItemStepEnum.THROW_ITEM_ASCEND:
				if( null == m_timer) {
					Debug.LogError("m_timer==null");
				}
				if(m_timer.UpdateTimer())
				{
					m_timer=null;
					m_step = BonusKioskItemStepEnum.THROW_ITEM_CREST;
				}
			break;

		case	BonusKioskItemStepEnum.THROW_ITEM_CREST:
				m_itemObject	= 	G.V.BonusCmn.GetClone();
				// An empty pool result ends the sequence with no item.
				if(null == m_itemObject) {
					m_step = BonusKioskItemStepEnum.DONE;
				}
				else
				{
					dbg_itemObject = m_itemObject.GetObject();
					Bounds	bounds = m_itemObject.GetRendererBounds();
					dbg_item_bounds_center	= bounds.center;
					dbg_item_bounds_endtents= bounds.extents;
					dbg_item_bounds_size			= bounds.size;
					m_itemObject.GetTransform().position
						= new Vector3(transform.position.x, transform.position.y+ m_kioskLady_itemHightFallingFrom, transform.position.z);
					m_step = BonusKioskItemStepEnum.THROW_ITEM_DESCEND;
				}
			break;

		case	BonusKioskItemStepEnum.THROW_ITEM_DESCEND:
				float	posY    =   m_itemObject.GetTransform().position.y;
				// For example, a speed of 2 over 0.5 seconds lowers the item by 1; the item is
				// clamped at the ground height, which ends the sequence.
				posY	-=	m_kioskLady_itemDownSpeed* Time.deltaTime;

				if(posY < transform.position.y+ m_kioskLady_itemHightFromGround) {
					posY	=	transform.position.y+ m_kioskLady_itemHightFromGround;
					m_step = BonusKioskItemStepEnum.DONE;
				}
				m_itemObject.GetTransform().position =	new Vector3(m_itemObject.GetTransform().position.x, posY ,m_itemObject.GetTransform().position.z);
				break;
		}

	}
}
