// The ranking jobs through the game's own code (ClientSvcManager, ClientSvc, UserInfoManager, AppDriverApp and the
// PlayMaker actions, run as PlayMaker runs them) against the server stand-in over loopback HTTP.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Threading;
using HutongGames.PlayMaker;
using UnityEngine;
using Xunit;

public class RankingTests : Scene
{
	/// <summary>
	/// A unique file name under the temp folder gives each test its own users file; Dispose deletes
	/// it.
	/// </summary>
	readonly string m_usersFile = Path.Combine(Path.GetTempPath(), "users-" + Guid.NewGuid().ToString("N") + ".json");
	/// <summary>
	/// The start screen's FSM, set by Boot and used by the one-argument Run.
	/// </summary>
	PlayMakerFSM m_fsm;

	// The server with these users on record, then the example's boot (the services) and start screen, whose FSM runs
	// the actions.
	void Boot(params Dictionary<string, string>[] users)
	{
		// The users are written as a JSON array before Serve, so the server starts with them on
		// record.
		File.WriteAllText(m_usersFile, JsonSerializer.Serialize(users));
		Serve();
		Scenes.Register();
		Application.LoadLevel(0);
		// One frame after level 0 lets the services start before startz is loaded; the frame after
		// startz lets its FSM start.
		Host.Frame();
		Application.LoadLevel("startz");
		m_fsm = GameObject.Find("_startzInit").GetComponent<PlayMakerFSM>();
		Host.Frame();
	}

	void Serve()
	{
		GameServer.Start(0, m_usersFile);
		Environment.SetEnvironmentVariable("http_proxy", GameServer.ProxyUrl);
	}

	/// <summary>
	/// The server is stopped before the users file it was given is deleted.
	/// </summary>
	public override void Dispose()
	{
		GameServer.Stop();
		File.Delete(m_usersFile);
		base.Dispose();
	}

	static Dictionary<string, string> User(string id, string name, params string[] pairs)
	{
		// Every UserKey name is lowercased and given an empty value, except names starting with
		// hs_key or add_ and "none".
		Dictionary<string, string> u = Enum.GetNames(typeof(UserKey)).Select(k => k.ToLower())
			.Where(k => !k.StartsWith("hs_key") && !k.StartsWith("add_") && k != "none").ToDictionary(k => k, k => "");
		u["id"] = id;
		u["name"] = name;
		u["appdriver_point"] = "0";
		// Pairs are read as key then value, so their count must be even; they are applied last and
		// can override the defaults, as appdriver_point "150" does.
		for (int i = 0; i < pairs.Length; i += 2) u[pairs[i]] = pairs[i + 1];
		return u;
	}

	static FsmEvent Ev(string name) { return new FsmEvent(name); }

	// HTTP completes in the background: frames are stepped with a short pause between them.
	static void Wait(Func<bool> done)
	{
		// The test fails unless the condition holds within 5000 frames, each with a 1 ms sleep.
		Assert.True(Host.RunUntil(() => { Thread.Sleep(1); return done(); }, 5000));
	}

	string Run(PlayMakerFSM fsm, FsmStateAction action)
	{
		fsm.RunAction(action);
		Wait(() => !fsm.IsRunning);
		// Returns the name of the last event the FSM got, or null if the action sent none.
		return fsm.Fsm.LastEvent == null ? null : fsm.Fsm.LastEvent.Name;
	}

	string Run(FsmStateAction action) { return Run(m_fsm, action); }

	/// <summary>
	/// Ten retries, with OK and NG as the events the tests compare against.
	/// </summary>
	static SyncDB SyncAction() { return new SyncDB { NumberOfRetry = 10, OkEvent = Ev("OK"), NGEvent = Ev("NG") }; }

	string Sync() { return Run(SyncAction()); }

