/*
 * Plays the camera-shooting game through a simulated engine, with one scenario per test.
 * PlayTest's constructor points persistentDataPath at a new temporary folder, makes ad requests
 * fail, resets the shared GameDataManager, registers the scenes and runs one frame of StartScene.
 * Dispose deletes that folder. Tests then drive the game by clicking named buttons, tapping
 * enemies and stepping frames. They read the results back from the GameController's components,
 * on-screen text and saved files. Parallel runs are turned off because every test goes through the
 * same static Engine and singleton instances.
 */
using System;
using System.IO;
using System.Linq;
using CameraShooting;
using CameraShooting.Save;
using Google.FlatBuffers;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Each test starts the example's StartScene with a save folder of its own.</summary>
public abstract class PlayTest : IDisposable
{
	/// <summary>
	/// A Guid makes the folder unique per test instance, so save files from one test do not carry
	/// into the next.
	/// </summary>
	protected readonly string folder = Path.Combine (Path.GetTempPath (), "camera-shooting-" + Guid.NewGuid ());

	protected PlayTest ()
	{
		Application.persistentDataPath = folder;
		// Ads fail unless a test sets another answer before pressing an ad button.
		Advertisement.answer = ShowResult.Failed;
		GameDataManager.Instance.ResetAll ();
		Scenes.Register ();
		// One frame is run after Begin, so the start scene has been updated once before any test
		// clicks.
		Engine.Begin ("StartScene");
		Engine.Step ();
	}

	public void Dispose () => Directory.Delete (folder, true);

	/// <summary>
	/// The lookup runs on every call, so after a scene reload it finds the new controller rather
	/// than the old one.
	/// </summary>
	protected static T Controller<T> () => GameObject.FindGameObjectWithTag ("GameController").GetComponent<T> ();

	protected static GameStateController State => Controller<GameStateController> ();

	/// <summary>
	/// First throws if no live Text has that name.
	/// </summary>
	protected static string Text (string name) => Engine.Live<Text> ().First (t => t.name == name).text;

	/// <summary>
	/// Player.Click returns an empty string when the press happens and a message otherwise, as with
	/// the disabled ContinueButton.
	/// </summary>
	protected static void Click (string name) => Assert.Equal ("", Player.Click (name));

	/// <summary>Steps frames until the state is reached, at most a minute of them.</summary>
	protected static void Reach (GameState state)
	{
		// The state is checked before each step, so no frame runs if it already holds; otherwise
		// the loop fails after 60 seconds' worth of frames (1800 steps if FramesPerSecond were
		// 30).
		for (var i = 0; State.GameState != state; i++) {
			Assert.True (i < 60 * Engine.FramesPerSecond, "never reached " + state);
			Engine.Step ();
		}
	}

	protected static EnemyController Enemy ()
	{
		// This checks before stepping, so an enemy already on screen is returned without advancing
		// time; otherwise it waits up to ten seconds of frames.
		for (var i = 0; i < 10 * Engine.FramesPerSecond; i++) {
			var enemy = Engine.Live<EnemyController> ().FirstOrDefault ();
			if (enemy != null) {
				return enemy;
			}
			Engine.Step ();
		}
		throw new Exception ("no enemy appeared");
	}

	protected static void StartGame ()
	{
		Click ("NewGameButton");
		Reach (GameState.RUNNING);
	}

	protected static void ClearStage ()
	{
		// Each round first waits for an enemy, then requires the tap to land, and stops once the
		// quota counts as met.
		while (!GameDataManager.Instance.IsClear ()) {
			Enemy ();
			Assert.Equal ("", Player.Tap ());
		}
		Reach (GameState.RESULT);
	}
}

public class GameTests : PlayTest
{
	[Fact]
	public void ContinueIsDisabledWithoutASaveAndResumesOneStagePastIt ()
	{
		// Without saved continue data the button is disabled and the press is refused.
		Assert.Equal ("ContinueButton is disabled; not pressed.\n", Player.Click ("ContinueButton"));
		// Saved level 3 with score 700 resumes as STAGE 4 with that score, and starting the stage
		// uses up the save.
		ContinueDataController.Instance.WriteContinueData (700, 3);
		Engine.Begin ("StartScene");
		Engine.Step ();
		Click ("ContinueButton");
		Assert.Equal ("MainGame", Engine.Scene);
		Reach (GameState.QUOTA);
		Assert.Equal ("STAGE 4", Text ("Stage"));
		Assert.Equal ("700", Text ("Score"));
		Assert.False (ContinueDataController.Instance.HasContinueData ());
	}

	[Fact]
	public void NewGameLoadsMainGameAtStageOne ()
	{
		Click ("NewGameButton");
		Assert.Equal ("MainGame", Engine.Scene);
		Reach (GameState.QUOTA);
		Assert.Equal ("STAGE 1", Text ("Stage"));
	}

