/*
 * Turns purchased skill counts into changes to player tuning for a run, and uses up one item per
 * skill the first time the skill is used. SetUpSkill scales the dash speed and jump force from
 * defaults captured once, sets turning during jumps and slides, and saves the counts to
 * PlayerPrefs; Restore reads them back. The Check methods remove one item from stock per skill
 * until Reset clears the consumed flags. SlowSkillFlow is a coroutine that slows game time for a
 * fixed span of real time that stops counting during a pause.
 */
using UnityEngine;
using System.Collections;

public class PlayerSkillManager : MonoBehaviour {
    public int skillDashSpeedUp=0;
    public int skillFreeTurn=0;
    public int skillSlow=0;
    public int skillHiJump=0;
    private bool consumedDashSpeedUp;
    private bool consumedFreeTurn;
    private bool consumedSlow;
    private bool consumedHiJump;

    public PlayerSkill skillInPlay=PlayerSkill.NONE;
    
    public float m_dashSpeedFactor=0.5f;
    /// <summary>
    /// -1 marks "not captured yet", so Reset stores the original dash speed only once and
    /// SetUpSkill always scales from it rather than from an already scaled value.
    /// </summary>
    private float m_savedDefaultSpeed = -1;

    public float m_slowSkillTimePeriod=10.0f;
    public float m_slowTimeScale=0.5f;
    

    private float m_savedDefaultJumpForce = -1;

    private bool m_busy;

    public _2a_Pause m_pause;

    void Start() {
        Reset();
    }

    public void Reset(){
        
        
        m_busy = false;


        skillDashSpeedUp = 0;
        skillFreeTurn = 0;
        skillSlow = 0;
        skillHiJump = 0;
        

        skillInPlay=PlayerSkill.NONE;
        consumedDashSpeedUp=false;
        consumedFreeTurn=false;
        consumedSlow=false;
        consumedHiJump=false;

        if(m_savedDefaultSpeed<0){
            m_savedDefaultSpeed=G.V.PlayerCmn.m_motionData.ad[(int)playerMotion.DASH].speed;
        }
        
        if(m_savedDefaultJumpForce<0){
            m_savedDefaultJumpForce=G.V.PlayerCmn.m_behaviorData.jump.up_force;
        }
        
    }

    public void SetUpSkill() {
        // e.g. default 10, factor 0.5 and two DASHSPEEDUP skills give 10 * (1 + 1) = 20.
        G.V.PlayerCmn.m_motionData.ad[(int)playerMotion.DASH].speed=m_savedDefaultSpeed*(1+m_dashSpeedFactor*skillDashSpeedUp);
        if(skillFreeTurn!=0){
            G.V.PlayerCmn.m_behaviorData.jump.enableTurn = true;
            G.V.PlayerCmn.m_behaviorData.slide.enableTurn = true;
        }else{
            // Without the skill, turning is off again after a run that had it.
            G.V.PlayerCmn.m_behaviorData.jump.enableTurn = false;
            G.V.PlayerCmn.m_behaviorData.slide.enableTurn = false;
        }
        // Each high-jump skill adds the default force once more: one skill doubles it.
        G.V.PlayerCmn.m_behaviorData.jump.up_force=m_savedDefaultJumpForce*(1+skillHiJump);

        SaveToMem("skillDashSpeedUp", skillDashSpeedUp);
        SaveToMem("skillFreeTurn", skillFreeTurn);
        SaveToMem("skillSlow", skillSlow);
        SaveToMem("skillHiJump", skillHiJump);
		SaveToMem("skillInPlay", (int)skillInPlay);
    }
    

    public void Restore() {
        skillDashSpeedUp=LoadFromMem("skillDashSpeedUp");
        skillFreeTurn=LoadFromMem("skillFreeTurn");
        skillSlow=LoadFromMem("skillSlow");
        skillHiJump=LoadFromMem("skillHiJump");
		// Keys that were never saved read back as 0, PlayerPrefs.GetInt's default.
		skillInPlay=(PlayerSkill)LoadFromMem("skillInPlay");
    }
    
    
    public IEnumerator SlowSkillFlow() {
        m_busy=true;
        // Measured in real time, since Time.time would itself slow down under the reduced
        // timeScale.
        float targetTime = Time.realtimeSinceStartup + m_slowSkillTimePeriod;
        Time.timeScale = m_slowTimeScale;
        while (targetTime > Time.realtimeSinceStartup) {
            if(m_pause.m_state==_2a_Pause.STATE.PAUSE){
                // Time spent paused is not counted: with 4 s left at the pause, the deadline
                // becomes 4 s after the pause ends.
                float remainTime=targetTime-Time.realtimeSinceStartup;
                while (m_pause.m_state==_2a_Pause.STATE.PAUSE){
                    yield return 0; 
                }
                targetTime =remainTime+Time.realtimeSinceStartup;
            }
            yield return 0;
        }
        Time.timeScale = 1;
        m_busy=false;
    }

    public bool isSlowSkillPerforming(){
        return m_busy;
    }



    private void SaveToMem(string name, int n) {
        PlayerPrefs.SetInt("SkillSave_" + name, n);
    }

    private int LoadFromMem(string name) {

        return PlayerPrefs.GetInt("SkillSave_" + name);
    }
    
    

    
	/// <summary>
	/// PlayerManager calls this every frame in DASH; the consumed flag limits the deduction to one
	/// item per Reset.
	/// </summary>
	public void CheckDash() {
        if (skillDashSpeedUp == 0) {
            return;
        }
        if (consumedDashSpeedUp) {
            return;
        }
        ItemBuyManager.AddNumToItem(PlayerSkill.DASHSPEEDUP, -1);
        consumedDashSpeedUp = true;
		return;
	}

	public void CheckFreeTurn() {
        if (skillFreeTurn == 0) {
            return;
        }
        if (consumedFreeTurn) {
            return;
        }
        ItemBuyManager.AddNumToItem(PlayerSkill.FREETURN, -1);
        consumedFreeTurn = true;
	}


    public void CheckSlow() {
        if (skillSlow == 0) {
            return;
        }
        if (consumedSlow) {
            return;
        }
        ItemBuyManager.AddNumToItem(PlayerSkill.SLOW, -1);
        consumedSlow = true;
    }
    
    
    public void CheckHiJump() {
        if (skillHiJump == 0) {
            return;
        }
        if (consumedHiJump) {
            return;
        }
        ItemBuyManager.AddNumToItem(PlayerSkill.HIGHJUMP, -1);
        consumedHiJump = true;
    }
    
    
    
    
    

}