	[Fact]
	public void NewUserGetsAnIdAndTheNameGuestAndIsNewOnce()
	{
		Boot(User("1", "Ann"));
		Assert.Equal("OK", Sync());
		// With user 1 on record, the new user is given id 2.
		Assert.Equal("2", G.UserInfoManager.GetUserID());
		Assert.Equal("2", G.AClient.GetUserVal(UserKey.ID));
		Assert.Equal("Guest", G.UserInfoManager.GetUserName());
		CheckIsNewUser check = new CheckIsNewUser { yesEvent = Ev("yes"), noEvent = Ev("no") };
		// The same action is run twice: "yes" the first time and "no" after, so the first check
		// clears the new-user flag.
		Assert.Equal("yes", Run(check));
		Assert.Equal("no", Run(check));
	}

	[Fact]
	public void ReturningUserIsReadAndLocalBestsAreSentWithTheBetterKept()
	{
		Boot(User("7", "Rin", "hs_town_len", "800", "hs_town_time", "50"));
		G.UserInfoManager.SetUserID("7");
		G.UserInfoManager.SetCourseBestLen("Town", 300f);
		G.UserInfoManager.SetCourseBestTime("Town", 42.5f);
		G.UserInfoManager.SetCourseBestLen("TR", 120f);
		Assert.Equal("OK", Sync());
		Assert.Equal("7", G.UserInfoManager.GetUserID());
		Assert.Equal("Rin", G.UserInfoManager.GetUserName());
		Assert.Equal("no", Run(new CheckIsNewUser { yesEvent = Ev("yes"), noEvent = Ev("no") }));
		// The server's length of 800 beats the local 300 and is kept; the local time of 42.5 beats
		// 50 and is sent; the local TR length of 120 fills HS_TRAIN_LEN, which the server had left
		// empty.
		Assert.Equal("800", G.AClient.GetUserVal(UserKey.HS_TOWN_LEN));
		Assert.Equal("42.5", G.AClient.GetUserVal(UserKey.HS_TOWN_TIME));
		Assert.Equal("120", G.AClient.GetUserVal(UserKey.HS_TRAIN_LEN));
	}

	// The ranking list action over these courses, with its string outputs as the FSM's variables.
	static ListDBRanking RankingList(params UserKey[] courses)
	{
		ListDBRanking list = new ListDBRanking { m_OK = Ev("OK"), m_NG = Ev("NG"), bIncrement = new FsmBool(), m_courseList = courses };
		// Every public FsmString field gets a fresh FsmString through reflection, so the action's
		// text outputs can be read back.
		foreach (FieldInfo f in typeof(ListDBRanking).GetFields().Where(f => f.FieldType == typeof(FsmString))) f.SetValue(list, new FsmString());
		return list;
	}

	static string[] Row(ListDBRanking list, int rank)
	{
		// For rank N, reads rankingId_N, rankingName_N and rankingValue_N.
		return new[] { "rankingId_", "rankingName_", "rankingValue_" }
			.Select(n => ((FsmString)typeof(ListDBRanking).GetField(n + rank).GetValue(list)).Value).ToArray();
	}

	[Fact]
	public void RankingsAndPositionsArriveAndListDBRankingFillsItsTenRows()
	{
		// User i has a train length of 100 × i; users[1] and users[2] are ids 2 and 3, the only
		// ones with town times.
		Dictionary<string, string>[] users = Enumerable.Range(1, 12).Select(i => User(i.ToString(), "P" + i, "hs_train_len", (100 * i).ToString())).ToArray();
		users[1]["hs_town_time"] = "55.24";
		users[2]["hs_town_time"] = "61.5";
		Boot(users);
		G.UserInfoManager.SetUserID("5");
		G.UserInfoManager.SetCourseBestLen("TR", 1250f);
		Assert.Equal("OK", Sync());

		ListDBRanking list = RankingList(UserKey.HS_TRAIN_LEN, UserKey.HS_TOWN_TIME);
		Assert.Equal("OK", Run(list));
		// User 5 sends 1250 and so ranks first, followed by 12, 11, 10, 9, 8, 7, 6 and 4, with 3
		// (300) tenth.
		Assert.Equal(new[] { "5", "P5", "1250" }, Row(list, 1));
		Assert.Equal(new[] { "12", "P12", "1200" }, Row(list, 2));
		Assert.Equal(new[] { "3", "P3", "300" }, Row(list, 10));
		Assert.Equal("1", list.m_position.Value);
		Assert.Equal("1250", list.userScore.Value);
		Assert.Equal("Length", list.lengthOrTime.Value);

		// With bIncrement set, the action moves to the next course, HS_TOWN_TIME. Lower times rank
		// first, and 55.24 is shown as 55.2. Rows past the two times read N/A, and so does user
		// 5's position, as user 5 has no time.
		list.bIncrement.Value = true;
		Assert.Equal("OK", Run(list));
		Assert.Equal("HS_TOWN_TIME", list.courseName.Value);
		Assert.Equal(new[] { "2", "P2", "55.2" }, Row(list, 1));
		Assert.Equal(new[] { "3", "P3", "61.5" }, Row(list, 2));
		Assert.Equal(new[] { "N/A", "N/A", "N/A" }, Row(list, 3));
		Assert.Equal("N/A", list.m_position.Value);
		Assert.Equal("N/A", list.userScore.Value);
	}

