// The course's jobs in play that the example's run does not reach: item pickups and what each does to the player,
// a continue accepted with a continue item owned, the skills taken at the rolling start, and the pause menu's
// Restart and Exit, and the player's shadow once the player is high.
using UnityEngine;
using Xunit;

public class PlayTests : Course
{
	// An item the course laid on the pavement (a root named by the item's script, a trigger child tagged Item), once
	// the course has laid one.
	static Collider Item<T>() where T : Component
	{
		RunUntil(() => G.V.Platforms.GetComponentInChildren<T>() != null, 600);
		return G.V.Platforms.GetComponentInChildren<T>().GetComponentInChildren<Collider>();
	}

	// What physics reports when the player runs into it.
	static void Take(Collider item) { Host.TriggerEnter(G.V.ExitManCharCntr, item); }

	// A tap on a GUI control where its renderer is on the screen (GUI units are pixels from the centre).
	static void Tap(string name)
	{
		Bounds b = GameObject.Find(name).GetComponent<Renderer>().bounds;
		Vector2 p = new Vector2(b.center.x + Screen.width / 2f, b.center.y + Screen.height / 2f);
		Host.Touch(p, TouchPhase.Began);
		Host.Frame();
		Host.Touch(p, TouchPhase.Ended);
		Host.Frame();
	}

