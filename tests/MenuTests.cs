// The start menu's jobs (the "startz" scene and its PlayMaker actions) through the game's own code: the item shop
// paid with distance points, its product display, costume selection, the asset bundles fetched from the server
// stand-in and handed on, the purchase path that stays closed on the billing stand-in, the help page, the version
// checks, the course loaded behind the loading bar, and the door menu's Play through the doors to the course.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using HutongGames.PlayMaker;
using UnityEngine;
using Xunit;

public class MenuTests : Scene
{
	static readonly string s_data = Path.Combine(AppContext.BaseDirectory, "data");
	PlayMakerFSM m_fsm;

	public MenuTests()
	{
		AssetBundles.DiscardAllPurchasedProduct();
		G.dlcPlayerCostume = null;
	}

	public override void Dispose()
	{
		GameServer.Stop();
		AssetBundles.DiscardAllPurchasedProduct();
		G.dlcPlayerCostume = null;
		PlayerEvent.Evt_StartDash = PlayerEvent.Evt_EndDash = null;
		PlayerEvent.Evt_Blink = null;
		base.Dispose();
	}

	// The example's boot, whose FSM runs the boot's checks while the asset bundles are fetched.
	void Boot()
	{
		GameServer.Start(0, null);
		Environment.SetEnvironmentVariable("http_proxy", GameServer.ProxyUrl);
		G.VersionCheckingDone = false;
		Scenes.Register();
		Application.LoadLevel(0);
		m_fsm = GameObject.Find("_boot").GetComponent<PlayMakerFSM>();
	}

	// On to the example's start screen once the house ads and the DLC list are in (its AssetBundles3D hands them on).
	void Startz()
	{
		if (m_fsm == null) Boot();
		Assert.True(Host.RunUntil(() => { Thread.Sleep(1); return G.AssetBundles != null && (G.NeedUpdate || G.AssetBundles.m_dlcItems != null); }, 250));
		LoadStartz();
	}

	void LoadStartz()
	{
		Application.LoadLevel("startz");
		Host.Frame();
		m_fsm = GameObject.Find("_startzInit").GetComponent<PlayMakerFSM>();
	}

	static FsmEvent Ev(string name) { return new FsmEvent(name); }

	static void RunUntil(Func<bool> done, int frames = 600) { Assert.True(Host.RunUntil(done, frames)); }

	string Run(FsmStateAction action)
	{
		m_fsm.RunAction(action);
		RunUntil(() => !m_fsm.IsRunning);
		return m_fsm.Fsm.LastEvent == null ? null : m_fsm.Fsm.LastEvent.Name;
	}


	// The texture offset a script set on the renderer's material.
	static Vector2 Offset(Renderer r) { return r.sharedMaterial.GetTextureOffset("_MainTex"); }

	[Fact]
	public void ItemBoughtWithDistancePointsIsPaidForAndCounted()
	{
		Startz();
		TextMesh text = GameObject.Find("Count_DASHSPEEDUP").GetComponent<TextMesh>();
		Run(new SetMyDistancePoint { myDistancePoint = 500 });
		GetPriceItem price = new GetPriceItem { itemName = "dlc_dashspeed_a", Price_AppDriver = new FsmInt(), Price_DistancePointer = new FsmInt() };
		Run(price);
		Assert.Equal(30, price.Price_AppDriver.Value);
		Assert.Equal(300, price.Price_DistancePointer.Value);

		WithdrawDistancePoint pay = new WithdrawDistancePoint { distancePointOfPayment = price.Price_DistancePointer, OKEvent = Ev("OK"), NGEvent = Ev("NG") };
		Assert.Equal("OK", Run(pay));
		// GiveItemToUser finishes, for a known item and for an unknown one.
		Run(new GiveItemToUser { itemName = "dlc_dashspeed_a" });
		Run(new GiveItemToUser { itemName = "none" });
		Assert.Equal("NG", Run(pay));
		GetMyDistancePoint mine = new GetMyDistancePoint { myDistancePoint = new FsmInt() };
		Run(mine);
		Assert.Equal(200, mine.myDistancePoint.Value);
		GetDistancePoint points = new GetDistancePoint { distancePoint = new FsmInt() };
		Run(points);
		Assert.Equal(200, points.distancePoint.Value);

		GetNumOfPowerUp num = new GetNumOfPowerUp { numOfDash = new FsmInt(), numOfFreeTurn = new FsmInt(), numOfSlow = new FsmInt(), numOfContinue = new FsmInt() };
		Run(num);
		Assert.Equal(new[] { 10, 0, 0, 0 }, new[] { num.numOfDash.Value, num.numOfFreeTurn.Value, num.numOfSlow.Value, num.numOfContinue.Value });
		Host.Frame();
		Assert.Equal("010", text.text);
	}