	[Fact]
	public void StageIntroShowsTheQuotasThenRuns ()
	{
		Click ("NewGameButton");
		Reach (GameState.QUOTA);
		// Stage 1 asks for two enemies and no combos.
		Assert.Contains ("EnemyQuota: 2 Enemies\nComboQuota: 0 Combos", Player.Screen ());
		Reach (GameState.READY);
		Assert.Contains ("ReadyGo: Ready... Go!", Player.Screen ());
		Reach (GameState.RUNNING);
	}

	[Fact]
	public void CountdownEndsAtZeroAndShowsGameOverWhenTheQuotaIsMissed ()
	{
		StartGame ();
		// After 29.5 seconds the round is still running; TIMEUP comes later, with the clock
		// showing 0.
		Player.Wait (29.5f);
		Assert.Equal (GameState.RUNNING, State.GameState);
		Reach (GameState.TIMEUP);
		Assert.Equal ("0", Text ("Time"));
		Reach (GameState.RESULT);
		Player.Wait (0.5f);
		// No enemy was tapped, so the two-enemy quota is missed and the dialog offers an ad
		// continue.
		Assert.Contains ("Title: Game Over\nPositiveButton: Continue (Ad)", Player.Screen ());
	}

	[Fact]
	public void EnemiesAppearInsideTheAreaUpToTheLimitAndAreReused ()
	{
		StartGame ();
		var area = Controller<StageAreaController> ();
		var seen = new System.Collections.Generic.HashSet<EnemyController> ();
		var taps = 0;
		// This runs 20 seconds of frames and checks on every frame that at most five enemies are
		// live and each one is inside the stage area.
		for (var i = 0; i < 20 * Engine.FramesPerSecond; i++) {
			Engine.Step ();
			var enemies = Engine.Live<EnemyController> ();
			Assert.InRange (enemies.Count, 0, 5);
			foreach (var enemy in enemies) {
				seen.Add (enemy);
				Assert.InRange (enemy.transform.position.x, area.left, area.right);
				Assert.InRange (enemy.transform.position.y, area.bottom, area.top);
			}
			// It taps once per simulated second, and only while an enemy is live, because && skips
			// Tap otherwise.
			if (i % Engine.FramesPerSecond == 0 && enemies.Count > 0 && Player.Tap () == "") {
				taps++;
			}
		}
		Assert.InRange (seen.Count, 1, 5);
		// More successful taps than distinct enemy objects means beaten enemies came back as the
		// same objects.
		Assert.True (taps > seen.Count, taps + " taps on " + seen.Count + " enemies");
	}

	[Fact]
	public void TapsScoreWithTheComboBonusOnlyOnceAndOnlyWhileRunning ()
	{
		StartGame ();
		var data = GameDataManager.Instance;
		var enemy = Enemy ();
		var click = new PointerEventData { position = new Vector2 (100, 100) };
		// A second click on the same enemy adds nothing: the score stays 125.
		enemy.OnClick (click);
		enemy.OnClick (click);
		Assert.Equal (125, data.Score);
		Assert.Equal ("", Text ("Combo"));
		Engine.Step ();
		Enemy ().OnClick (click);
		// The next enemy adds 150 and shows "2 Combos!", which is gone half a second later.
		Assert.Equal (125 + 150, data.Score);
		Assert.Equal (2, data.BeatedEnemies);
		Assert.Equal ("2 Combos!", Text ("Combo"));
		Player.Wait (0.5f);
		Assert.Equal ("", Text ("Combo"));
		enemy = Enemy ();
		// Forcing the state to READY makes a tap on a live enemy score nothing, so the score stays
		// at 275.
		State.OnStateChanged (GameState.READY);
		enemy.OnClick (click);
		Assert.Equal (275, data.Score);
	}

	[Fact]
	public void StageClearRecordsTheHighScoreGoesOnAndSaves ()
	{
		StartGame ();
		ClearStage ();
		Assert.Contains ("Title: Stage Clear", Player.Screen ());
		// Clearing stage 1 writes a FlatBuffers HighScore record with the current score and level
		// 1.
		var record = HighScore.GetRootAsHighScore (new ByteBuffer (File.ReadAllBytes (Path.Combine (folder, "hgih.dat"))));
		Assert.Equal ((GameDataManager.Instance.Score, 1), (record.Score, record.Level));
		Click ("PositiveButton");
		Reach (GameState.QUOTA);
		Engine.Step ();
		// PositiveButton leads to stage 2, which asks for no enemies and three combos.
		Assert.Contains ("Stage: STAGE 2\nEnemyQuota: 0 Enemies\nComboQuota: 3 Combos", Player.Screen ());
		Reach (GameState.RUNNING);
		ClearStage ();
		var score = GameDataManager.Instance.Score;
		Click ("NeutralButton");
		Player.Wait (1.1f);
		Assert.Equal ("StartScene", Engine.Scene);
		var save = ContinueData.GetRootAsContinueData (new ByteBuffer (File.ReadAllBytes (Path.Combine (folder, "con.dat"))));
		// Leaving through NeutralButton after stage 2 returns to StartScene within about a second
		// and saves the score with level 2 to con.dat.
		Assert.Equal ((score, 2), (save.Score, save.Level));
	}

