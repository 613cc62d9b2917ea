using System;
using System.IO;
using UnityEngine;
using Xunit;

// The start's whole run: the example's scenes and scripted player, as `dotnet run --project example` plays it.
public class RunTests : Scene
{
	readonly string m_usersFile = Path.Combine(Path.GetTempPath(), "users-" + Guid.NewGuid().ToString("N") + ".json");

	[Fact]
	public void TwoRunsGoThroughEveryFlowAndKeepTheHighScoreLocallyAndOnTheServer()
	{
		GameServer.Start(0, m_usersFile);
		Environment.SetEnvironmentVariable("http_proxy", GameServer.ProxyUrl);
		StringWriter log = new StringWriter();
		Run.Play(log);

		// The boot's checks ran before the start screen: the version check answered, a first run went to the on/off screen.
		Assert.Contains("boot: version check ok: this app 3.01, on the server '3.01'\nboot: first-run check loaded BlogWatcherOnOff", log.ToString().Replace("\r", ""));

		Assert.Equal(new[] { "_0_Initialize", "_1_Start", "_2_Play", "_1_RollingStart", "_3_GameOver", "_4_ResetStart",
			"_1_Start", "_2_Play", "_1_RollingStart", "_3_GameOver" }, Run.Flows);
		float best = G.UserInfoManager.GetCourseBestLen(Scenes.Course);
		Assert.True(best > 500f, "best " + best);
		Assert.Equal(((int)best).ToString(), G.AClient.GetUserVal(UserKey.HS_TOWN_LEN));

		// A second start's boot scene reads the high score back from the store's file.
		Host.Reset();
		PlayerPrefs.Reload();
		Scenes.Register();
		Application.LoadLevel(0);
		Host.Frames(3);
		Assert.Equal(best, G.UserInfoManager.GetCourseBestLen(Scenes.Course));
	}

	public override void Dispose()
	{
		GameServer.Stop();
		File.Delete(m_usersFile);
		base.Dispose();
	}
}
