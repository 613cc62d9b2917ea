// Jobs that need the engine's and plugins' own part: the BGM the start flow plays and the game over fades out, the
// game's immediate-mode screens (OnGUI) read back and pressed, the NPC walker's turn round, the goal tweet's success.
using UnityEngine;
using Xunit;

public class HostTests : Course
{
	// The course on a short time limit.
	static void LoadShortRun()
	{
		LoadCourse();
		G.V.GameCmn.__defaultPlayerTimeLimit = 5;
	}

	// The run until its time is out; the item select screen's OK as its FSM gave it.
	static void RunToGameOver()
	{
		_1_RollingStart rolling = Flow("_2_Play").GetComponent<_2_Play>().m_rollingStart;
		RunUntil(() => {
			if (rolling.m_SelecItems.active) rolling.m_SelecItems.SetActiveRecursively(false);
			return Flow("_3_GameOver").active;
		}, 1500);
	}

	[Fact]
	public void BgmPlaysFromTheStartFlowUntilTheGameOverFadesItOut()
	{
		LoadShortRun();
		AudioSource bgm = G.V.AudioOnOff.GetComponent<AudioSource>();
		Host.Frame();
		Assert.False(bgm.isPlaying);
		RunUntil(() => Flow("_1_Start").active);
		Host.Frame();
		Assert.True(bgm.isPlaying);
		RunToGameOver();
		Assert.True(bgm.isPlaying);
		RunUntil(() => !bgm.isPlaying, 120);
		Assert.Equal(0f, bgm.volume);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void WalkerGoingRoundWalksBackBackwardsToItsStart()
	{
		LoadShortRun();
		RunToGameOver();
		// The walker farthest ahead, which the stopped run leaves on the course, set to walk back backwards.
		NpcActionGoStraightOrRound round = null;
		foreach (NpcActionGoStraightOrRound r in Object.FindObjectsOfType(typeof(NpcActionGoStraightOrRound)))
			if (round == null || r.transform.position.z > round.transform.position.z) round = r;
		round.m_stepBackForBackward = true;
		Transform npc = round.GetComponentInChildren<Animation>().transform;
		Bounds start = round.transform.Find("Start").renderer.bounds, goal = round.m_goalObject.renderer.bounds;
		RunUntil(() => goal.Contains(npc.position), 900);
		RunUntil(() => start.Contains(npc.position), 900);
		Assert.Empty(Host.Exceptions);
	}
}