	[Fact]
	public void EachItemChangesThePlayerAsItsOrderSays()
	{
		LoadCourse();
		StartRun();
		Collider milkHalf = Item<MilkHalf>(), kit = Item<FirstAidKit>(), paper = Item<ToiletPaper>(), tablet = Item<Tablet>(), milk = Item<Milk>();
		Assert.StartsWith("H_", milkHalf.transform.parent.name);

		// Milk weakens (a hit counted), the first-aid kit brings back the run.
		Take(milkHalf);
		Assert.Equal(playerBehavior.WEAKEN, G.V.CurrentBehviorType);
		Assert.Equal(1, G.V.DeathCount);
		Assert.False(milkHalf.gameObject.active);
		Take(kit);
		Assert.Equal(playerBehavior.RUN, G.V.CurrentBehviorType);

		// Toilet paper dashes, takes the hit back and adds 3 s; a tablet upgrades the dash to a jump, which lands
		// back in the dash.
		float left = G.V.TimeLeft;
		Take(paper);
		Assert.Equal(playerBehavior.DASH, G.V.CurrentBehviorType);
		Assert.Equal(0, G.V.DeathCount);
		Assert.Equal(left + 3, G.V.TimeLeft);
		Take(tablet);
		Assert.Equal(playerBehavior.JUMP, G.V.CurrentBehviorType);
		RunUntil(() => G.V.CurrentBehviorType != playerBehavior.JUMP, 60);
		Assert.Equal(playerBehavior.DASH, G.V.CurrentBehviorType);

		// Milk weakens again, and milk taken while weakened kills.
		Take(milk);
		Assert.Equal(playerBehavior.WEAKEN, G.V.CurrentBehviorType);
		Take(Item<Milk>());
		Assert.Equal(playerBehavior.DEATH, G.V.CurrentBehviorType);
		Assert.Equal("Milk", G.V.CauseOfDeath);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void DeathWithAContinueItemOwnedIsContinuedOnYes()
	{
		ItemBuyManager.AddNumToItem(PlayerSkill.CONTIUNE, 1);
		LoadCourse();
		// A short time limit (the Inspector's value): the run dies on the time out.
		G.V.GameCmn.__defaultPlayerTimeLimit = 5;
		StartRun();
		GUIContinue2 cont = Flow("_2_Play").GetComponent<_2_Play>().m_continue;
		RunUntil(() => cont.gameObject.active, 400);
		Assert.Equal("Time Out", G.V.CauseOfDeath);
		Assert.Equal(0f, Time.timeScale);

		Host.Frames(5);
		cont.transform.Find("Yes").SendMessage("OnClick");
		RunUntil(() => G.V.CurrentBehviorType == playerBehavior.RUN, 60);
		Assert.False(cont.gameObject.active);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(0, G.V.DeathCount);
		Assert.True(G.V.PlayerManager.m_invincibleTime > 0);

		// The run goes on with 30 s on the clock.
		float z = G.V.ExitMan.transform.position.z;
		Host.Frames(90);
		Assert.InRange(G.V.TimeLeft, 26f, 28f);
		Assert.True(G.V.ExitMan.transform.position.z > z + 20);
		Assert.Equal(0, ItemBuyManager.GetNumOfItem(PlayerSkill.CONTIUNE));
		Assert.True(Flow("_2_Play").active);
		Assert.False(Flow("_3_GameOver").active);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void SkillsTakenAtTheRollingStartWorkInPlay()
	{
		ItemBuyManager.AddNumToItem(PlayerSkill.HIGHJUMP, 1);
		ItemBuyManager.AddNumToItem(PlayerSkill.SLOW, 1);
		LoadCourse();
		StartRun(() => G.V.PlayerSkillManager.skillHiJump = 1);

		// The high jump: twice the force, one item spent on the first jump.
		float ground = G.V.ExitMan.transform.position.y, top = ground;
		Tap("Jump_r");
		RunUntil(() => { top = Mathf.Max(top, G.V.ExitMan.transform.position.y); return G.V.CurrentBehviorType == playerBehavior.RUN; }, 120);
		Assert.True(top - ground > 4f, "jumped " + (top - ground));
		Assert.Equal(0, ItemBuyManager.GetNumOfItem(PlayerSkill.HIGHJUMP));

		// Slow motion fired from the skill button, for 10 real seconds.
		Tap("SkillButton_r");
		RunUntil(() => Time.timeScale == 0.5f, 30);
		Assert.Equal(0, ItemBuyManager.GetNumOfItem(PlayerSkill.SLOW));
		float start = Time.realtimeSinceStartup;
		RunUntil(() => Time.timeScale == 1f, 400);
		Assert.InRange(Time.realtimeSinceStartup - start, 9.5f, 10.5f);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void PauseMenuRestartsTheRunOrExitsToTheStartScreen()
	{
		LoadCourse();
		StartRun();
		_2a_Pause pause = Flow("_2_Play").GetComponentInChildren<_2a_Pause>();
		Tap("Pause_r");
		RunUntil(() => pause.m_restart.gameObject.active, 60);
		Tap("Restart_r");
		RunUntil(() => Flow("_4_ResetStart").active, 60);
		Assert.False(Flow("_2_Play").active);
		Assert.Equal(1f, Time.timeScale);
		RunUntil(() => Flow("_1_Start").active);
		Assert.False(Flow("_4_ResetStart").active);
		RunUntil(() => Flow("_2_Play").active);
		StartRun();

		Tap("Pause_r");
		RunUntil(() => pause.m_exit.gameObject.active, 60);
		Tap("Exit_r");
		RunUntil(() => Application.loadedLevel == 1, 60);
		Assert.Equal("startz", Application.loadedLevelName);
		Assert.Equal(1f, Time.timeScale);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void ShadowKeepsItsHeightAndFollowsThePlayerOnceHigh()
	{
		LoadCourse();
		StartRun();
		Transform shadow = GameObject.Find("/ExitManShadow").transform, man = G.V.ExitMan.transform;
		Assert.Equal(G.V.PlayerCmn.m_shadowY, shadow.GetChild(0).position.y);
		// A jump here tops out under 3 m; the shadow follows from 4 m up.
		man.position = new Vector3(3, 5, man.position.z);
		Host.Frame();
		Assert.Equal(new Vector3(man.position.x, G.V.PlayerCmn.m_shadowY, man.position.z), shadow.position);
		Assert.Empty(Host.Exceptions);
	}

	// A bump into a walker as the pause button fades, then the pause menu's Restart while the knockback still runs, in a
	// run with free turn: the next run, set up without free turn, starts running and cannot turn in a jump or slide.
	[Fact]
	public void RunAfterARestartDuringAKnockbackStartsRunningWithOnlyItsOwnSkills()
	{
		LoadCourse();
		StartRun(() => G.V.PlayerSkillManager.skillFreeTurn = 1);
		Tap("Pause_r");
		Take(System.Array.Find(G.V.Platforms.GetComponentsInChildren<Collider>(), c => c.tag == "MobNPC"));
		RunUntil(() => Flow("_2_Play").GetComponentInChildren<_2a_Pause>().m_restart.gameObject.active, 60);
		Assert.Equal(playerBehavior.HITSTH, G.V.CurrentBehviorType);
		Tap("Restart_r");
		RunUntil(() => Flow("_2_Play").active);
		StartRun(() => G.V.PlayerSkillManager.skillFreeTurn = 0);
		Assert.False(G.V.PlayerCmn.m_behaviorData.jump.enableTurn || G.V.PlayerCmn.m_behaviorData.slide.enableTurn);
		Assert.Empty(Host.Exceptions);
	}
}
