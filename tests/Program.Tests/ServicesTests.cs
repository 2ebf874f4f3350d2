/*
 * Tests the game's paid and online services through its own buttons and managers: store purchases
 * on both platforms, restoring an unconsumed purchase, cloud save and load from the settings bar,
 * analytics events, notifications on focus changes, and the server time request. Each test starts
 * a game over a fresh save folder. It reads balances through Gems and Coins and checks them
 * against text returned by Game.Log. Process-wide settings that a test changes, the UNITY_PLATFORM
 * variable and MonkeyTimer.PATH_SERVER, are put back in a finally block so later tests see the old
 * values. The time test answers the game's HTTP request itself on a loopback HttpListener, and
 * Serve keeps frames running while it waits.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

public class ServicesTests
{
	/// <summary>
	/// Both helpers fetch the profile anew on each call, so a value read before an action is
	/// compared with whatever profile is current after it, including one swapped in by a cloud
	/// load.
	/// </summary>
	static double Gems() { return StaticHelper.GetUserProfile().getUserDiamond(); }
	static double Coins() { return StaticHelper.GetUserProfile().getUserCoins(); }

	[Fact]
	public void BuyingCoinsFromTheCoinListIsCreditedOnlyWhenPaid()
	{
		Game.Start(Game.NewSaveFolder());
		var top = MainGame2DUI.Instance().GetActorInforBox();
		// The coin button on the top bar is pressed first so the pack list is shown before its
		// first entry is taken.
		top.btnCoin.onClick.Invoke();
		var pack = top.sellObjs[0];
		double coins = Coins();

		// Until SucceedNextPurchase is called, the purchase is expected to end unpaid and leave
		// the balance untouched.
		string unpaid = Game.Log(() => pack.GetButton().onClick.Invoke());
		Assert.Contains("purchase of coin_80000 not paid", unpaid);
		Assert.Equal(coins, Coins());

		// Only the next purchase is marked paid, so the same button now adds exactly 80000: a
		// balance of c becomes c + 80000.
		AndroidInAppPurchaseManager.SucceedNextPurchase();
		string paid = Game.Log(() => pack.GetButton().onClick.Invoke());
		Assert.Equal(coins + 80000, Coins());
		Assert.Contains("Analytics transaction coin_80000 8 HKD", paid);
	}

	[Fact]
	public void RestoringPurchasesCreditsAPaidPackNotYetConsumedOnce()
	{
		// Paid while the game was not running (it stopped before the consume): the store still owns it.
		Host.Reset();
		AndroidInAppPurchaseManager.SucceedNextPurchase();
		AndroidInAppPurchaseManager.Client.Purchase(PurchaseItem.diamond_75.ToString());
		Game.Start(Game.NewSaveFolder());
		double gems = Gems();

		InAppPurchaseManager.GetInstance().RecoverLastItem();
		Assert.Equal(gems + 75, Gems());
		// A second restore checks the once-only rule: the balance stays at gems + 75, not gems +
		// 150.
		InAppPurchaseManager.GetInstance().RecoverLastItem();
		Assert.Equal(gems + 75, Gems());
	}

	[Fact]
	public void OnlyAPaidAndVerifiedStorePurchaseCreditsThePack()
	{
		// The variable is read first so the finally block can restore it, whatever it held,
		// including null.
		string platform = Environment.GetEnvironmentVariable("UNITY_PLATFORM");
		try
		{
			// The editor's shortcut finishes a purchase without any store: nothing is given.
			Environment.SetEnvironmentVariable("UNITY_PLATFORM", "WindowsEditor");
			Game.Start(Game.NewSaveFolder());
			double gems = Gems();
			InAppPurchaseManager.GetInstance().InAppPurchaseRequest(PurchaseItem.diamond_40, null);
			Assert.Equal(gems, Gems());

			// A new game over a new save is started for the iPhone case, and the balance is read
			// again from it.
			Environment.SetEnvironmentVariable("UNITY_PLATFORM", "IPhonePlayer");
			Game.Start(Game.NewSaveFolder());
			gems = Gems();
			// With no purchase marked paid, the iOS path must log "not paid" and give nothing.
			Assert.Contains("not paid", Game.Log(() => InAppPurchaseManager.GetInstance().InAppPurchaseRequest(PurchaseItem.diamond_40, null)));
			Assert.Equal(gems, Gems());

			// Paid: the receipt is verified against both store addresses, and credited once.
			IOSInAppPurchaseManager.SucceedNextPurchase();
			InAppPurchaseManager.GetInstance().InAppPurchaseRequest(PurchaseItem.diamond_40, null);
			// Credited once: exactly gems + 40.
			Assert.Equal(gems + 40, Gems());
		}
		finally
		{
			Environment.SetEnvironmentVariable("UNITY_PLATFORM", platform);
		}
	}

	[Fact]
	public void ACloudLoadFromTheSettingsReplacesTheProfileInPlayAndRebuildsTheWorld()
	{
		Game.Start(Game.NewSaveFolder());
		var bar = MainGame2DUI.Instance().settingBar;
		// The settings panel is opened first, since its save and load buttons are pressed from
		// there.
		bar.btnSetting.onClick.Invoke();
		// Half a second of frames lets the save finish before its log is read.
		string saved = Game.Log(() => { bar.btnSave.onClick.Invoke(); Host.Run(0.5f); });
		Assert.Contains("Game Saves Successfully", saved);
		double coins = Coins();
		// The 500 coins added after the save are what the load must undo: afterwards the balance
		// is back to the saved value.
		StaticHelper.addUserProfileValue_Coin(500);
		// The tile held from before the load shows whether the world was rebuilt: the old object
		// must be gone and a new tile 0 must exist.
		var floorBox = FloorController.Instance().GetFloorBox(0);
		Assert.NotNull(floorBox);

		string loaded = Game.Log(() =>
		{
			bar.btnLoad.onClick.Invoke();
			bar.btnCloudYes.onClick.Invoke();
			Host.Run(0.5f);
		});
		Assert.DoesNotContain("Error", loaded);
		Assert.Equal(coins, Coins());
		// Unity's overloaded == reports a destroyed object as null while the reference is still
		// set, so Assert.True with == is used here instead of Assert.Null.
		Assert.True(floorBox == null);
		Assert.NotNull(FloorController.Instance().GetFloorBox(0));
		Assert.False(MainGame2DUI.Instance().IsShowMask());
	}

	[Fact]
	public void ACloudLoadThatFindsNoGoodSaveLeavesTheGameAsItIs()
	{
		string save = Game.NewSaveFolder();
		Game.Start(save);
		var bar = MainGame2DUI.Instance().settingBar;
		double coins = Coins();
		// Each call presses Load, confirms the cloud prompt, runs the given seconds of frames and
		// returns the log of all of it.
		Func<float, string> load = seconds => Game.Log(() =>
		{
			bar.btnLoad.onClick.Invoke();
			bar.btnCloudYes.onClick.Invoke();
			Host.Run(seconds);
		});

		// Not signed in yet: the load signs in, and its wait runs out.
		Assert.Contains("Available Game Saves Load failed of Time", load(8.5f));
		// A second load given only 0.2 seconds must end with the in-middle failure, not the
		// time-out.
		Assert.Contains("Available Game Saves Load failed In Middle (NULL)", load(0.2f));
		// Signed in now: the game's own cloud save writes a file, which is then damaged.
		Assert.Contains("Game Saves Successfully", Game.Log(() => { bar.btnSave.onClick.Invoke(); Host.Run(0.5f); }));
		// Every .bytes file under SavedGames is overwritten with three bytes, so the saved game
		// can no longer be read.
		foreach (var file in Directory.GetFiles(Path.Combine(save, "SavedGames"), "*.bytes"))
			File.WriteAllBytes(file, new byte[] { 1, 2, 3 });
		Assert.Contains("Load save fail.", load(0.2f));
		// A refused load must leave the coins and the mask as they were.
		Assert.Equal(coins, Coins());
		Assert.False(MainGame2DUI.Instance().IsShowMask());
	}

	[Fact]
	public void GameEventsReachAnalyticsAndTheLeaderboardButtonOpensTheLeaderboards()
	{
		Game.Start(Game.NewSaveFolder());
		var ui = MainGame2DUI.Instance();
		var buy = ui.mainBuildingBox.buyBuildingBox;
		// The house page's first visible card is bought on tile 1; the log must carry
		// UserBuyDataEvent with the building type as key.
		ui.shopBar.btnShop.onClick.Invoke();
		buy.btnHouse.onClick.Invoke();
		Host.Run(0.5f);
		buy.buildingBoxObjs.First(c => c.gameObject.activeSelf).btnBuy.onClick.Invoke();
		var plot = FloorController.Instance().GetFloorBox(1);
		Game.Tap(plot.GetFloor());
		string placed = Game.Log(() => { buy.btnYes.onClick.Invoke(); Host.Run(1); });
		Assert.Contains("Analytics event UserBuyDataEvent {_1_MAIN_1_BETA_0_1=1}", placed);
		// Gems and coins are added so the speed-up on the build box can be paid for.
		StaticHelper.addUserProfileValue_Gem(1000);
		StaticHelper.addUserProfileValue_Coin(100000);
		Game.Tap(plot.GetFloor());
		var build = ui.GetPopupFuncationBox().GetBuildBox();
		string bought = Game.Log(() => { build.btnStart.onClick.Invoke(); Host.Run(1); });
		Assert.Contains("Analytics event UserBuyDataEvent {SpeedUp_Build=1}", bought);

		var bar = ui.settingBar;
		bar.btnSetting.onClick.Invoke();
		Assert.Contains("leaderboards shown", Game.Log(() => bar.btnRank.onClick.Invoke()));
	}

	[Fact]
	public void LeavingSchedulesNotificationsAndReturningCancelsThemAndMeasuresTheTimeAway()
	{
		Game.Start(Game.NewSaveFolder());
		// Losing focus must schedule at least one notification and leave it pending.
		string left = Game.Log(() => Host.Focus(false));
		Assert.Contains("scheduled in", left);
		Assert.NotEmpty(AndroidNotificationManager.Instance.pending);

		// The clock moves on 607 seconds while the game is away; regaining focus must cancel every
		// pending notification and report exactly that span.
		Host.Skip(607);
		string back = Game.Log(() => Host.Focus(true));
		Assert.Contains("All notifications cancelled", back);
		Assert.Contains("TravelTime: 607s", back);
		Assert.Empty(AndroidNotificationManager.Instance.pending);
	}

	[Fact]
	public void TheServerTimeCheckAsksTheTimeServerAndSkipsAnError()
	{
		Game.Start(Game.NewSaveFolder());
		// Port 0 lets the system pick a free port; the probe is stopped again so the HttpListener
		// can bind the same port on 127.0.0.1.
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		var listener = new HttpListener();
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		// The static server address is saved here and restored in the finally block.
		string old = MonkeyTimer.PATH_SERVER;
		try
		{
			MonkeyTimer.PATH_SERVER = "127.0.0.1:" + port;
			string form = null;
			long time = 0;
			MonkeyTimer.GetServerTime(t => time = t);
			// The reply wraps the digits in a leading space and a trailing newline; the callback
			// must still get them as one long, and the posted form must be exactly UserID=0.
			Serve(listener, 200, " 20240102030405\n", body => form = body, () => time != 0);
			Assert.Equal(20240102030405L, time);
			Assert.Equal("UserID=0", form);

			time = 0;
			MonkeyTimer.GetServerTime(t => time = t);
			// With status 500 the callback must never run: done never turns true, so Serve ends
			// two seconds after answering and time is still 0.
			Serve(listener, 500, "", body => { }, () => false);
			Assert.Equal(0, time);
		}
		finally
		{
			MonkeyTimer.PATH_SERVER = old;
			listener.Stop();
		}
	}

	// Answers one request of the game with the given status and text, running frames until done(),
	// at most 10 seconds of real time (two seconds once answered).
	static void Serve(HttpListener listener, int status, string reply, Action<string> request, Func<bool> done)
	{
		// The request is accepted asynchronously and polled for 10 ms per pass, so game frames
		// keep running and the game's request can be sent at all.
		var context = listener.GetContextAsync();
		var deadline = DateTime.UtcNow.AddSeconds(10);
		while (!done() && DateTime.UtcNow < deadline)
		{
			if (context != null && context.Wait(10))
			{
				request(new System.IO.StreamReader(context.Result.Request.InputStream).ReadToEnd());
				context.Result.Response.StatusCode = status;
				byte[] bytes = System.Text.Encoding.ASCII.GetBytes(reply);
				context.Result.Response.OutputStream.Write(bytes, 0, bytes.Length);
				context.Result.Response.Close();
				// Clearing context answers the request only once; the deadline is cut to two
				// seconds so a done() that never turns true, as in the error case, still ends the
				// loop.
				context = null;
				deadline = DateTime.UtcNow.AddSeconds(2);
			}
			// A frame runs on every pass, answered or not, so the game can read the reply and call
			// back.
			Host.Frame();
		}
	}
}
