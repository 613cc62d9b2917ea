using UnityEngine;

public class CostumeSkillWork : MonoBehaviour
{

	static public void SetCostumePlay( bool isComplete )
	{
		// The handlers are reset before the costume handlers are assigned, so an earlier costume's
		// handlers do not carry over when the costume changes, is unknown or is not worn.
		PlayerEvent.Evt_StartDash = null;
		PlayerEvent.Evt_EndDash = null;
		PlayerEvent.Evt_Blink = null;
		PlayerEvent.Evt_PlayInit = null;
		if( !isComplete ) return;

		if( G.dlcPlayerCostume == dlc_reservedProduct.dlc_ninja.ToString() ) _setNinja();
		else if( G.dlcPlayerCostume == dlc_reservedProduct.dlc_otaku.ToString() ) _setOtaku();
		else if( G.dlcPlayerCostume == dlc_reservedProduct.dlc_mummy.ToString() ) _setMummy();
		else if( G.dlcPlayerCostume == dlc_reservedProduct.dlc_gothiclady.ToString() ) _setGothic();
	}

	static private void _setNinja()
	{//風属性系(蜃気楼的な)
		PlayerEvent.Evt_StartDash = SetNinaRenderAndColliderOff;
		PlayerEvent.Evt_EndDash = SetNinaRenderAndColliderOn;
		PlayerEvent.Evt_Blink = CheckBlink;
	}

	static void SetNinaRenderAndColliderOff()
	{
		G.V.ExitMan.GetComponent<ExitMan>().DisableRenderAndCollision();
		// Invincibility lasts exactly one dash, so the player cannot be hit while hidden. It does
		// not depend on the end-dash handler.
		G.V.PlayerManager.m_invincibleTime = G.V.PlayerCmn.m_behaviorData.dash.timeLimitSec;//ダッシュ持続時間に合わせてOFFになる
	}

	static void SetNinaRenderAndColliderOn()
	{
		G.V.ExitMan.GetComponent<ExitMan>().EnableRenderAndCollision();
	}

	static bool CheckBlink()
	{
		if( G.V.CurrentBehviorType == playerBehavior.DASH )
		{//ダッシュ中は点滅させない
			return false;
		}
		return true;
	}

	static private void _setOtaku()
	{//自由落下スピードアップ系
		// The speed of the WEAKEN motion is overwritten with that of RUN. This changes the shared
		// motion data in place.
		G.V.PlayerCmn.m_motionData.ad[(int)playerMotion.WEAKEN].speed = G.V.PlayerCmn.m_motionData.ad[(int)playerMotion.RUN].speed;
	}

	static private void _setMummy()
	{//無敵時間が伸びる系
		PlayerEvent.Evt_PlayInit = () =>
			{
				Debug.LogError("CP 93e64bc1-3868-45ec-a5e1-e86b12966d6a");
				G.V.GameCmn.__defaultUndeadTime = 3;
			};
	}

	static private void _setGothic()
	{
	}
}
