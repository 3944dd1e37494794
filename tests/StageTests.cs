/*
 * Runs the stage scene through the Stage host and checks what gameplan shows and stores:
 * countdown, clock and its colours, pause and scene loads, end screens with payout, stars and
 * adverts, and trigger zones. Each test calls Begin first, which resets the shared statics and
 * starts a stage, then drives time with Wait, Enter, Leave, Key or direct button calls. Assertions
 * read gameplan's public fields, PlayerPrefs and the captured console.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The engine stand-in keeps its state in statics, as Unity does, so the tests of this one class
// run one after another.
public class StageTests
{
	/// <summary>
	/// A new instance per test gives each test an empty writer, so Adverts and console checks see
	/// only that test's output.
	/// </summary>
	readonly StringWriter console = new StringWriter();

	/// <summary>A new run: what the menu scene sets, then the stage started as the example starts it.</summary>
	Stage Begin(int level, string vehicles = "hummer", int scene = 2)
	{
		// Redirected before Start so that lines printed during Start, such as HideBanner, are
		// captured.
		Console.SetOut(console);
		// Clears keys from earlier tests, since PlayerPrefs is static.
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
		gameplan.speedlow = 0;
		PlayerPrefs.SetInt("level", level);
		// Null or empty vehicles sets no vehicle key, which the scene 3 clock case relies on to
		// get 0:00.
		foreach (var vehicle in (vehicles ?? "").Split(' ', StringSplitOptions.RemoveEmptyEntries))
			PlayerPrefs.SetInt(vehicle, 1);
		// Start loads the scene, clearing the engine's behaviours and pending calls from any
		// earlier test.
		return Stage.Start(scene);
	}

	int Adverts()
	{
		// Counts video advert requests only, not interstitials.
		return Regex.Matches(console.ToString(), "showUnityAdmobHeyzapp").Count;
	}

	static bool Active(Stage stage, string field)
	{
		var obj = (GameObject)typeof(gameplan).GetField(field).GetValue(stage.plan);
		// A destroyed object counts as gone even if activeSelf is still true.
		return obj.activeSelf && !obj.destroyed;
	}

	[Fact]
	public void StartShowsTheLevelAndVehicleSetsTheClockAndShowsThePauseButtonsAtTheBlank()
	{
		var stage = Begin(5, "pickup");
		// One frame runs Update once, which writes the clock text.
		stage.Wait(Stage.Frame);
		Assert.True(Active(stage, "level5") && Active(stage, "pickup"));
		Assert.False(Active(stage, "level4") || Active(stage, "hummer") || Active(stage, "vegochamp") || Active(stage, "pickup4x4") || Active(stage, "nissan"));
		Assert.Equal("4:00", stage.plan.timertext.text);
		Assert.False(Active(stage, "pbtns"));
		// After three seconds the countdown has reached its blank, " ", and the pause buttons
		// appear.
		stage.Wait(3);
		Assert.Equal(" ", stage.plan.countGo.text);
		Assert.True(Active(stage, "pbtns"));
	}

	[Fact]
	public void ModeLevelsShowModeTheLaterVehicleBlockWinsAndTheBannerIsHidden()
	{
		// Both flags are set, and only nissan ends up active.
		var stage = Begin(14, "hummer nissan");
		Assert.True(Active(stage, "mode") && Active(stage, "modelevel2") && Active(stage, "nissan"));
		Assert.False(Active(stage, "modelevel1") || Active(stage, "level2") || Active(stage, "hummer"));
		Assert.Contains("HideBanner", console.ToString());
	}

	[Theory]
	[InlineData(3, 2, "hummer", "2:40")]
	[InlineData(4, 2, "hummer", "4:00")]
	[InlineData(8, 2, "hummer", "4:00")]
	[InlineData(9, 2, "hummer", "3:00")]
	[InlineData(12, 2, "hummer", "3:00")]
	[InlineData(13, 2, "hummer", "6:40")]
	[InlineData(13, 3, "vego", "5:00")]
	[InlineData(13, 3, null, "0:00")]
	public void TheClockIsSetByLevelBandOnScene2AndByTheVehicleElsewhere(int level, int scene, string vehicles, string clock)
	{
		// The level 1 clock of 2:40 and the level 3 row share a band, and scene 3 has hummer at
		// 5:00.
		var stage = Begin(level, vehicles, scene);
		stage.Wait(Stage.Frame);
		Assert.Equal(clock, stage.plan.timertext.text);
	}

	[Fact]
	public void CountdownStepsOneSecondApart()
	{
		var stage = Begin(1);
		foreach (var text in new[] { "3", "2", "1", " ", "Go!!!", "" })
		{
			// The countdown advances a step every whole second: 3, 2, 1, blank, Go!!!, then empty.
			stage.Wait(1);
			Assert.Equal(text, stage.plan.countGo.text);
		}
	}

	[Fact]
	public void TheClockCountsDownTurnsBlueThenRedStopsAtZeroAndFailsTheStage3sLater()
	{
		var stage = Begin(1);
		// Level 1 starts at 2:40, 160 s; after 35 s it reads 125 s, 2:05, still white.
		stage.Wait(35 + Stage.Frame);
		Assert.Equal("2:05", stage.plan.timertext.text);
		Assert.Equal(new Color(1, 1, 1, 1), stage.plan.timertext.color);
		stage.Wait(75);
		// 125 − 75 = 50 s, and the clock is already blue.
		Assert.Equal("0:50", stage.plan.timertext.text);
		Assert.Equal(Color.blue, stage.plan.timertext.color);
		// At 21 s left it is still blue; one more second reaches 20 s and turns it red.
		stage.Wait(29);
		Assert.Equal(Color.blue, stage.plan.timertext.color);
		stage.Wait(1);
		Assert.Equal("0:20", stage.plan.timertext.text);
		Assert.Equal(Color.red, stage.plan.timertext.color);
		// Zero is reached 20 s later; 2.9 s after that the fail screen is still hidden, and 0.2 s
		// more (3.1 s past zero) shows it.
		stage.Wait(20 + 2.9);
		Assert.Equal("0:00", stage.plan.timertext.text);
		Assert.False(Active(stage, "lvlfail"));
		stage.Wait(0.2);
		Assert.True(Active(stage, "lvlfail"));
		Assert.Equal(0f, Time.timeScale);
	}

	[Fact]
	public void EscapePausesAndFreezesTimeAndResumeLetsItRun()
	{
		var stage = Begin(1);
		stage.Wait(2);
		stage.Key(KeyCode.Escape);
		Assert.True(Active(stage, "pausepanel"));
		Assert.Equal(0f, Time.timeScale);
		// Pausing asks for one video advert.
		Assert.Equal(1, Adverts());
		// With timeScale 0 the countdown and clock stay frozen: 160 − 2 = 158 s, 2:38.
		stage.Wait(5);
		Assert.Equal("1", stage.plan.countGo.text);
		Assert.Equal("2:38", stage.plan.timertext.text);
		stage.plan.resume();
		Assert.False(Active(stage, "pausepanel"));
		Assert.True(Active(stage, "pbtns"));
		stage.Wait(1);
		Assert.Equal(" ", stage.plan.countGo.text);
		// One scaled second after resume both move on again.
		Assert.Equal("2:37", stage.plan.timertext.text);
	}

	[Fact]
	public void RestartFromPauseStartsTheSameSceneAnewWithTimeRunning()
	{
		var stage = Begin(1, "hummer", 3);
		stage.Wait(2);
		stage.plan.showpausepanel();
		stage.plan.restart();
		// restart asks for the same scene, 3, which LoadAsked builds anew, so it gives a different
		// Stage.
		var restarted = Stage.LoadAsked(stage);
		Assert.NotSame(stage, restarted);
		Assert.Equal(3, Application.loadedLevel);
		Assert.Equal(1f, Time.timeScale);
		restarted.Wait(1 + Stage.Frame);
		// Scene 3 with hummer starts at 5:00, so 1.02 s later it reads 4:59.
		Assert.Equal("4:59", restarted.plan.timertext.text);
		Assert.Equal("2", restarted.plan.countGo.text);
	}

	[Fact]
	public void MainMenuAsksForAnInterstitialAndScene1AndClearsTheVehicleFlags()
	{
		var stage = Begin(1);
		stage.plan.showpausepanel();
		stage.plan.mainmenu();
		// Scene 1 leaves no stage, so LoadAsked returns null.
		Assert.Null(Stage.LoadAsked(stage));
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(1f, Time.timeScale);
		Assert.Contains("ShowAdmobInterstitial", console.ToString());
		Assert.Equal(0, PlayerPrefs.GetInt("hummer"));
	}

	[Fact]
	public void NextLevelAsksForScene1AndSetsLevelSelectNext()
	{
		var stage = Begin(1);
		stage.plan.showpausepanel();
		stage.plan.nextlevel();
		// levelAsked is read before any load, so it still holds the request.
		Assert.Equal(1, Application.levelAsked);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(gameplan.levelselectnext);
	}

	[Fact]
	public void StayingInCom1OpensTheDoorWalksThePassengerAndCompletesWithCoinsStarsAndOneAdvert()
	{
		var stage = Begin(1);
		stage.Enter("coin");
		stage.Enter("coin");
		var zone = stage.Enter("com1");
		// Two physics steps in one frame, as at 25 frames a second: still one completion.
		stage.plan.gameObject.SendMessage("OnTriggerStay", zone);
		stage.Wait(Stage.Frame);
		Assert.True(stage.plan.door.GetBool("openDoor"));
		// speedlow becomes 1 while the vehicle waits in com1, and returns to 0 at completion.
		Assert.Equal(1, gameplan.speedlow);
		stage.Wait(3);
		Assert.True(stage.plan.pas1.GetComponent<SWS.splineMove>().moving);
		Assert.True(stage.plan.pas1.GetComponent<Animation>().IsPlaying("maleWalk"));
		Assert.False(Active(stage, "lvlcom1"));
		stage.Wait(3 + 1);
		Assert.True(Active(stage, "lvlcom1") && Active(stage, "starcomp13"));
		Assert.False(Active(stage, "pbtns"));
		Assert.Equal(0f, AudioListener.volume);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(0, gameplan.speedlow);
		Assert.Equal(0, PlayerPrefs.GetInt("hummer"));
		// Level 1 pays 400, the two coins add 10 each, and three stars add a 100 bonus.
		Assert.Equal(400 + 20 + 100, PlayerPrefs.GetInt("coins"));
		Assert.Equal(3, PlayerPrefs.GetInt("star1"));
		Assert.Equal("Bonus: 100", stage.plan.bonus.text);
		// Escape on an end screen opens no pause panel and asks for no second advert.
		stage.Key(KeyCode.Escape);
		Assert.False(Active(stage, "pausepanel"));
		Assert.Equal(1, Adverts());
	}

	[Theory]
	[InlineData(1, 20, 400, 2)]
	[InlineData(1, 25, 400, 2)]
	[InlineData(1, 14, 400, 1)]
	[InlineData(2, 21, 600, 3)]
	[InlineData(4, 20, 500, 2)]
	[InlineData(3, 10, 500, 1)]
	[InlineData(5, 15, 800, 2)]
	[InlineData(6, 31, 900, 3)]
	[InlineData(6, 30, 800, 2)]
	[InlineData(12, 5, 1000, 1)]
	public void ThePayoutAndStarsGoByLevelBandAndSecondsLeft(int level, int left, int coins, int stars)
	{
		var stage = Begin(level);
		// Completion comes 6 s after the zone is entered, half a second after a clock tick.
		stage.Wait(stage.plan.starttime - left - 5.5);
		stage.Enter("com1");
		stage.Wait(6 + Stage.Frame);
		Assert.Equal((float)left, stage.plan.starttime);
		// Level 12 shows lvlcom2; the others shown use lvlcom1.
		Assert.True(Active(stage, level == 12 ? "lvlcom2" : "lvlcom1"));
		Assert.Equal(coins, PlayerPrefs.GetInt("coins"));
		// Rows mark thresholds: on level 6, 31 s left gives three stars and 30 gives two.
		Assert.Equal(stars, PlayerPrefs.GetInt("star" + level));
		Assert.Equal(stars == 3 ? "Bonus: 100" : "", stage.plan.bonus.text);
		for (var n = 1; n <= 3; n++)
			Assert.Equal(n == stars, Active(stage, "starcomp1" + n));
	}

	[Fact]
	public void LeavingCom1BeforeSixSecondsCancelsTheWalkAndTheCompletion()
	{
		var stage = Begin(1);
		stage.Enter("com1");
		stage.Wait(2);
		stage.Leave("com1");
		Assert.Equal(0, gameplan.speedlow);
		// Six more seconds pass with no walk and no completion, and time keeps running.
		stage.Wait(6);
		Assert.False(stage.plan.pas1.GetComponent<SWS.splineMove>().moving);
		Assert.False(Active(stage, "lvlcom1"));
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void AnOutZoneFailsTheStageAfterOneSecond()
	{
		var stage = Begin(1);
		stage.Wait(4);
		stage.Enter("out");
		// The fail screen appears between 0.9 and 1.1 s after entering.
		stage.Wait(0.9);
		Assert.False(Active(stage, "lvlfail"));
		stage.Wait(0.2);
		Assert.True(Active(stage, "lvlfail"));
		Assert.False(Active(stage, "pbtns"));
		Assert.Equal(0f, AudioListener.volume);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(0, PlayerPrefs.GetInt("hummer"));
		Assert.Equal(1, Adverts());
	}

	[Fact]
	public void BothEndScreensInOneFrameAskForOneAdvert()
	{
		var stage = Begin(1);
		stage.Enter("com1");
		stage.Wait(5);
		stage.Enter("out");
		// The completion 6 s after com1 and the fail 1 s after out land in the same frame.
		stage.Wait(1 + Stage.Frame);
		Assert.True(Active(stage, "lvlcom1") && Active(stage, "lvlfail"));
		Assert.Equal(1, Adverts());
	}

	[Fact]
	public void CheckpointsRaiseLvllockAndNeverLowerIt()
	{
		var stage = Begin(1);
		stage.Enter("lvl1comp");
		// lvl1comp sets lvllock 2 and com11 sets 12; the later com5 does not lower it.
		Assert.Equal(2, PlayerPrefs.GetInt("lvllock"));
		stage.Enter("com11");
		Assert.Equal(12, PlayerPrefs.GetInt("lvllock"));
		stage.Enter("com5");
		Assert.Equal(12, PlayerPrefs.GetInt("lvllock"));
	}

	[Fact]
	public void ACoinPlaysTheSoundAddsTenAndIsDestroyed()
	{
		var stage = Begin(1);
		var coin = stage.Enter("coin");
		Assert.True(stage.plan.coinsound.isPlaying);
		Assert.Equal(10, stage.plan.addcoins);
		Assert.True(coin.gameObject.destroyed);
	}

	[Theory]
	[InlineData(6, 1, 1)]
	[InlineData(7, 1, 5)]
	[InlineData(12, 2, 4)]
	[InlineData(13, 2, 2)]
	public void ATargetTriggerDestroysItsTargetReversedOnLevels7To12(int level, int hit, int gone)
	{
		var stage = Begin(level);
		// Levels 7 to 12 destroy target 6 − n for trigger n; levels 6 and 13 destroy target n.
		stage.Enter("target" + hit);
		for (var n = 1; n <= 5; n++)
			Assert.Equal(n != gone, Active(stage, "target" + n));
	}

	[Fact]
	public void RainDimsTheLightAndStormFlashes()
	{
		var stage = Begin(1);
		stage.Enter("rain");
		stage.Enter("storm");
		// Rain and storm show between 0.98 and 1.02 s after entry, storm2 half a second later.
		stage.Wait(1 - Stage.Frame);
		Assert.False(Active(stage, "rain") || Active(stage, "storm"));
		stage.Wait(2 * Stage.Frame);
		Assert.True(Active(stage, "rain") && Active(stage, "storm"));
		Assert.False(Active(stage, "storm2"));
		stage.Wait(0.5);
		Assert.True(Active(stage, "storm2"));
		stage.Wait(0.5);
		// The expected intensity is 1 − 6 × 0.5 × 0.02 = 0.94, checked to four places.
		Assert.Equal(1 - 6 * 0.5 * Stage.Frame, stage.plan.lite.intensity, 4);
	}

	[Fact]
	public void AnS1ZoneShowsRpbs()
	{
		var stage = Begin(1);
		stage.Enter("s1");
		Assert.True(Active(stage, "rpbs"));
	}
}
