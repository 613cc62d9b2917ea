// The start menu's jobs (the "startz" scene and its PlayMaker actions) through the game's own code: the item shop
// paid with distance points, costume selection, the asset bundles fetched from the server stand-in and handed on,
// the purchase path that stays closed on the billing stand-in, the help page and the version checks.
using System;
using System.Collections;
using System.IO;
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

	// Boot (with the billing service object that lives across scenes), then the example's start screen with the
	// objects it had for these jobs: the item stand, the asset bundles and house ads, the help page check.
	void Startz()
	{
		GameServer.Start(0, null);
		Environment.SetEnvironmentVariable("http_proxy", GameServer.ProxyUrl);
		G.VersionCheckingDone = false;
		Scenes.Register();
		Application.LoadLevel(0);
		new GameObject("AC_InAppBilling").AddComponent<AC_InAppBilling>().m_use = true;
		Host.Frame();
		Application.LoadLevel("startz");
		GameObject init = GameObject.Find("_startzInit");
		m_fsm = init.GetComponent<PlayMakerFSM>();
		sz_ItemStand stand = init.AddComponent<sz_ItemStand>();
		stand.m_product_list = new System.Collections.Generic.List<sz_ItemStand.Element> {
			new sz_ItemStand.Element { name = "dlc_dashspeed_a", product = dlc_reservedProduct.dlc_dashspeed_a, skill = PlayerSkill.DASHSPEEDUP,
				numOfSkills = 10, Price_AppDriver = 30, Price_DistancePoint = 300 } };
		init.GetComponent<startzInit>().ItemStand = stand;
		new GameObject("AdInterstitial").AddComponent<AdInterstitial_Code>();
		new GameObject("AssetBundles3D").AddComponent<AssetBundles3D>().m_assetBundles_prefab = Host.MakePrefab(() => {
			GameObject o = new GameObject("AssetBundles");
			AssetBundles ab = o.AddComponent<AssetBundles>();
			ab.m_urlMode = URLMODE.AUTO;
			ab.m_items = new[] {
				new AssetBundles.Data { abId = AB_ID.GAMEOVER_AD, filename = "GAMEOVER_AD", useType = AssetBundles.UseType.MUSTHAVE },
				new AssetBundles.Data { abId = AB_ID.DLC_ITEMLIST, filename = "DLC_ITEMLIST", useType = AssetBundles.UseType.MUSTHAVE } };
			return o;
		});
		new GameObject("ACheckHelpHtml").AddComponent<ACheckHelpHtml>();
	}

	static FsmEvent Ev(string name) { return new FsmEvent(name); }

	static void RunUntil(Func<bool> done, int frames = 600) { Assert.True(Host.RunUntil(done, frames)); }

	string Run(FsmStateAction action)
	{
		m_fsm.RunAction(action);
		RunUntil(() => !m_fsm.IsRunning);
		return m_fsm.Fsm.LastEvent == null ? null : m_fsm.Fsm.LastEvent.Name;
	}

	// AssetBundles3D hands the bundles to the house ads 5 s after it made AssetBundles.
	static void WaitForBundles() { RunUntil(() => G.AdInterstital_Code.GetCount() > 0); }

	[Fact]
	public void ItemBoughtWithDistancePointsIsPaidForAndCounted()
	{
		Startz();
		GameObject counter = new GameObject("DashCount");
		TextMesh text = counter.AddComponent<TextMesh>();
		counter.AddComponent<sz_ItemCounter>().m_skill = PlayerSkill.DASHSPEEDUP;
		Run(new SetMyDistancePoint { myDistancePoint = 500 });
		GetPriceItem price = new GetPriceItem { itemName = "dlc_dashspeed_a", Price_AppDriver = new FsmInt(), Price_DistancePointer = new FsmInt() };
		Run(price);
		Assert.Equal(30, price.Price_AppDriver.Value);
		Assert.Equal(300, price.Price_DistancePointer.Value);

		WithdrawDistancePoint pay = new WithdrawDistancePoint { distancePointOfPayment = price.Price_DistancePointer, OKEvent = Ev("OK"), NGEvent = Ev("NG") };
		Assert.Equal("OK", Run(pay));
		// GiveItemToUser never finishes: its state is left by another event.
		m_fsm.RunAction(new GiveItemToUser { itemName = "dlc_dashspeed_a" });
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
	public void MustHaveBundlesAreFetchedAndHandedOnAndAnOwnedSetUnlocksItsCostumes()
	{
		AssetBundles.SaveDlcStatus("dlcset_1mdl", true);
		Startz();
		Assert.Equal("ok", Run(new CheckVersion { okEvent = Ev("ok"), needUpdateEvent = Ev("update") }));
		WaitForBundles();
		AdInterstitial_Code ads = G.AdInterstital_Code;
		Advertisement.Adress ad = ads.GetNext();
		Assert.Equal("http://ads.example/dlcset_1mdl", ads.GetJumpURL(ad));
		Assert.Equal("ad_dlcset_1mdl_A", ads.GetAnalyticsmsg(ad));
		Assert.Equal("http://ads.example/dlc_ninja", ads.GetJumpURL(ads.GetNext_icon()));

		foreach (string p in new[] { "dlc_ninja", "dlc_gothiclady", "dlc_otaku", "dlc_mummy" }) {
			Assert.True(AssetBundles.GetDlcStatus(p));
			Assert.Equal("Pelvis_Ori", G.AssetBundles.GetDlcObject(p).name);
		}
		Assert.Equal("owned", Run(new Check1MDLSet { alreadyPurchasedEvent = Ev("owned"), notHaveEvent = Ev("none") }));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void SelectedOwnedCostumeIsDownloadedAndWornOnTheCourseWithItsAbility()
	{
		AssetBundles.SaveDlcStatus("dlc_ninja", true);
		Startz();
		WaitForBundles();
		Assert.Null(Array.Find(G.AssetBundles.m_dlcItems, d => d.dlcProductName == "dlc_otaku").obj);
		GetPlayerCostume get = new GetPlayerCostume { normalEvent = Ev("normal"), ninjaEvent = Ev("ninja"), gothicEvent = Ev("gothic"), otakuEvent = Ev("otaku"), mummyEvent = Ev("mummy") };
		Assert.Equal("normal", Run(get));
		Run(new SelectPlayerCostume { select = SelectPlayerCostume.Costume.NINJA });
		Assert.Equal("ninja", Run(get));

		Application.LoadLevel(Scenes.Course);
		GameObject old = ca.Find(G.V.ExitMan, "Pelvis_Ori");
		RunUntil(() => old == null, 60);
		SkinnedMeshRenderer skin = ca.Find(G.V.ExitMan, "Pelvis_Ori").GetComponent<SkinnedMeshRenderer>();
		PlayerEvent.Invoke_StartDash();
		Assert.False(skin.enabled);
		PlayerEvent.Invoke_EndDash();
		Assert.True(skin.enabled);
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

		GameServer.Stop();
		help = new GameObject("ACheckHelpHtml");
		help.AddComponent<ACheckHelpHtml>();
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
			Startz();
			m_fsm.RunAction(new CheckVersion { okEvent = Ev("ok"), needUpdateEvent = Ev("update") });
			Assert.True(m_fsm.IsRunning);
			RunUntil(() => !m_fsm.IsRunning);
			Assert.Equal("update", m_fsm.Fsm.LastEvent.Name);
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
}
