/*
 * Plays whole games through Player.Run from scripted commands and checks the log it prints: scene
 * loads, the stubs' ad and quit lines, and the object lines of each show. Play clears the stored
 * settings, can seed the unlocked count, and returns the log without carriage returns; Shows cuts
 * out the parts the shows printed. The prefixes Menu, Level1 and Finish take a fresh game to the
 * main menu, into Level 1 past its objective, and over the finish line.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	/// <summary>
	/// 5.2 seconds is 260 frames, past the switch to the main menu that the first test places
	/// between 4.9 and 5.1 seconds.
	/// </summary>
	const string Menu = "wait 5.2\n";
	const string Level1 = Menu + "click Play\nclick Truck2\nclick Level1\nclick Ok\n";
	/// <summary>
	/// At 10 units a second the truck passes the finish at z 150 after 15 of the 20 seconds.
	/// </summary>
	const string Finish = "drive 10\nwait 20\n";

	// Each play is a fresh game, but for a stored unlocked count: the settings outlive the player.
	static string Play(string commands, int? storedUnlockedLevels = null)
	{
		// PlayerPrefs is static, so without this one test's settings would reach the next.
		PlayerPrefs.DeleteAll();
		if (storedUnlockedLevels is int count)
			PlayerPrefs.SetInt("unlockedLevels", count);
		var output = new StringWriter();
		Player.Run(new StringReader(commands), output);
		// WriteLine uses the platform newline; dropping \r lets the asserts use \n alone.
		return output.ToString().Replace("\r", "");
	}

	// What each show printed, from its scene line on.
	static string[] Shows(string output) => output.Split("\nscene ").Where(part => part.Contains(" at ")).Select(part => part + "\n").ToArray();

	[Fact]
	public void SplashSlidesInThenLoadsMainMenuAtFiveSeconds()
	{
		var output = Play("wait 4.9\nshow\nwait 0.2\n");
		// Shows keeps the parts that hold an object line, split at each "\nscene ", so this first
		// one is the Splash show with its "scene " prefix cut off.
		var splash = Shows(output)[0];
		Assert.StartsWith("0 Splash\n", splash);
		Assert.Contains("\nFinger at 190.0,240.0,0.0\n", splash);
		Assert.Contains("\nFeed at 400.0,240.0,0.0\n", splash);
		Assert.EndsWith("scene 1 Main Menu\nAds initialized\nUnity ad\n", output);
	}

	[Fact]
	public void MainMenuButtonsSlideInAndOpenTheirScreens()
	{
		var output = Play("wait 10.2\nshow\nclick More\nclick Exit\nshow\n");
		Assert.Contains("\nPlay interactable=True at 400.0,200.0,0.0\nMore interactable=True at 400.0,125.0,0.0\nExit interactable=True at 400.0,50.0,0.0\n", output);
		Assert.Contains("\nMore apps\nChartboost interstitial\n", output);
		var exit = Shows(output).Last();
		Assert.Contains("\nExitDialog at", exit);
		Assert.DoesNotContain("\nPlay ", exit);
		Assert.Contains("\nPlay interactable=True", Play(Menu + "click Exit\nclick No\nshow\n"));
	}

	[Fact]
	public void YesAndEscapeQuit()
	{
		Assert.EndsWith("quit\n", Play(Menu + "click Exit\nclick Yes\nshow\n"));
		var escape = Play(Menu + "escape\nwait 0.1\nshow\n");
		Assert.EndsWith("quit\n", escape);
		Assert.DoesNotContain("scene 1 Main Menu\nMain Menu at", escape);
	}

	[Fact]
	public void UnityAdShowsOnEveryOtherMenuStart()
	{
		const string failToMenu = "click Play\nclick Truck1\nclick Level1\nclick Ok\nroll 90\nwait 0.1\nclick MainMenu\n";
		var output = Play(Menu + failToMenu + failToMenu);
		// Skip(1) drops the text before the first menu visit; each piece runs to the next visit,
		// giving one flag per menu start.
		var visits = output.Split("scene 1 Main Menu").Skip(1).Select(visit => visit.Contains("Unity ad"));
		Assert.Equal(new[] { true, false, true }, visits);
	}

	[Fact]
	public void SoundAndMusicButtonsSwitchTheAudioInMenuAndLevels()
	{
		var output = Play(Menu + "click Music\nclick Sound\nwait 0.1\nshow\nclick Play\nclick Truck1\nclick Level1\nwait 0.1\nshow\nclick Ok\nroll 90\nwait 0.1\nclick MainMenu\nwait 0.1\nshow\nclick Music\nclick Sound\nwait 0.1\nshow\n");
		// Shows 0 and 2 are the menu before and after the level, 1 is the level, and 3 is the menu
		// after both buttons are pressed again.
		var shows = Shows(output);
		// Back in the menu the choices stay, and one press of each turns it on again.
		foreach (var (menu, state) in new[] { (shows[0], "Off"), (shows[2], "Off"), (shows[3], "On") })
		{
			Assert.Contains("\nSound interactable=True sprite=Sound" + state + " at", menu);
			Assert.Contains("\nMusic interactable=True sprite=Music" + state + " at", menu);
			Assert.Contains("\nMenu Sound audio=" + state.ToLower() + " at", menu);
			Assert.Contains("\nMenu Music audio=" + state.ToLower() + " at", menu);
		}
		Assert.Contains("\nRing audio=off at", shows[1]);
		Assert.Contains("\nLevel Music audio=off at", shows[1]);
	}

	[Fact]
	public void MusicPressesCycleOffAndOn()
	{
		var output = Play(Menu + "click Music\nwait 0.1\nclick Music\nwait 0.1\nshow\nclick Music\nwait 0.1\nshow\nclick Music\nwait 0.1\nclick Sound\nclick Sound\nshow\nclick Play\nclick Truck1\nclick Level1\nwait 0.1\nshow\n");
		var shows = Shows(output);
		Assert.Contains("sprite=MusicOn", shows[0]);
		Assert.Contains("\nMenu Music audio=on", shows[0]);
		Assert.Contains("sprite=MusicOff", shows[1]);
		Assert.Contains("\nMenu Music audio=off", shows[1]);
		Assert.Contains("sprite=MusicOn", shows[2]);
		Assert.Contains("sprite=SoundOn", shows[2]);
		Assert.Contains("\nMenu Sound audio=on", shows[2]);
		Assert.Contains("\nRing audio=on", shows[3]);
		Assert.Contains("\nLevel Music audio=on", shows[3]);
	}

	[Fact]
	public void ChosenTruckShowsInTheLevel()
	{
		var output = Play(Menu + "click Play\nclick Truck1\nclick Level1\nshow\n");
		Assert.Contains("scene 2 Vehicle Selection\nscene 3 Level Selection\n", output);
		var level = Shows(output)[0];
		Assert.Contains("\nTruck Body 1 at", level);
		Assert.Contains("\nVehicle 1 at", level);
		// The unchosen body and vehicle stay inactive, so show does not print them.
		Assert.DoesNotContain("\nTruck Body 2 at", level);
		Assert.DoesNotContain("\nVehicle 2 at", level);
	}

	[Fact]
	public void LevelSelectionOpensUnlockedLevelsAndGoesBack()
	{
		var output = Play(Menu + "click Play\nclick Truck2\nclick Level2\nclick Next\nshow\nclick Back\nclick Truck2\nclick Level1\n");
		// Level2 cannot be pressed before browsing reaches it, and then it shows as locked. Back
		// returns to vehicle selection, and the second pass loads Level 1 as scene 4.
		Assert.Contains("\nLevel2 cannot be pressed\n", output);
		var browsed = Shows(output)[0];
		Assert.Contains("\nLevel2 interactable=False at", browsed);
		Assert.Contains("\nPrevious interactable=True at", browsed);
		Assert.DoesNotContain("\nLevel1 ", browsed);
		Assert.EndsWith("scene 2 Vehicle Selection\nscene 3 Level Selection\nAdMob interstitial\n0\nscene 4 Level 1\n", output);
	}

	[Fact]
	public void StoredUnlockedCountIsCappedAtTotalLevels()
	{
		var output = Play(Menu + "click Play\nclick Truck2\nclick Next\nshow\n", 12);
		// The stored 12 is logged as 10 and leaves Level2 open.
		Assert.Contains("\nAdMob interstitial\n10\n", output);
		Assert.Contains("\nLevel2 interactable=True at", Shows(output)[0]);
	}

	[Fact]
	public void BrowseArrowsHideAtBothEnds()
	{
		var nine = string.Concat(Enumerable.Repeat("click Next\n", 9));
		var output = Play(Menu + "click Play\nclick Truck2\nwait 0.1\nclick Previous\n" + nine + "wait 0.1\nclick Next\nshow\n");
		Assert.Contains("\nPrevious cannot be pressed\n", output);
		Assert.Contains("\nNext cannot be pressed\n", output);
		var last = Shows(output)[0];
		Assert.Contains("\nLevel10 interactable=False at", last);
		Assert.Contains("\nPrevious interactable=True at", last);
		Assert.DoesNotContain("\nNext ", last);
	}

	[Fact]
	public void DrivingThroughTheLevelCollectsAndSucceeds()
	{
		var output = Play(Menu + "click Play\nclick Truck2\nclick Level1\nshow\ndrive 10\nwait 1\nshow\nclick Ok\nwait 20\nshow\nclick Levels\nclick Next\nshow\n");
		var shows = Shows(output);
		Assert.Contains("\nObjective at", shows[0]);
		Assert.Contains("\nTruck Body 2 at", shows[0]);
		Assert.Contains("\nVehicle 2 at", shows[0]);
		// The objective is still up, so one second of driving has not moved the truck.
		Assert.Contains("\nMonster_complete physics at 0.0,0.0,0.0\n", shows[1]);
		foreach (var line in new[] { "Coins text=3", "Diamonds text=1", "End Camera", "Success Dialog", "Score text=3", "Diamond Score text=1", "Total Score text=3" })
			Assert.Contains("\n" + line + " at", shows[2]);
		Assert.DoesNotContain("\nCoin 1 at", shows[2]);
		Assert.DoesNotContain("\nDiamond at", shows[2]);
		Assert.Contains("\nLevel2 interactable=True at", shows[3]);
	}

	[Fact]
	public void SpeedZoneFailsBelowTheMinimumFromThenOn()
	{
		// Speed 3 is under the minimum of 5 set in Player.Level, but 10 s of it reach only z 30,
		// short of the speed zone at 60. Then 5 s at 10 reach z 80, past the zone, and speed 3 now
		// fails the run.
		var output = Play(Level1 + "drive 3\nwait 10\ndrive 10\nwait 5\nshow\ndrive 3\nwait 0.1\nshow\n");
		var shows = Shows(output);
		Assert.DoesNotContain("\nFailed Dialog at", shows[0]);
		Assert.Contains("\nFailed Dialog at", shows[1]);
	}

	[Fact]
	public void FloorAboveOrBesideFailsTheRun()
	{
		foreach (var roll in new[] { "180", "90", "-90" })
			Assert.Contains("\nFailed Dialog at", Shows(Play(Level1 + "roll " + roll + "\nwait 0.1\nshow\n"))[0]);
	}

	[Fact]
	public void LevelDialogsPauseRestartAndMove()
	{
		Assert.EndsWith("scene 3 Level Selection\nAdMob interstitial\n0\n", Play(Level1 + "roll 90\nwait 0.1\nclick Levels\n"));
		Assert.Equal(1, AudioListener.volume);
		var output = Play(Level1 + "click Pause\nshow\nclick Resume\nclick Pause\nclick Restart\nclick Ok\n" + Finish + "click Restart\nclick Ok\n" + Finish + "show\nclick Next\nclick Ok\nclick Pause\nclick MainMenu\n");
		Assert.Contains("scene 4 Level 1\nUnity ad\nscene 4 Level 1\n", output);
		Assert.Contains("\nPause Dialog at", Shows(output)[0]);
		// Two finished runs of three coins, with a restart between them, give a total of 6.
		Assert.Contains("\nTotal Score text=6 at", Shows(output)[1]);
		Assert.EndsWith("scene 5 Level 2\nUnity ad\nscene 1 Main Menu\nAds initialized\n", output);
	}

	[Fact]
	public void SuccessFailureAndPauseExcludeEachOther()
	{
		// 14.5 s at 10 stop the truck at z 145, short of the finish. Paused and upside down for 5
		// s, neither dialog shows. A second roll of 180 brings z to 360, and 3.5 s after resuming
		// reach the finish. A roll after success does not fail it.
		var paused = Play(Level1 + "drive 10\nwait 14.5\nclick Pause\nroll 180\nwait 5\nshow\nroll 180\nclick Resume\nwait 3.5\nshow\nroll 90\nwait 0.1\nshow\n");
		var shows = Shows(paused);
		Assert.DoesNotContain("\nFailed Dialog at", shows[0]);
		Assert.DoesNotContain("\nSuccess Dialog at", shows[0]);
		Assert.Contains("\nSuccess Dialog at", shows[1]);
		Assert.Contains("\nSuccess Dialog at", shows[2]);
		Assert.DoesNotContain("\nFailed Dialog at", shows[2]);
	}

	[Fact]
	public void UnlockedLevelsOnlyRise()
	{
		// Finishing Level 2 unlocks Level 3, and finishing Level 1 again afterwards leaves Level3
		// open two Next presses in.
		var output = Play(Level1 + Finish + "click Next\nclick Ok\n" + Finish + "click Levels\nclick Level1\nclick Ok\n" + Finish + "click Levels\nclick Next\nclick Next\nshow\n");
		Assert.Contains("\nLevel3 interactable=True at", Shows(output)[0]);
	}
}