	[Fact]
	public void AppDriverBalanceIsMovedIntoDistancePointsOnce()
	{
		Boot(User("7", "Rin", "appdriver_point", "150"));
		G.UserInfoManager.SetUserID("7");
		G.UserInfoManager.SetDistancePoint(20);
		Assert.Equal("OK", Sync());
		// The server's 150 is added to the local 20, and the server balance drops to 0.
		Assert.Equal(170, G.UserInfoManager.GetDistancePoint());
		Assert.Equal("0", G.AClient.GetUserVal(UserKey.APPDRIVER_POINT));
		CheckAppDriverToDistancePoint check = new CheckAppDriverToDistancePoint { HasResultEvent = Ev("has"), NoResultEvent = Ev("none"), ConvertedAppDriverPoint = new FsmInt() };
		// The check reports the 150 once, then "none"; a second sync leaves the total at 170.
		Assert.Equal("has", Run(check));
		Assert.Equal(150, check.ConvertedAppDriverPoint.Value);
		Assert.Equal("none", Run(check));
		Assert.Equal("OK", Sync());
		Assert.Equal(170, G.UserInfoManager.GetDistancePoint());
	}

	[Fact]
	public void UpdateBestScoreAfterARunSendsTheNewBests()
	{
		Boot(User("7", "Rin", "hs_office_len", "500"));
		G.UserInfoManager.SetUserID("7");
		Assert.Equal("OK", Sync());
		G.UserInfoManager.SetCourseBestLen("OFC", 640.7f);
		G.UserInfoManager.SetCourseBestTime("OFC", 33.5f);
		G.AClient.UpdateBestScore();
		// UpdateBestScore reports busy right after it is called, before the request completes.
		Assert.True(G.AClient.IsBusy());
		Wait(() => !G.AClient.IsBusy());
		// 640.7 is sent as 640, and 33.5 is sent unchanged.
		Assert.Equal("640", G.AClient.GetUserVal(UserKey.HS_OFFICE_LEN));
		Assert.Equal("33.5", G.AClient.GetUserVal(UserKey.HS_OFFICE_TIME));
	}

	[Fact]
	public void NameTypedOnTheTouchKeyboardRenamesTheUser()
	{
		Boot();
		Assert.Equal("OK", Sync());
		GetDBUserName get = new GetDBUserName { userName = new FsmString(), userId = new FsmString() };
		Run(get);
		// With no users on record, the new user is id 1 and its name reads "Input your name".
		Assert.Equal("Input your name", get.userName.Value);
		Assert.Equal("1", get.userId.Value);

		m_fsm.RunAction(new OpenTouchKeyboard { outMessage = get.userName });
		Assert.Equal("Input your name", TouchScreenKeyboard.lastOpened.text);
		// The keyboard opened with the current name; setting its text and done finishes the
		// action.
		TouchScreenKeyboard.lastOpened.text = "Mika R";
		TouchScreenKeyboard.lastOpened.done = true;
		Wait(() => !m_fsm.IsRunning);
		Run(new UpdateDBUserName { username = get.userName });
		Wait(() => !G.AClient.IsBusy());
		Assert.Equal("Mika R", G.UserInfoManager.GetUserName());
		Run(get);
		// The local name keeps "Mika R", while the name read back through GetDBUserName is
		// "Mika?R".
		Assert.Equal("Mika?R", get.userName.Value);
	}

