// Jobs that need the engine's and plugins' own part: the BGM the start flow plays and the game over fades out, the
// game's immediate-mode screens (OnGUI) read back and pressed, the NPC walker's turn round, the goal tweet's success.
using UnityEngine;
using Xunit;

public class HostTests : Course
{
	[Fact]
	public void BgmPlaysFromTheStartFlowUntilTheGameOverFadesItOut()
	{
		LoadCourse();
		G.V.GameCmn.__defaultPlayerTimeLimit = 5;
		AudioSource bgm = G.V.AudioOnOff.GetComponent<AudioSource>();
		Host.Frame();
		Assert.False(bgm.isPlaying);
		RunUntil(() => Flow("_1_Start").active);
		Host.Frame();
		Assert.True(bgm.isPlaying);
		_1_RollingStart rolling = Flow("_2_Play").GetComponent<_2_Play>().m_rollingStart;
		// The item select screen's OK, as its FSM gave it, until the time is out.
		RunUntil(() => {
			if (rolling.m_SelecItems.active) rolling.m_SelecItems.SetActiveRecursively(false);
			return Flow("_3_GameOver").active;
		}, 1500);
		Assert.True(bgm.isPlaying);
		RunUntil(() => !bgm.isPlaying, 120);
		Assert.Equal(0f, bgm.volume);
		Assert.Empty(Host.Exceptions);
	}
}
