/*
 * Checks single game rules, each starting from PlayTest's fresh save folder and start scene. The
 * tests cover the quota each level asks for and how the high score keeps its best score and best
 * level apart. They also check that a combo label drawn at a screen edge stays within the expected
 * world-space bounds.
 */
using System.IO;
using CameraShooting;
using UnityEngine;
using Xunit;

public class RuleTests : PlayTest
{
	[Theory]
	[InlineData (3, 7, 0)]
	[InlineData (4, 0, 6)]
	[InlineData (10, 10, 6)]
	public void QuotaAsksEnemiesOnOddCombosOnEvenAndBothOnMultiplesOfFive (int level, int enemies, int combos)
	{
		var quota = new Quota ();
		quota.SetLevel (level);
		// Level 3 asks 7 enemies and 0 combos, level 4 asks 0 enemies and 6 combos, and level 10
		// asks for both.
		Assert.Equal ((enemies, combos), (quota.Enemies, quota.Combos));
		Assert.True (quota.IsClearQuota (enemies, combos));
		// Being one short on each count fails; for level 3 that means 6 enemies and -1 combos.
		Assert.False (quota.IsClearQuota (enemies - 1, combos - 1));
	}

	[Fact]
	public void HighScoreKeepsBestScoreAndBestLevelApart ()
	{
		HighScoreController.Instance.UpdateHighScoreIfNewRecord (500, 3);
		// A lower score at a higher level keeps 500 but raises the level to 4; the values still
		// read this way after the scene restarts.
		HighScoreController.Instance.UpdateHighScoreIfNewRecord (400, 4);
		Engine.Begin ("StartScene");
		Assert.Equal ((500, 4), (HighScoreController.Instance.Score, HighScoreController.Instance.Level));
		Engine.Step ();
		Click ("ResetHighScoreButton");
		Assert.False (File.Exists (HighScoreController.Instance.FilePath));
	}

	[Theory]
	[InlineData (0, 0)]
	[InlineData (720, 1280)]
	public void ComboLabelStaysInsideTheScreenAtAnEdge (float x, float y)
	{
		Click ("NewGameButton");
		Engine.Step ();
		var score = Controller<ScoreController> ();
		score.AddCombo (new Vector2 (x, y));
		// Two hits make a combo of two, which is when the combo label appears.
		score.AddCombo (new Vector2 (x, y));
		var corners = new Vector3 [4];
		// In Unity's corner order, index 0 and index 2 are opposite corners, so checking both
		// bounds the whole label.
		score.comboText.rectTransform.GetWorldCorners (corners);
		Assert.InRange (corners [0].x, -2.8126f, 2.8126f);
		Assert.InRange (corners [0].y, -5.0001f, 5.0001f);
		Assert.InRange (corners [2].x, -2.8126f, 2.8126f);
		Assert.InRange (corners [2].y, -5.0001f, 5.0001f);
	}
}
