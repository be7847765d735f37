using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// Plays levels through the example host and the frame loop, with clicks at the buttons' rects at
// 1024x768: start 800 700, pause 50 100, resume and next 500 340, restart 300 450, home 600 450.
public class GUI_ControllerTests {
	/// <summary>
	/// Screen, Time and PlayerPrefs are static and shared by all tests, so each one starts at
	/// 1024x768, with timeScale 1, sound 0 and PlayedLevels 0.
	/// </summary>
	public GUI_ControllerTests() {
		Screen.width = 1024;
		Screen.height = 768;
		Time.timeScale = 1;
		PlayerPrefs.SetInt("sound", 0);
		PlayerPrefs.SetInt("PlayedLevels", 0);
	}

	// What the host and the stand-ins printed for the commands.
	static string Run(params string[] commands) {
		var output = new StringWriter();
		Console.SetOut(output);
		foreach (var command in commands)
			Host.Run(command);
		return output.ToString();
	}

	[Fact]
	public void StartScreenFreezesTheLevelUntilStart() {
		var screen = Run("level 1", "wait 5");
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("starttext 0 626 1024 142", screen);
		Assert.Contains("Hunt 3 animals before the time runs out ", screen);
		// Rects are printed after GUI.matrix has been applied, in screen pixels.
		Assert.Contains("startstyle 674 660 324 104", screen);
		Run("click 800 700");
		Assert.Equal(1, Time.timeScale);
		Assert.Contains("00:59 ", Run("wait 1"));
	}

	[Fact]
	public void HudShowsKillsAndCountdown() {
		var hud = Run("level 1", "click 800 700", "kill", "wait 18");
		Assert.Contains("1/3 ", hud);
		Assert.Contains("00:42 ", hud);
		Assert.Contains("00:07 ", Run("wait 35"));
	}

	[Fact]
	public void TimeOutShowsFailedPanelAndOneAd() {
		// Fifty-nine seconds stay under the 60-second limit that Host.Load sets; the next 2
		// seconds pass it.
		Assert.DoesNotContain("failedbg", Run("level 2", "click 800 700", "wait 59"));
		var failed = Run("wait 2");
		Assert.Contains("failedbg ", failed);
		Assert.Single(Regex.Matches(failed, "ad sequence"));
		Assert.Contains("level 2", Run("click 300 450"));
		Assert.Contains("scene MainMenu", Run("click 800 700", "wait 61", "click 600 450"));
	}

	[Fact]
	public void PauseFreezesTheClockUntilResume() {
		var paused = Run("level 1", "click 800 700", "wait 5", "click 50 100");
		Assert.Contains("ad sequence 2", paused);
		Assert.Contains("pausebg ", paused);
		Assert.Equal(0, Time.timeScale);
		// While timeScale is 0, Frame adds nothing to Time.time, so 100 seconds of frames leave
		// the clock at 5 s; one more second after resume gives 00:54.
		Assert.Contains("00:54 ", Run("wait 100", "click 500 340", "wait 1"));
		Assert.Contains("level 1", Run("click 50 100", "click 300 450"));
		Assert.Contains("scene MainMenu", Run("click 800 700", "click 50 100", "click 600 450"));
	}

	[Fact]
	public void KillingAllAnimalsWinsAfterTwoSeconds() {
		Run("level 3", "click 800 700", "wait 10", "kill", "kill", "kill");
		// The three kills take 3 frames, so 1.9 s stays short of the 2-second delay and 0.2 s more
		// passes it.
		var stopped = Run("wait 1.9");
		Assert.Contains("00:50 ", stopped);
		Assert.DoesNotContain("completebg", stopped);
		var won = Run("wait 0.2");
		Assert.Contains("completebg ", won);
		Assert.Single(Regex.Matches(won, "ad sequence 0"));
		Assert.Equal(4, PlayerPrefs.GetInt("PlayedLevels"));
		Assert.Contains("level 4", Run("click 500 340"));
		Assert.Contains("scene Levels", Run("level 9", "click 800 700", "kill", "kill", "kill", "wait 3", "click 500 340"));
		Run("level 5", "click 800 700", "kill", "kill", "kill");
		// Set by hand inside the win delay, and the failed panel is expected instead of the
		// complete one.
		GUI_Controller.missionfailed = true;
		var failed = Run("wait 3");
		Assert.Contains("failedbg ", failed);
		Assert.DoesNotContain("completebg", failed);
	}

	[Fact]
	public void PlayedLevelsRisesOnEntryAndNeverFalls() {
		Run("level 2");
		Assert.Equal(2, PlayerPrefs.GetInt("PlayedLevels"));
		PlayerPrefs.SetInt("PlayedLevels", 5);
		Run("level 3", "click 800 700", "kill", "kill", "kill", "wait 3");
		Assert.Equal(5, PlayerPrefs.GetInt("PlayedLevels"));
	}

	[Fact]
	public void ClickSoundPlaysOnlyWhenSoundIsOn() {
		Assert.DoesNotContain("sound btnsound", Run("level 1", "click 800 700"));
		Assert.Contains("sound btnsound", Run("level 1", "pref sound 1", "click 800 700"));
	}

	[Fact]
	public void ScreenScaleAppliesToDrawingAndClicks() {
		// At 2048x1536 every value doubles: 674 × 2 = 1348, 660 × 2 = 1320, 324 × 2 = 648 and 104
		// × 2 = 208; the click below lands inside that scaled rect.
		Assert.Contains("startstyle 1348 1320 648 208", Run("screen 2048 1536", "level 1"));
		Run("click 1600 1400");
		Assert.Equal(1, Time.timeScale);
	}
}