	[Fact]
	public void GameOverExitsWithTheDataResetAndNewGameReloads ()
	{
		StartGame ();
		Reach (GameState.RESULT);
		var oldState = State;
		Click ("NeutralButton");
		Player.Wait (1.1f);
		// The reload destroyed the old controller, so it compares equal to null; the new one
		// starts in FADE at level 1.
		Assert.True (oldState == null);
		Assert.Equal (GameState.FADE, State.GameState);
		Assert.Equal (1, GameDataManager.Instance.Level);
		Reach (GameState.RUNNING);
		Enemy ();
		Player.Tap ();
		var webCamera = (WebCamTexture)Engine.Live<RawImage> ().Single ().texture;
		Reach (GameState.RESULT);
		Click ("NegativeButton");
		Player.Wait (1.1f);
		Assert.Equal ("StartScene", Engine.Scene);
		Assert.Equal ((0, 1, 0), (GameDataManager.Instance.Score, GameDataManager.Instance.Level, GameDataManager.Instance.BeatedEnemies));
		// After NegativeButton the score, level and beaten count are back to 0, 1 and 0, and the
		// camera texture captured during play has stopped.
		Assert.False (webCamera.isPlaying);
	}

	[Fact]
	public void ContinueAdGoesOnAtTheFourthFailureAtOnceWhenFinishedNeverWhenSkipped ()
	{
		StartGame ();
		Reach (GameState.RESULT);
		// A Skipped ad does not continue the game. After it, three Failed answers leave the game
		// in RESULT, and the fourth failure continues at once.
		Advertisement.answer = ShowResult.Skipped;
		Click ("PositiveButton");
		Advertisement.answer = ShowResult.Failed;
		for (var i = 0; i < 3; i++) {
			Click ("PositiveButton");
		}
		Player.Wait (1);
		Assert.Equal (GameState.RESULT, State.GameState);
		Click ("PositiveButton");
		Reach (GameState.RUNNING);
		Reach (GameState.RESULT);
		// A Finished ad continues at once into the next stage intro.
		Advertisement.answer = ShowResult.Finished;
		Click ("PositiveButton");
		Player.Wait (1);
		Assert.Equal (GameState.QUOTA, State.GameState);
	}

	[Fact]
	public void ContinuedStageAsksForItsComboQuotaAgain ()
	{
		// Saved level 4 resumes one stage later.
		ContinueDataController.Instance.WriteContinueData (0, 4);
		Engine.Begin ("StartScene");
		Engine.Step ();
		Click ("ContinueButton");
		Reach (GameState.RUNNING);
		for (var i = 0; i < 3; i++) {
			Enemy ();
			Assert.Equal ("", Player.Tap ());
		}
		Reach (GameState.RESULT);
		Advertisement.answer = ShowResult.Finished;
		Click ("PositiveButton");
		Reach (GameState.RUNNING);
		// After the ad continue, five taps with a miss after each still end in Game Over, so the
		// combo quota applies again.
		for (var i = 0; i < 5; i++) {
			Enemy ();
			Assert.Equal ("", Player.Tap ());
			Player.Miss ();
		}
		Reach (GameState.RESULT);
		Assert.Equal ("Game Over", Text ("Title"));
	}

	[Fact]
	public void AnimationCallbackThrowsWithoutAReceiver ()
	{
		// A scene with an AnimationCallback and a GameController that has nothing to receive the
		// callback makes the first frame throw.
		Engine.RegisterScene ("Bare", () => {
			new GameObject ("GameController") { tag = "GameController" };
			new GameObject ("Fade").AddComponent<AnimationCallback> ();
		});
		Engine.Begin ("Bare");
		Assert.Throws<SystemException> (Engine.Step);
	}

	[Fact]
	public void AdLayoutParamsJoinInTheirFixedOrder ()
	{
		var layout = new NendUnityPlugin.Layout.NendAdDefaultLayoutParams { gravity = 1, left = 2, top = 3, right = 4, bottom = 5 };
		// The default layout joins gravity, left, top, right and bottom in that order.
		Assert.Equal ("1,2,3,4,5", layout.Join (","));
		var icon = new NendUnityPlugin.Layout.NendAdIconLayoutParams { gravity = 1, size = 64, isTitleVisible = false };
		// Unset icon fields print their defaults, including the colour "#000000".
		Assert.Equal ("1:0:0:0:0:64:true:false:#000000", icon.Join (":"));
	}
}
