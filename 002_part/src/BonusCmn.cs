/*
 * Pools the bonus item prefabs and hands out a random pooled item, and holds tuning values that
 * the kiosks read. Items go back to their pool either explicitly or when they leave given bounds.
 * timerCounter is a one-shot countdown used for timed steps.
 */
using UnityEngine;

public class BonusCmn : MonoBehaviour {

	[System.Serializable]
	public class itemParameter{
		public GameObject prefab;

		public ReuseInstance.managerClass	reuseMgr;
	};
	public itemParameter[] m_item;

	public float m_fallingVerocity;
	public float m_hightFromGround;
	public float m_kioskLady_warningRange;
	public float m_kioskLady_itemHightFallingFrom;
	public float m_kioskLady_animationTime;
	/// <summary>
	/// Compared against Random.Range(0, 100) by the kiosks, so 10 gives 10 of the 100 possible
	/// rolls.
	/// </summary>
	public int m_kioskLady_percent_of_giving_away = 10;

	void Awake()
	{
		foreach (var i in m_item)
		{
			i.reuseMgr = new ReuseInstance.managerClass(i.prefab, 1, gameObject);
		}
	}
	public ca.enhancedObject GetClone()
	{
		// The integer Range excludes its maximum, so any index from 0 to Length-1 can come up; an
		// empty array makes the index access throw.
		int	selecter = Random.Range(0, m_item.Length);
		var	item	=	m_item[selecter];

		return	item.reuseMgr.Get(true);
	}

	/// <summary>
	/// Each pool is asked in turn, and the first that owns the object takes it back.
	/// </summary>
	public bool TryAbandonClone(ca.enhancedObject o)
	{
		foreach (var i in m_item)
		{
			if( true == i.reuseMgr.Abandon(o))
				return	true;
		}
		return	false;
	}

	internal void DeactivateOutOfBounds(Bounds platformBounds)
	{
		foreach (var i in m_item)
		{
			var	used	=	i.reuseMgr.GetReuseObjects();
			foreach (var	o in used)
			{
				// Only in-use objects whose position lies outside the bounds are returned.
				if(o.GetStatus()==ReuseInstance.statusEnum.USING)
				{
					if(platformBounds.Contains(o.GetTransform().position))
						continue;
					i.reuseMgr.Abandon(o);
					S.Log("DeactivateOutOfBounds "+o.GetObject().name);
				}
			}
		}
	}
};
/// <summary>
/// Counts down once; UpdateTimer is true only on the frame the timer crosses below zero, and false
/// afterwards. A timer of zero fires on its first update.
/// </summary>
public class timerCounter
{
	public timerCounter(float time)
	{
		m_timer	=	time;
	}
	public float	m_timer		=	0f;

	public bool UpdateTimer()
	{
		if (m_timer >= 0f)
		{
			m_timer -= Time.deltaTime;
			if (m_timer < 0f)
			{
				return true;
			}
		}
		return false;
	}
}
