/*
 * Every test resets the saved values, starts the host, sends it text commands such as tap, wait,
 * drive, key and show, and asserts on the trimmed lines those commands print. Engine, Host and
 * PlayerPrefs are static and shared, so tests must run one at a time, which the assembly attribute
 * below enforces. Saved values are written before the host starts, so the scenes read them as they
 * load. A test that calls Start again or reloads a scene restarts from that state, and values not
 * deleted carry over into it.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each job played through the host's commands, on the host's own scenes.
public class GameTests {
	// Starts the game as the host does, with these saved values, and waits for the vehicle selection.
	static void Start(params (string key, int value)[] saved) {
		// Startup output goes nowhere, so only lines printed inside a later Play are captured.
		Engine.output = TextWriter.Null;
		// Clears what earlier tests saved before the given values are written.
		PlayerPrefs.DeleteAll();
		foreach (var (key, value) in saved) {
			PlayerPrefs.SetInt(key, value);
		}
		Host.Start();
		Play("wait 0.14");
	}

	// Runs the commands and returns the lines they print.
	static string[] Play(params string[] commands) {
		// A fresh writer per call means the returned lines come only from these commands.
		var output = new StringWriter();
		Engine.output = output;
		foreach (var command in commands) {
			Host.Run(command);
		}
		// Lines are split on the newline and trimmed, so a trailing carriage return or indentation
		// does not break exact matches such as screen[0].
		return output.ToString().Split('\n').Select(line => line.Trim()).ToArray();
	}

	// Picks the bus and the level in the menus, as a player does, and returns the level's first screen.
	static string[] PlayLevel(int level, int bus = 1) {
		// UnlockedLevel equal to the level makes its button tappable, and Vehicle{bus} set to 1
		// marks the bus owned, so Next chooses it instead of buying it.
		Start(("UnlockedLevel", level), ("Vehicle" + bus, 1));
		// The selection opens on bus 1, so bus 3 needs two Right taps.
		for (int i = 1; i < bus; i++) {
			Play("tap Right");
		}
		return Play("tap Next", "tap Level " + level, "wait 0.02", "show");
	}

	static bool Animating(string name) {
		// First throws if no object has that name; an enabled Animator counts as animating.
		return Engine.objects.First(obj => obj.name == name).GetComponent<Animator>().enabled;
	}

	[Fact]
	public void TheGameStartsOnTheVehicleSelection() {
		Start();
		var screen = Play("show");
		Assert.Equal("Vehicle Selection", screen[0]);
		Assert.Contains("Balance: 0 $", screen);
		Assert.Contains("Bus 1", screen);
		Assert.Contains("Price: Free", screen);
	}

	[Fact]
	public void RightAndLeftShowTheNextOrPreviousBus() {
		Start();
		// No Left button on the first bus, and, below, no Right on the third, the last one.
		Assert.DoesNotContain("Left", Play("show"));
		var second = Play("tap Right", "show");
		Assert.Contains("Bus 2", second);
		Assert.Contains("Price: 200 $", second);
		Assert.Contains("Details: City bus, 40 seats", second);
		Assert.Contains("Left", second);
		var third = Play("tap Right", "show");
		Assert.Contains("Price: 400 $", third);
		Assert.DoesNotContain("Right", third);
		Assert.Contains("Bus 2", Play("tap Left", "show"));
	}

	[Fact]
	public void NextOrBuyBuysALockedBusWithEnoughEarnings() {
		Start(("TotalEarning", 600));
		Assert.Contains("Balance: 600 $", Play("show"));
		// Buying bus 2 costs 200, so 600 becomes 400; bus 3 then costs 400, leaving 0.
		Assert.Contains("Balance: 400 $", Play("tap Right", "tap Next", "show"));
		Assert.Equal(1, PlayerPrefs.GetInt("Vehicle2"));
		Assert.Contains("Balance: 0 $", Play("tap Right", "tap Next", "show"));
		Assert.Equal(1, PlayerPrefs.GetInt("Vehicle3"));
		Start(("TotalEarning", 250));
		// On a locked bus the same button reads Buy: 250 minus 200 leaves 50.
		Assert.Contains("Balance: 50 $", Play("tap Right", "tap Buy", "show"));
	}

	[Fact]
	public void ALockedBusWithTooLittleShowsTheInsufficientCashPanel() {
		// Bus 2 is owned, so the second Right reaches bus 3, priced 400, one more than the
		// balance.
		Start(("TotalEarning", 399), ("Vehicle2", 1));
		var screen = Play("tap Right", "tap Right", "tap Next", "wait 2.4", "show");
		Assert.Contains("Insufficient Cash: Not enough cash", screen);
		Assert.Equal("Vehicle Selection", screen[0]);
		// The panel is still shown 2.4 s after the tap and gone by 2.6 s.
		Assert.DoesNotContain("Insufficient Cash: Not enough cash", Play("wait 0.2", "show"));
		Assert.Equal(0, PlayerPrefs.GetInt("Vehicle3"));
	}

	[Fact]
	public void NextOnAnOwnedBusChoosesIt() {
		Start(("Vehicle2", 1));
		Assert.Contains("scene: Level Selection", Play("tap Right", "tap Next"));
		Assert.Equal(2, PlayerPrefs.GetInt("Vehicle"));
	}

	[Fact]
	public void AboutPrivacyAndReset() {
		Start(("TotalEarning", 300));
		Assert.Contains("About Panel", Play("tap About", "show"));
		Assert.DoesNotContain("About Panel", Play("tap Close", "show"));
		Assert.Contains("open url: http://studio.example/privacypolicy.php", Play("tap Privacy"));
		Assert.Contains("Balance: 0 $", Play("tap Reset", "show"));
	}

	[Fact]
	public void TheQualityIsSetAndRemembered() {
		Start();
		var screen = Play("tap Medium", "show");
		Assert.Contains("quality: 1", screen);
		Assert.Contains("Medium Tick", screen);
		Assert.DoesNotContain("Low Tick", screen);
		Assert.DoesNotContain("Quality Dialog", Play("tap Cross", "show"));
		// Restarting without clearing the saved values shows that the quality persists and the
		// dialog no longer opens by itself.
		Host.Start();
		var restarted = Play("wait 0.14", "show");
		Assert.Contains("quality: 1", restarted);
		Assert.DoesNotContain("Quality Dialog", restarted);
		Assert.Contains("Quality Dialog", Play("tap Quality", "show"));
	}

	[Fact]
	public void TheMenuItemsAnimateOneAfterAnother() {
		Start();
		var order = new List<string>();
		string[] items = { "Rate Us", "Quality", "More Apps", "Next", "Balance", "Prices", "Right" };
		// Up to 100 frames of 0.02 s each, about 2 s in all; each item is recorded on the first
		// frame it animates, and items starting in the same frame are recorded in array order, so
		// those still pass.
		for (int frame = 0; frame < 100; frame++) {
			Play("wait 0.02");
			order.AddRange(items.Where(item => Animating(item) && !order.Contains(item)));
		}
		Assert.Equal(items, order);
	}

	[Fact]
	public void TheBackKeyQuits() {
		Start();
		Assert.Contains("quit", Play("key Escape"));
		Assert.True(Engine.quit);
	}

	[Fact]
	public void OnlyUnlockedLevelsCanBeTapped() {
		Start(("UnlockedLevel", 2));
		var screen = Play("tap Next", "wait 0.02", "show");
		Assert.Contains("ad: revenue", screen);
		Assert.Contains("Level 2", screen);
		Assert.Contains("Level 3 (can't tap)", screen);
		Assert.DoesNotContain("scene: GamePlay", Play("tap Level 3"));
		// Take(3) checks the first three lines and their order: click sound, then ad, then scene
		// change.
		Assert.Equal(new[] { "sound: click", "ad: revenue", "scene: Vehicle Selection" }, Play("tap Back").Take(3));
		Start();
		Assert.Contains("scene: GamePlay", Play("tap Next", "tap Level 1"));
		Assert.Equal(1, PlayerPrefs.GetInt("Level"));
	}

	[Fact]
	public void AScriptsErrorIsLoggedAndTheGameGoesOn() {
		// An UnlockedLevel of 11 makes a script throw; the error is printed as a line and the
		// level list still shows Level 10.
		Start(("UnlockedLevel", 11));
		var screen = Play("tap Next", "wait 0.02", "show");
		Assert.Contains(screen, line => line.StartsWith("error: IndexOutOfRangeException"));
		Assert.Contains("Level 10", screen);
	}

	[Fact]
	public void TheChosenBusStandsAtTheLevelsSpawnWithTheFirstPassenger() {
		var screen = PlayLevel(3, 2);
		Assert.Contains("Bus 2 at 200.0 0.0 0.0 heading 0", screen);
		Assert.DoesNotContain(screen, line => line.StartsWith("Bus 1") || line.StartsWith("Bus 3") || line == "Level 1" || line == "Stop 2");
		Assert.Contains("Level 3", screen);
		// Matched by prefix because a heading follows; exactly one passenger stands there.
		Assert.Single(screen, line => line.StartsWith("Passenger at 204.0 0.0 20.0"));
	}

	[Fact]
	public void TheClocksCountDownAndTurnRed() {
		var screen = PlayLevel(1);
		Assert.Contains("Time:  5:00", screen);
		Assert.Contains("Earning: 0 XP", screen);
		// Elapsed is about 1.52 s, so 298.48 s remain and show as 4:58; then 45.48 s show as 45
		// Sec, and 9.48 s as 09 Sec in red.
		Assert.Contains("Time:  4:58", Play("wait 1.5", "show"));
		Assert.Contains("Time:  45 Sec", Play("wait 253", "show"));
		Assert.Contains("Time:  09 Sec (red)", Play("wait 36", "show"));
	}

	[Fact]
	public void AStraightStopOnAPickupBoardsThePassenger() {
		PlayLevel(1);
		// drive takes x, z and a heading: stopping on the pickup at heading 12 leaves it in place,
		// while heading 5 starts boarding.
		Assert.Contains("Pickup at 0.0 0.0 20.0 heading 0", Play("drive 0 20 12", "show"));
		var held = Play("drive 0 20 5", "drive 0 30 0", "show");
		Assert.Contains("the bus is held", held);
		Assert.Contains("Drop Time: 79 sec", held);
		Assert.Contains("Drop-off at 0.0 0.0 60.0 heading 0", held);
		Assert.DoesNotContain(held, line => line.StartsWith("Pickup"));
		// Boarding still holds the bus 2.9 s after the stop and releases it by 3.0 s.
		var boarded = Play("wait 2.9", "show");
		Assert.DoesNotContain(boarded, line => line.StartsWith("Passenger at"));
		Assert.Contains("the bus is held", Play("drive 0 30 0"));
		Assert.DoesNotContain("the bus is held", Play("wait 0.1", "drive 0 30 0"));
	}

	[Fact]
	public void DeliveringBothPassengersCompletesTheLevel() {
		PlayLevel(1);
		// Each delivery adds 100 XP, and the second passenger then appears at 4 0 120.
		var dropped = Play("drive 0 20 0", "wait 3", "drive 0 60 0", "show");
		Assert.Contains("Earning: 100 XP", dropped);
		Assert.Contains(dropped, line => line.StartsWith("Passenger at 1.5 0.0 62.0"));
		Assert.Contains("Passenger at 4.0 0.0 120.0 heading 0", dropped);
		var last = Play("wait 3", "drive 0 120 0", "wait 3", "drive 0 160 0", "wait 5", "show");
		Assert.Contains("Mission Complete", last);
		Assert.Contains("Earning: 200 XP", last);
		// Passengers are gone 1.1 s after completion, and the results scene has loaded after 1.02
		// s more.
		Assert.DoesNotContain(Play("wait 1.1", "show"), line => line.StartsWith("Passenger at"));
		var results = Play("wait 1.02", "show");
		Assert.Contains("scene: Game Over", results);
		Assert.Contains("Level Complete", results);
		Assert.Contains("Passengers: 2", results);
		Assert.Contains("Earning: 200 $", results);
		// The earnings go from 0 to 200 in TotalEarning, and level 2 is unlocked.
		Assert.Equal(200, PlayerPrefs.GetInt("TotalEarning"));
		Assert.Equal(2, PlayerPrefs.GetInt("UnlockedLevel"));
	}

	[Fact]
	public void AMissedPassengerShowsTheNextOneOrEndsTheLevel() {
		PlayLevel(1);
		// Waiting 81 s passes the 79 s drop time.
		var missed = Play("drive 0 20 0", "wait 81", "show");
		Assert.Contains("Passenger Missed", missed);
		Assert.Contains("Passenger at 4.0 0.0 120.0 heading 0", missed);
		Assert.Contains("Passenger Missed (off screen)", Play("wait 3", "show"));
		// Missing the last passenger with none delivered saves Crash, while after one delivery the
		// same miss gives Level Complete.
		var crash = Play("drive 0 120 0", "wait 80.02", "show");
		Assert.Contains("Crash", crash);
		Assert.Equal("Crash", PlayerPrefs.GetString("GameOver"));
		PlayLevel(1);
		var complete = Play("drive 0 20 0", "wait 3", "drive 0 60 0", "wait 3", "drive 0 120 0", "wait 88", "show");
		Assert.Contains("Level Complete", complete);
	}

	[Fact]
	public void WhenTheLevelClockRunsOutTheResultsCome() {
		PlayLevel(1);
		// 300.02 s is just past the five-minute level clock.
		var timeUp = Play("wait 300.02", "show");
		Assert.Contains("Time Up", timeUp);
		Assert.DoesNotContain("Crash", timeUp);
		Assert.Contains("Earning: 0 $", timeUp);
		PlayLevel(1);
		var complete = Play("drive 0 20 0", "wait 3", "drive 0 60 0", "wait 300.02", "show");
		Assert.Contains("Level Complete", complete);
		Assert.Contains("Earning: 100 $", complete);
		Assert.Contains("Passengers: 1", complete);
	}

	[Fact]
	public void PauseStopsTheClocksUntilResumeAndItsMenuWorks() {
		PlayLevel(1);
		// The tap comes 0.02 s in, so 299.98 s remain and show as 4:59 however long the pause
		// lasts; one second after Resume, 298.98 shows as 4:58.
		var paused = Play("tap Pause", "wait 5", "show");
		Assert.Contains("ad: revenue", paused);
		Assert.Contains("Pause Menu", paused);
		Assert.Contains("Time:  4:59", paused);
		Assert.Equal(0, AudioListener.volume);
		var resumed = Play("tap Resume", "wait 1", "show");
		Assert.Contains("Time:  4:58", resumed);
		Assert.DoesNotContain("Pause Menu", resumed);
		Assert.Equal(1, AudioListener.volume);
		// Restart loads the level 2 s later: not yet at 1.9 s, done by 2.0.
		Assert.DoesNotContain("scene: GamePlay", Play("tap Pause", "tap Restart", "wait 1.9"));
		Assert.Contains("scene: GamePlay", Play("wait 0.1"));
		Assert.Contains("scene: Vehicle Selection", Play("wait 0.02", "tap Pause", "tap Menu"));
		PlayLevel(1);
		Assert.Contains("scene: Game Over", Play("tap Pause", "tap Skip"));
	}

	[Fact]
	public void TheCameraFollowsBehindAndAboveTheBus() {
		PlayLevel(1);
		// After driving to x 0, z 10 at heading 90 and waiting 2 s, the camera sits 6 units back
		// along the heading and 1.5 up.
		Assert.Contains("Main Camera at -6.0 1.5 10.0 heading 90", Play("drive 0 10 90", "wait 2", "show"));
	}

	[Fact]
	public void TheResultsShowTheLevelAndUnlockOnlyAfterTheHighest() {
		// Level 10 equals the highest unlocked, so the results add 300 to the 50 saved, giving
		// 350, and unlock level 11; level 10 shows no Next.
		Start(("Level", 10), ("UnlockedLevel", 10), ("Earning", 300), ("TotalEarning", 50), ("Time", 120), ("Passenger", 2));
		PlayerPrefs.SetString("GameOver", "LevelComplete");
		Engine.Load("Game Over");
		var screen = Play("wait 0.02", "show");
		Assert.Equal(2, screen.Count(line => line == "ad: cross promotion"));
		Assert.Contains("Level Complete", screen);
		Assert.DoesNotContain("Next", screen);
		Assert.Contains("Time:  120 Sec", screen);
		Assert.Equal(350, PlayerPrefs.GetInt("TotalEarning"));
		Assert.Equal(11, PlayerPrefs.GetInt("UnlockedLevel"));
		// Replaying level 3 shows Next but leaves UnlockedLevel at 11.
		PlayerPrefs.SetInt("Level", 3);
		Engine.Load("Game Over");
		Assert.Contains("Next", Play("wait 0.02", "show"));
		Assert.Equal(11, PlayerPrefs.GetInt("UnlockedLevel"));
	}

	[Fact]
	public void TheResultsButtonsPlayOnOrGoHome() {
		Start(("Level", 3), ("Vehicle", 1));
		PlayerPrefs.SetString("GameOver", "LevelComplete");
		Engine.Load("Game Over");
		Assert.Contains("scene: GamePlay", Play("wait 0.02", "tap Next"));
		// Next stores level 3 plus one; Restart then keeps the stored 4.
		Assert.Equal(4, PlayerPrefs.GetInt("Level"));
		Engine.Load("Game Over");
		Assert.Contains("scene: GamePlay", Play("wait 0.02", "tap Restart"));
		Assert.Equal(4, PlayerPrefs.GetInt("Level"));
		Engine.Load("Game Over");
		Play("wait 0.02");
		Assert.Equal(new[] { "sound: click", "ad: revenue", "scene: Vehicle Selection" }, Play("tap Home").Take(3));
	}
}
