/*
 * Applies the effects of items and obstacles the player touches. OnTriggerItem picks item data
 * from the first letter of the touched object's name. AffectItemPower_internal turns that data's
 * order into a behavior request on G.V.PlayerManager and adjusts the death count. It then plays
 * the pickup sound, shows the pickup effect and adds time. NPC and trash can triggers only request
 * their hit behaviors, and two context menu commands apply capsule and first aid effects.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
// プレイヤ などの 管理
public class PlayerItemWork : MonoBehaviour
{
	/// <summary>
	/// Last item handled. The same object triggering again is ignored, but only until a different
	/// item is touched.
	/// </summary>
	GameObject m_past_item = null;

	public void OnTriggerItem(GameObject item)
	{
		if (item == m_past_item)
		{
			return;
		}
		if (item.name == null || item.name.Length == 0)
		{
			return;
		}
		m_past_item = item;

		ItemCmn.itemDataClass idata = null;
		try
		{
			// Example: an object named Milk01 maps to MILK through 'M'. Any letter not listed
			// leaves idata null, and the method returns.
			switch (item.name[0])
			{
			case 'C': idata = G.V.ItemCmn.m_idata[(int)itemEnum.CAPSULE]; break;
			case 'F': idata = G.V.ItemCmn.m_idata[(int)itemEnum.FIRSTAIDKIT]; break;
			case 'M': idata = G.V.ItemCmn.m_idata[(int)itemEnum.MILK]; break;
			case 'H': idata = G.V.ItemCmn.m_idata[(int)itemEnum.MILKHALF]; break;
			case 'T': idata = G.V.ItemCmn.m_idata[(int)itemEnum.TABLET]; break;
			case 'P': idata = G.V.ItemCmn.m_idata[(int)itemEnum.TOILETPAPER]; break;
			// 'S' calls the star gift directly and leaves idata null, so the method returns before
			// the vanish step below.
			case 'S': G.V.StarGift.Hit(); break; // スターギフト
			}
		}catch(Exception ex)
		{
			throw new Exception(ex.Message);
		}
		
		if (idata == null)
		{
			return;
		}

		AffectItemPower_internal(idata);

		//一度取ったアイテムは全て使用不能にする
		item.BroadcastMessage("Vanish", SendMessageOptions.DontRequireReceiver);
		ca.DeactivateAll(item);
	}

	public void AffectItemPower(itemEnum item)
	{
		// Indexes m_idata by the enum value, so the table must be ordered like itemEnum.
		ItemCmn.itemDataClass idata =  G.V.ItemCmn.m_idata[(int)item];
		AffectItemPower_internal(idata);
	}
	
	private void AffectItemPower_internal(ItemCmn.itemDataClass idata)
	{
		switch(idata.order)
		{
		case transitOrderEnum.GOTO_RUN_MODE :
			G.V.PlayerManager.RequestBehavior(playerBehavior.RUN);
			break;

		case transitOrderEnum.GOTO_DASH_MODE :
			G.V.PlayerManager.RequestBehavior(playerBehavior.DASH);
			// Dashing takes one off the death count, never going below zero.
			G.V.DeathCount -= 1;
			if (G.V.DeathCount < 0)	G.V.DeathCount = 0;
			break;

		case transitOrderEnum.GOTO_DEATH_MODE :
			G.V.CauseOfDeath = "Milk";
			G.V.PlayerManager.RequestBehavior(playerBehavior.DEATH);
			break;

		case transitOrderEnum.GOTO_WEAKEN_MODE :
			// While invincible, the item has no behavior effect, but its sound, effect and time
			// bonus below still apply.
			if (G.V.PlayerManager.m_invincibleTime > 0) break;

			// If the player is already weakened, this hit kills outright. Otherwise the death
			// count rises and CheckDeath chooses between the weaken and death callbacks.
			if (G.V.CurrentBehviorType == playerBehavior.WEAKEN)
			{
				G.V.CauseOfDeath = "Milk";
				G.V.PlayerManager.RequestBehavior(playerBehavior.DEATH);
			}
			else
			{
				G.V.CauseOfDeath = "Milk";
				G.V.DeathCount++;
				G.V.PlayerManager.CheckDeath(
					()=>{G.V.PlayerManager.RequestBehavior(playerBehavior.WEAKEN);},
					()=>{G.V.PlayerManager.RequestBehavior(playerBehavior.DEATH);}
				);
			}
			break;

		case transitOrderEnum.GOTO_A_MODE_TO_UPGRADE :
			// This relies on the playerBehavior enum order. The next value is taken, and the
			// behavior only changes if that value is JUMP (playerBehavior has no DROWN).
			int prg = (int)G.V.CurrentBehviorType;

			//スライディング中の取得はSlideSaveBehaviorで明示的にやっていく
			if (G.V.CurrentBehviorType == playerBehavior.SLIDE)
			{
				// Example: if the saved behavior's value plus one equals JUMP, the player moves to
				// JUMP. Any other value leaves the behavior unchanged, but the death count still
				// drops by one.
				prg = (int)playerSlide.Get_SlideSaveBehavior();			
			}
			prg += 1;
			if (prg == (int)playerBehavior.JUMP /* || prg == (int)playerBehavior.DROWN */)
			{
				G.V.PlayerManager.RequestBehavior((playerBehavior)prg);
				S.Log("GOTO_A_MODE_TO_UPGRADE = " + prg);
			} 
			G.V.DeathCount -= 1;
			if (G.V.DeathCount < 0)	G.V.DeathCount = 0;
			break;
		}

		if (idata.se_get)
		{
			idata.se_get.GetComponent<AudioSource>().Play();
		}

		if (idata.ve_get)
		{
			idata.ve_get.SendMessage("Show", SendMessageOptions.DontRequireReceiver);
		}

		if (idata.addTime > 0)
		{
			// Only amounts of 1 and 3 trigger a time popup, but any positive amount is added to
			// the timer.
			if (idata.addTime == 1)	G.V.TimeItem2.GetTimePlusOne();
			if (idata.addTime == 3)	G.V.TimeItem2.GetTimePlusThree();

			G.V.GUITimer.AddTime(idata.addTime);
		}
	}

	public void OnTriggerNPC(GameObject item)
	{
		G.V.PlayerManager.RequestBehavior(playerBehavior.HITSTH);
	}

	public void OnTriggerTrashCan(GameObject item)
	{
		G.V.PlayerManager.RequestBehavior(playerBehavior.HITTRASHCANWEAKEN);
	}


	[ContextMenu("GET 10 CAPSULES")]
	void Get10Capsules()
	{
		// Applies the capsule effect ten times, 0.1 seconds apart, without a touched item.
		StartCoroutine(Flow_Get10Capusles());
	}
	IEnumerator Flow_Get10Capusles()
	{
		ItemCmn.itemDataClass idata = G.V.ItemCmn.m_idata[(int)itemEnum.CAPSULE];
		for (int i=0; i<10; i++)
		{
			AffectItemPower_internal(idata);
			yield return new WaitForSeconds(0.1f);
		}
	}

	[ContextMenu("Get FirstAidKit")]
	void Get_FirstAidKit()
	{
		AffectItemPower_internal(G.V.ItemCmn.m_idata[(int)itemEnum.FIRSTAIDKIT]);
	}
}