	[Fact]
	public void WhileSyncingTheClientReportsBusyAndRefusesASecondSync()
	{
		Boot();
		// A sync started elsewhere (what SyncDB starts).
		G.AClient.StartSyncServer();
		CheckDBBusy check = new CheckDBBusy { busyEvent = Ev("busy"), noBusyEvent = Ev("free") };
		GetDBError error = new GetDBError { outMessage = new FsmString() };
		Assert.Equal("busy", Run(check));
		Run(error);
		Assert.Equal("-- BUSY --", error.outMessage.Value);
		// A second sync is refused while the first runs, and ends NG.
		Assert.Equal("NG", Sync());
		// With bWait set, the check waits until the client is free instead of reporting busy.
		check.bWait = true;
		Assert.Equal("free", Run(check));
		Assert.True(G.AClient.isAllDBData());
		Run(error);
		Assert.Equal("no error", error.outMessage.Value);
	}

	[Fact]
	public void AppDriverPointsAreReadAndWithdrawnOnlyWhenEnough()
	{
		Boot(User("7", "Rin", "appdriver_point", "100"));
		G.UserInfoManager.SetUserID("7");
		WithdrawAppDriverPoint pay = new WithdrawAppDriverPoint { appDriverPointOfPayment = 30, OKEvent = Ev("OK"), NGEvent = Ev("NG"), ErrorMsg = new FsmString() };
		GetMyAppDriverPoint mine = new GetMyAppDriverPoint { myAppDriverPoint = new FsmInt() };
		Assert.Equal("OK", Run(pay));
		Run(mine);
		// The balance of 100 less the 30 paid gives 70.
		Assert.Equal(70, mine.myAppDriverPoint.Value);
		pay.appDriverPointOfPayment = 100;
		// 100 is more than the 70 left, so the withdrawal ends NG and the balance stays 70.
		Assert.Equal("NG", Run(pay));
		Assert.Equal("Not enough points", pay.ErrorMsg.Value);
		Run(mine);
		Assert.Equal(70, mine.myAppDriverPoint.Value);
	}

	[Fact]
	public void GoAppDriverWebOpensTheOfferWallForTheSyncedUser()
	{
		Boot();
		GoAppDriverWeb go = new GoAppDriverWeb { OkEvent = Ev("OK"), NgEvent = Ev("NG") };
		// Before any sync there is no user, so the action ends NG and opens nothing.
		Assert.Equal("NG", Run(go));
		Assert.Empty(Host.OpenedURLs);
		Assert.Equal("OK", Sync());
		Assert.Equal("OK", Run(go));
		// The digest is the lowercase hex SHA-256 of identifier, media_id and the key, joined by
		// semicolons.
		string digest = Convert.ToHexStringLower(SHA256.HashData(Encoding.UTF8.GetBytes("1;0;YOUR_APPDRIVER_KEY")));
		Assert.Equal(new[] { "http://appdriver.jp/3.0.0i?media_id=0&identifier=1&digest=" + digest }, Host.OpenedURLs);
	}

