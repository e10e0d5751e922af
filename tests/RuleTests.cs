/*
 * Checks the game rules by driving boards through the Game harness: merging two equal tiles sets
 * the score and picks a sound by tile type, a board is over only when no two neighbours match, and
 * saving an over board clears the stored board and score. Further tests check the range that new
 * tiles are drawn from, the music button's sprite toggling, and that SSWPrefs refuses reads and
 * writes before Init.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>The rules that the jobs rest on.</summary>
public class RuleTests
{
	/// <summary>
	/// Five rows of five hex digits, with no two horizontal or vertical neighbours equal.
	/// </summary>
	const string Distinct = "12345 6789a bcdef 12345 6789a";

	[Theory]
	[InlineData(5, "efx_combine_5", "sfx_win_1")]
	[InlineData(9, "sfx_win_1", "efx_combine")]
	[InlineData(10, "efx_combine_1", "sfx_win_1")]
	public void MergeScoresAndSoundsByType(int type, string sound, string silent)
	{
		// Index 24 starts the last row, so type 5 turns it into "5589a", giving two equal tiles of
		// the given type side by side.
		Game.Play(Distinct.Remove(24, 2).Insert(24, type.ToString("x") + type.ToString("x")));
		Game.Tap(0, 4);
		// The first tap's output is dropped so that only the sounds of the second tap are checked.
		Game.TakeOutput();
		Game.Tap(0, 4);
		string output = Game.TakeOutput();
		// Type 5 gives 3 * 5 * 2 = 30.
		Assert.Equal((3 * type * 2).ToString(), Game.Score);
		Assert.Contains("sound " + sound, output);
		Assert.DoesNotContain(silent, output);
	}

	/// <summary>
	/// The second board repeats a tile within the first row, and the third matches the last tile of
	/// the bottom two rows.
	/// </summary>
	[Theory]
	[InlineData(Distinct, true)]
	[InlineData("11345 6789a bcdef 12345 6789a", false)]
	[InlineData("12345 6789a bcdef 12345 67895", false)]
	public void OverOnlyWhenNoTwoNeighboursAreEqual(string rows, bool over)
	{
		Game.Play(rows);
		Assert.Equal(over, Game.GM.IsOver());
	}

	[Fact]
	public void SavingAnOverBoardClearsTheSave()
	{
		Game.Play(Distinct, "30");
		Game.GM.Save();
		// All 25 saved slots read back as zero.
		Assert.Equal(new int[25], PlayerPrefsX.GetIntArray("Info", 1, 25));
		Assert.Equal("0", SSWPrefs.GetString("score", ""));
	}

	[Theory]
	[InlineData(3, 1, 3)]
	[InlineData(7, 1, 5)]
	[InlineData(12, 3, 8)]
	public void NewTilesAreDrawnWithinTheHighestTilesRange(int highest, int min, int max)
	{
		Game.Play();
		Game.GM.HighestCube = highest;
		// Three thousand draws make it near certain that both ends of the range show up.
		int[] drawn = Enumerable.Range(0, 3000).Select(n => Game.GM.CubeArray[0, 0].GetRangeNumber()).ToArray();
		Assert.Equal(min, drawn.Min());
		Assert.Equal(max, drawn.Max());
	}

	[Fact]
	public void MusicButtonOfAnotherNameUsesTheChineseSprites()
	{
		Game.Build();
		tk2dSprite button = new GameObject("音乐").AddComponent<tk2dSprite>();
		AudioManager AM = Object.FindObjectOfType<AudioManager>();
		AM.Musicoff(button);
		Assert.Equal("声音关", button.spriteName);
		AM.Musicoff(button);
		Assert.Equal("声音开", button.spriteName);
	}

	[Fact]
	public void PrefsBeforeInitLogAnErrorAndGiveNothing()
	{
		Game.Build();
		// Resets the private flag so that SSWPrefs acts as if Init was never called.
		typeof(SSWPrefs).GetField("hasInited", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		SSWPrefs.SetInt("x", 3);
		Assert.Equal(0, SSWPrefs.GetInt("x", 5));
		Assert.Equal("", SSWPrefs.GetString("x", "d"));
		Assert.Contains("Error: 请先初始化随身玩id", Game.Output.ToString());
		SSWPrefs.Init("12345");
		// The write before Init was not kept, so the default comes back.
		Assert.Equal(5, SSWPrefs.GetInt("x", 5));
	}
}