	[Fact]
	public void MustHaveBundlesAreFetchedAndHandedOnAndCostumesNotBoughtStayLocked()
	{
		Boot();
		Assert.Equal("ok", Run(new CheckVersion { okEvent = Ev("ok"), needUpdateEvent = Ev("update") }));
		Startz();
		AdInterstitial_Code ads = G.AdInterstital_Code;
		Advertisement.Adress ad = ads.GetNext();
		Assert.Equal("http://ads.example/dlcset_1mdl", ads.GetJumpURL(ad));
		Assert.Equal("ad_dlcset_1mdl_A", ads.GetAnalyticsmsg(ad));
		Assert.Equal("http://ads.example/dlc_ninja", ads.GetJumpURL(ads.GetNext_icon()));

		// The served costume bundles are not fetched for a player who has not bought them.
		Host.Frames(30);
		foreach (string p in new[] { "dlc_ninja", "dlc_gothiclady", "dlc_otaku", "dlc_mummy" }) {
			Assert.False(AssetBundles.GetDlcStatus(p));
			Assert.Null(G.AssetBundles.GetDlcObject(p));
		}
		Assert.Equal("none", Run(new Check1MDLSet { alreadyPurchasedEvent = Ev("owned"), notHaveEvent = Ev("none") }));
		Assert.Empty(Host.Exceptions);
	}

	// A costume is worn only once bought; billing stays closed here, so a chosen costume is kept but never worn.
	[Fact]
	public void SelectedCostumeNotBoughtIsNeitherWornNorGivesItsAbilities()
	{
		Startz();
		GetPlayerCostume get = new GetPlayerCostume { normalEvent = Ev("normal"), ninjaEvent = Ev("ninja"), gothicEvent = Ev("gothic"), otakuEvent = Ev("otaku"), mummyEvent = Ev("mummy") };
		Assert.Equal("normal", Run(get));
		Run(new SelectPlayerCostume { select = SelectPlayerCostume.Costume.NINJA });
		Assert.Equal("ninja", Run(get));

		Application.LoadLevel(Scenes.Course);
		GameObject skin = ca.Find(G.V.ExitMan, "Pelvis_Ori");
		Host.Frames(30);
		Assert.Same(skin, ca.Find(G.V.ExitMan, "Pelvis_Ori"));
		G.V.PlayerManager.RequestBehavior(playerBehavior.DASH);
		Assert.True(skin.GetComponent<SkinnedMeshRenderer>().enabled);
		Assert.True(G.V.PlayerManager.m_invincibleTime <= 0);
		Assert.Empty(Host.Exceptions);
	}

