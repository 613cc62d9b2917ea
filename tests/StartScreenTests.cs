// The screens before a run: the debug start screen's cheats, tapped through the screen's own camera, and the run that
// uses them; the item select screen's display of the skills chosen for the run.
using UnityEngine;
using Xunit;

public class StartScreenTests : Course
{
	[Fact]
	public void CameraCheatTappedOnTheSecondPageMakesTheRunFollowWithTheXYZCamera()
	{
		LoadCourse();
		// Started from debug, as the Inspector's m_startFromDebug did before S read it at Awake.
		G.V.GameCmn.m_startFromDebug = G.V.bDebugScreen = true;
		GameObject screen = G.V.GameCmn.m_DebugStartFlow.GetComponent<_00_DebugStartScreen>().m_DebugStartScreen;
		Camera cam = screen.GetComponentInChildren<Camera>();
		Transform page0 = screen.transform.Find("Page0"), page1 = screen.transform.Find("Page1");
		Host.Frames(2);
		Touch(page0.Find("Next").gameObject, cam, TouchPhase.Began);
		GameObject select = page1.Find("StartCameraSelect").gameObject;
		Touch(select, cam, TouchPhase.Began);
		Touch(select, cam, TouchPhase.Began);
		Assert.Equal("CAMERA : FORCE FOLLOW XYZ", select.GetComponent<exSpriteFont>().text);
		Touch(page1.Find("Back").gameObject, cam, TouchPhase.Began);
		Touch(page0.Find("Start").gameObject, cam, TouchPhase.Began);

		RunUntil(() => Flow("_1_Start").active);
		StartRun();
		// The XYZ camera is the game camera, and once the start dash's zoom hands the view back it follows the player.
		CameraController xyz = G.V.CameraManager.m_followxyzCamera;
		Transform man = G.V.ExitMan.transform;
		Assert.Same(xyz.m_camera, G.V.GAME_CAMERA);
		RunUntil(() => G.V.GAME_CAMERA.gameObject.active && man.position.z > 10);
		Assert.Equal(man.position.z, xyz.transform.position.z);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void ItemSelectShowsTheSkillsChosenForTheRun()
	{
		LoadCourse();
		Transform select = Flow("_2_Play").GetComponent<_2_Play>().m_rollingStart.m_SelecItems.transform;
		StartRun(() => {
			G.V.PlayerSkillManager.skillDashSpeedUp = 3;
			G.V.PlayerSkillManager.skillFreeTurn = 1;
			Host.Frame();
			Assert.Equal("Dash Speed Up x 3Times \nFree Turn Enabled \n", select.Find("GUIRollingStartSkillSelectInfo").GetComponent<TextMesh>().text);
			// Each picture is its cell of its atlas, a fifth of it high: the dash's third level, free turn on, high jump off.
			System.Func<string, float> cell = n => select.Find(n).Find("GUIRollingStartSkillAtlas").GetComponent<Renderer>().material.GetTextureOffset("_MainTex").y;
			Assert.Equal(0.4f, cell("GUIRollingStartSkillSelectDash"));
			Assert.Equal(0f, cell("GUIRollingStartSkillSelectFree"));
			Assert.Equal(0.2f, cell("GUIRollingStartSkillSelectHiJump"));
		});
		Assert.Empty(Host.Exceptions);
	}
}