	[Fact]
	public void WithTheServerStoppedTheSyncEndsNGWithTheCodesErrorMessage()
	{
		Boot();
		GameServer.Stop();
		Assert.Equal("NG", Sync());
		// A sync that has never succeeded leaves the user id at "N/A" and reports code CS300.
		Assert.Equal("N/A", G.UserInfoManager.GetUserID());
		GetDBError first = new GetDBError { outMessage = new FsmString() };
		Run(first);
		Assert.StartsWith("[CS300] Download Error=", first.outMessage.Value);

		Serve();
		Assert.Equal("OK", Sync());
		GameServer.Stop();
		// After one successful sync, a failed one reports CS100 instead.
		Assert.Equal("NG", Sync());
		GetDBError error = new GetDBError { outMessage = new FsmString() };
		Run(error);
		Assert.StartsWith("[CS100] Download Error=", error.outMessage.Value);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void ARenameTheServerDoesNotTakeIsReportedAsAnError()
	{
		Boot(User("7", "Rin"));
		G.UserInfoManager.SetUserID("7");
		Assert.Equal("OK", Sync());
		// "na" is the service's placeholder for no value, so the server keeps the old name.
		Run(new UpdateDBUserName { username = "na" });
		Wait(() => !G.AClient.IsBusy());
		GetDBError error = new GetDBError { outMessage = new FsmString() };
		Run(error);
		Assert.StartsWith("[CSM004]", error.outMessage.Value);
		Assert.Equal("Rin", G.UserInfoManager.GetUserName());
	}

	[Fact]
	public void OnADeviceWithACommaDecimalMarkTheSyncAndTheRankingListReadPointDecimals()
	{
		Boot(User("7", "Rin", "hs_town_time", "55.25"));
		G.UserInfoManager.SetUserID("7");
		G.UserInfoManager.SetCourseBestTime("Town", 42.5f);
		System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
		// fr-FR uses a comma as its decimal mark; the old culture is put back in the finally
		// block.
		System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("fr-FR");
		ListDBRanking list = RankingList(UserKey.HS_TOWN_TIME);
		try {
			Assert.Equal("OK", Sync());
			// The ranking list reads the server's point decimals and shows them in the device's form.
			Assert.Equal("OK", Run(list));
			// The local 42.5 beats the server's 55.25, and the row shows it in the comma form.
			Assert.Equal(new[] { "7", "Rin", "42,5" }, Row(list, 1));
			Assert.Equal("42,5", list.userScore.Value);
		} finally {
			System.Globalization.CultureInfo.CurrentCulture = culture;
		}
		// Once the culture is restored, the value held for the server is still in point form.
		Assert.Equal("42.5", G.AClient.GetUserVal(UserKey.HS_TOWN_TIME));
	}

	// A reply that is not the service's, such as a hotspot's sign-in page, ends the sync NG with a parse error.
	[Fact]
	public void AReplyThatIsNotTheServicesEndsTheSyncNGWithAParseError()
	{
		Boot(User("7", "Rin"));
		G.UserInfoManager.SetUserID("7");
		Assert.Equal("OK", Sync());
		// Port 0 lets the system pick a free loopback port, which is read back below for the
		// proxy.
		System.Net.Sockets.TcpListener page = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
		page.Start();
		new Thread(() => {
			try {
				for (;;) {
					using (System.Net.Sockets.TcpClient c = page.AcceptTcpClient()) {
						StreamReader request = new StreamReader(c.GetStream(), Encoding.ASCII);
						int length = 0;
						// ReadLine returns an empty string at the blank line that ends the
						// headers.
						for (string line; (line = request.ReadLine()) != ""; )
							if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase)) length = int.Parse(line.Substring(15));
						// "Content-Length:" is 15 characters, so Substring(15) leaves the number,
						// which int.Parse reads despite the leading space. The body is read before
						// replying.
						request.Read(new char[length], 0, length);
						// The Content-Length of 20 matches the body: 6 for <html>, 7 for "Sign in"
						// and 7 for </html>.
						byte[] reply = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 20\r\nConnection: close\r\n\r\n<html>Sign in</html>");
						c.GetStream().Write(reply, 0, reply.Length);
					}
				}
			} catch (Exception) {}
		}) { IsBackground = true }.Start();
		// The game's requests now go to this listener instead of the game server.
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + ((System.Net.IPEndPoint)page.LocalEndpoint).Port);
		try {
			Assert.Equal("NG", Sync());
		} finally {
			// Stopping the listener makes AcceptTcpClient throw; the catch ends the thread.
			page.Stop();
		}
		GetDBError error = new GetDBError { outMessage = new FsmString() };
		Run(error);
		// The error text must name a parse error.
		Assert.Contains("Parse Error", error.outMessage.Value);
		Assert.Empty(Host.Exceptions);
	}
}