	// With the server down the DLC list never comes: nothing is owned, and a chosen costume is not worn.
	[Fact]
	public void WithTheServerDownNoCostumeIsOwnedAndAChosenOneIsNotWorn()
	{
		Boot();
		GameServer.Stop();
		Host.Frames(60);
		LoadStartz();
		Assert.Null(G.AssetBundles.m_dlcItems);
		Assert.Equal("none", Run(new Check1MDLSet { alreadyPurchasedEvent = Ev("owned"), notHaveEvent = Ev("none") }));
		Run(new SelectPlayerCostume { select = SelectPlayerCostume.Costume.NINJA });

		Application.LoadLevel(Scenes.Course);
		GameObject skin = ca.Find(G.V.ExitMan, "Pelvis_Ori");
		Host.Frames(30);
		Assert.Same(skin, ca.Find(G.V.ExitMan, "Pelvis_Ori"));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void PurchasesStayClosedWithoutTheLicenceAndAnOfficialDevice()
	{
		Startz();
		Host.Frames(300);
		Assert.False(G.AC_InAppBilling.IsAvailabeToInAppBillingService());
		Assert.Equal("closed", Run(new GetStoreStatus { storeOpenEvent = Ev("open"), storeCloseEvent = Ev("closed") }));
		Assert.Equal("cancelled", Run(new Buy1MDLSet { successPurchasedEvent = Ev("bought"), canelledPurchaseEvent = Ev("cancelled") }));
		Assert.Equal("failed", Run(new RestoreProducts { successRestoreEvent = Ev("restored"), failedRestoreEvent = Ev("failed") }));
		Run(new BuyPowerUpItem { itemName = "dlc_dashspeed_a" });
		// A purchase reported while billing has not started is not taken.
		IABAndroidManager.RaisePurchaseSignatureVerified(new Hashtable { { "signedData",
			"{\"orders\":[{\"orderId\":\"1\",\"productId\":\"dlc_dashspeed_a\",\"purchaseState\":0},{\"orderId\":\"2\",\"productId\":\"dlcset_1mdl\",\"purchaseState\":0}]}" } });
		Host.Frames(2);
		string error = null;
		Assert.Equal(AC_InAppBilling.Status.IDLE, G.AC_InAppBilling.GetStatus(ref error));
		Assert.Equal(0, ItemBuyManager.GetNumOfItem(PlayerSkill.DASHSPEEDUP));
		Assert.False(AssetBundles.GetDlcStatus("dlcset_1mdl"));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void HelpPageIsReadAndMarkedReadByItsHashOrZeroWhenUnreachable()
	{
		int page = File.ReadAllText(Path.Combine(s_data, "help", "index.html")).GetHashCode();
		Startz();
		GameObject help = GameObject.Find("ACheckHelpHtml");
		RunUntil(() => help == null);
		Assert.Equal(page, ACheckHelpHtml.s_hash);
		Run(new MarkReadHelp());
		Assert.Equal(page, PlayerPrefs.GetInt("HelpHash"));

		// The next start, with the server unreachable.
		GameServer.Stop();
		Host.Reset();
		Scenes.Register();
		Application.LoadLevel(0);
		help = GameObject.Find("ACheckHelpHtml");
		RunUntil(() => help == null);
		Assert.Equal(0, ACheckHelpHtml.s_hash);
	}

	[Fact]
	public void CheckVersionWaitsForTheServerANewerAppStopsTheDownloadsAndTheAndroidCheckSplitsAtFour()
	{
		string file = Path.Combine(s_data, "Info", "Version.txt");
		string kept = File.ReadAllText(file);
		try {
			File.WriteAllText(file, "{\"CacheVersion\":\"1\",\"AndroidLatestVersion\":\"3.02\"}");
			Boot();
			m_fsm.RunAction(new CheckVersion { okEvent = Ev("ok"), needUpdateEvent = Ev("update") });
			Assert.True(m_fsm.IsRunning);
			RunUntil(() => !m_fsm.IsRunning);
			Assert.Equal("update", m_fsm.Fsm.LastEvent.Name);
			Startz();
			Host.Frames(400);
			Assert.Null(G.AssetBundles.m_dlcItems);
			Assert.Equal(0, G.AdInterstital_Code.GetCount());
		} finally {
			File.WriteAllText(file, kept);
			G.NeedUpdate = false;
		}
		CheckAndroidVersion android = new CheckAndroidVersion { lessThanFourEvent = Ev("<4"), graterThanAndEqualToFourEvent = Ev("4+") };
		Assert.Equal("4+", Run(android));
		string os = Host.OperatingSystem;
		try {
			Host.OperatingSystem = "Android OS 2.3.6 / API-10";
			Assert.Equal("<4", Run(android));
		} finally {
			Host.OperatingSystem = os;
		}
	}

	[Fact]
	public void StartZManagerLoadsTheCourseWhileItsBarAndPercentageShowTheProgress()
	{
		Startz();
		StartZLoadingProgress prg = GameObject.Find("StartZManager").GetComponent<StartZManager>().loadPrg;
		StartZPercentages pc = prg.m_percent;
		// The digits' cells in their strip, each cell 8/96 wide (11 is blank).
		Func<int[]> cells = () => Array.ConvertAll(new[] { pc.m_render0, pc.m_render1, pc.m_render2 }, r => (int)Math.Round(Offset(r).x * 12));
		// The start screen's FSM called LoadScene with the course.
		GameObject.Find("StartZManager").SendMessage("LoadScene", Scenes.Course);
		Assert.True(prg.gameObject.active);
		RunUntil(() => pc.m_percent > 0, 10);
		Assert.Equal("startz", Application.loadedLevelName);
		Assert.Equal(0.3f, prg.m_loadingBar.localScale.x, 3);
		Host.Frame();
		Assert.Equal(new[] { 11, 2, 9 }, cells());

		RunUntil(() => Application.loadedLevelName == Scenes.Course, 10);
		Host.Frames(2);
		Assert.Equal(100, pc.m_percent);
		Assert.Equal(new[] { 1, 0, 0 }, cells());
		float shown = Time.time;
		RunUntil(() => prg == null, 60);
		Assert.True(Time.time - shown >= 0.9f);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void PlayLeadsThroughTheDoorSelectToTheChosenDoorsLoadingScreenAndItsCourse()
	{
		StartMenu.LoadSceneFile = null;
		Startz();
		GameObject menu1 = GameObject.Find("StartMenu1"), play = menu1.transform.Find("Play").gameObject, playOn = menu1.transform.Find("Play_ON").gameObject;
		StartMenuManager2 m2 = menu1.GetComponent<StartMenuManager1>().m_Next.GetComponent<StartMenuManager2>();
		GameObject fade = m2.transform.Find("FadeIn").gameObject, door = m2.GetComponentInChildren<StartMenuDoorManager>().m_doorList[0].obj;
		Camera select = m2.m_SelectCameraObj.GetComponent<Camera>();

		// Play pressed: its pressed image, then the door select seen through its camera fitted to the bound.
		Assert.False(playOn.active);
		Touch(play, m2.m_CameraMain.GetComponent<Camera>(), TouchPhase.Began);
		Assert.True(playOn.active && !menu1.transform.Find("Exit_ON").gameObject.active);
		RunUntil(() => m2.gameObject.active, 30);
		Assert.False(menu1.active || m2.m_CameraMain.active || fade.active);
		Assert.Equal(new Vector3(0, 0, -10), select.transform.position);
		Assert.Equal(5f, select.orthographicSize);

		// A door tapped: it opens, its scene is kept, the fade starts, then the loading screen with the door's art.
		Host.Frame();
		Touch(door, select, TouchPhase.Began);
		Assert.True(door.animation.isPlaying);
		RunUntil(() => StartMenu.LoadSceneFile == Scenes.Course, 60);
		Assert.True(fade.active && fade.renderer.enabled);
		GameObject loading = m2.m_Next;
		RunUntil(() => loading.active, 200);
		Assert.False(m2.gameObject.active);
		Assert.True(m2.m_CameraMain.active);
		Host.Frame();
		StartMenuBackground.LoadingData art = loading.GetComponent<StartMenuBackground>().m_list[0];
		Assert.Same(art.m_back, loading.transform.Find("Back").renderer.sharedMaterial);
		Assert.Same(art.m_front, loading.transform.Find("Front").renderer.sharedMaterial);
		Assert.Equal("startz", Application.loadedLevelName);
		RunUntil(() => Application.loadedLevelName == Scenes.Course, 30);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void ProductDisplayShowsEachStandProductsRowHidesAModelSetAndBuysNothingWhileBillingIsClosed()
	{
		Startz();
		sz_ProductsDisplay display = GameObject.Find("ProductDisplay").GetComponent<sz_ProductsDisplay>();
		Renderer r = display.renderer;
		// A product handed on as the start screen's FSM did: a model set has no row, each of the stand's products has its
		// row of the ten-row strip.
		display.SetProduct(dlc_reservedProduct.dlcset_1mdl, 1);
		Assert.False(r.enabled);
		List<sz_ItemStand.Element> list = GameObject.Find("ItemStand").GetComponent<sz_ItemStand>().m_product_list;
		for (int i = 0; i < list.Count; i++) {
			display.SetProduct(list[i].product, list[i].numOfSkills);
			Assert.True(r.enabled);
			Assert.Equal(i / 10f, Offset(r).y, 3);
		}
		Assert.False(display.Buy());
		string error = null;
		Assert.Equal(AC_InAppBilling.Status.IDLE, G.AC_InAppBilling.GetStatus(ref error));
		Assert.Empty(Host.Exceptions);
	}

	// The bundles fetched once are taken from the cache on the next launch, even with the server unreachable.
	[Fact]
	public void BundlesFetchedOnceComeFromTheCacheOnTheNextLaunch()
	{
		Startz();
		GameServer.Stop();
		Host.Reset();
		Scenes.Register();
		Application.LoadLevel(0);
		RunUntil(() => G.AssetBundles != null && G.AssetBundles.m_dlcItems != null, 250);
		Assert.NotNull(G.AssetBundles.GetObject(AB_ID.GAMEOVER_AD));
	}
}
