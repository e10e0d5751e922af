/*
 * Plays the game through the built scene as xUnit tests, one job each, from tile merging and game
 * over to menus, help pages, saving, sharing, the back key, SDK calls, camera fit and title
 * effects. A board is given as five rows of hex digits, top to bottom, and saved to PlayerPrefs
 * before Start is pressed. Each action steps the fixed clock, and the test then checks sprites,
 * texts, positions, PlayerPrefs and the logged output.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One short test a job of the game, through the scene that the start builds.</summary>
public class JobTests
{
	/// <summary>
	/// Tiles (0,0), (1,0) and (0,1) form the only group of three 3s, since their other neighbours
	/// are 1s and a 2.
	/// </summary>
	const string Board = "33213 31323 12132 31212 23121";
	/// <summary>
	/// A checkerboard of 1s and 2s, where no tile has an equal neighbour.
	/// </summary>
	const string Over = "12121 21212 12121 21212 12121";

	static SenceManager SM { get { return Object.FindObjectOfType<SenceManager>(); } }

	static string Saved()
	{
		// Row j is the outer loop and column i the inner one, each type written as a lowercase hex
		// digit.
		return string.Join(" ", Enumerable.Range(0, 5).Select(j => string.Concat(Enumerable.Range(0, 5).Select(i => Game.GM.CubeArray[i, j].type.ToString("x")))));
	}

	static void AssertResumesAfterARestart()
	{
		// Restart reuses the previous run's PlayerPrefs file, so the board and score must come
		// from what that run saved.
		Game.Restart();
		Game.Click("Start");
		Runtime.Run(0.6f);
		Assert.Equal(Board, Saved());
		Assert.Equal("25", Game.Score);
	}

	static void EndGame()
	{
		Game.Play(Over, "50");
		Game.GM.CheckOver();
	}

	[Fact]
	public void StartShowsTheTitle()
	{
		Game.Build();
		Assert.True(SM.Title.activeSelf);
		Assert.False(SM.Main.activeSelf || SM.Ending.activeSelf);
		SSWPrefs.SetInt("BestScore", 7);
		// Ties SSWPrefs keys to PlayerPrefs keys under the prefix 12345_.
		Assert.Equal(7, PlayerPrefs.GetInt("12345_BestScore"));
		Assert.DoesNotContain("Error", Game.Output.ToString());
	}

	[Fact]
	public void StartButtonRestoresTheSavedBoardAndScore()
	{
		Game.Play(Board, "42");
		Assert.Contains("sound Click", Game.Output.ToString());
		Assert.True(SM.Main.activeSelf);
		Assert.Equal(Board, Saved());
		Assert.Equal("3", Game.Sprite(0, 0));
		Assert.Equal("42", Game.Score);
	}

	[Fact]
	public void TapSelectsTheConnectedGroupAndBouncesALoneTile()
	{
		// Rows start 1 1 and 2 1, so tapping (1,1) reaches (1,0) and then (0,0), giving three 1s
		// listed column by column.
		Game.Play("11213 21323 12132 31212 23121");
		Game.TakeOutput();
		Game.Tap(1, 1);
		Assert.Contains("sound Click", Game.TakeOutput());
		var selected = from i in Enumerable.Range(0, 5) from j in Enumerable.Range(0, 5) where Game.GM.CubeArray[i, j].IsSelect select (i, j);
		Assert.Equal(new[] { (0, 0), (1, 0), (1, 1) }, selected.ToArray());
		Assert.Equal("Up1", Game.Sprite(1, 1));
		Runtime.Frame();
		Assert.True(Game.GM.CubeArray[1, 1].Shadow.gameObject.activeSelf);
		// (2,0) is a 2 between 1s with a 3 below, a lone tile, so tapping it clears the selection
		// and keeps its plain number.
		Game.Tap(2, 0);
		Assert.Empty(selected);
		Assert.Equal("2", Game.Sprite(2, 0));
	}

	[Fact]
	public void SecondTapMergesTheGroupAndRefills()
	{
		Game.Play(Board, "10");
		// The second tap merges the three 3s into a 4 on the tapped tile and lifts the score from
		// 10 to 37.
		Game.Tap(0, 0);
		Game.TakeOutput();
		Game.Tap(0, 0);
		CubeScript kept = Game.GM.CubeArray[0, 0];
		Assert.Equal("37", Game.Score);
		Assert.Equal("4", Game.Sprite(0, 0));
		Assert.Contains("sound efx_combine_3", Game.TakeOutput());
		Assert.Equal("com1-0", kept.ComAnomated1.clip);
		Assert.True(kept.ComAnomated1.gameObject.activeSelf);
		// After the refill, the kept tile sits one row lower at (0,1), whose 3 was merged away,
		// and every slot holds a tile.
		Runtime.Run(0.5f);
		Assert.Same(kept, Game.GM.CubeArray[0, 1]);
		Assert.DoesNotContain(Game.GM.CubeArray.Cast<CubeScript>(), c => c == null);
		Assert.Equal(4, Game.GM.HighestCube);
	}

	[Fact]
	public void NoEqualNeighboursEndsTheGame()
	{
		EndGame();
		Assert.Contains("sound sfx_over_1", Game.Output.ToString());
		Assert.Equal("没有", Game.GM.Text.spriteName);
		// Game over clears the saved board to 25 zeros and the saved score to 0; the end screen
		// appears after one second, not 0.9.
		Assert.Equal(new int[25], PlayerPrefsX.GetIntArray("Info", 1, 25));
		Assert.Equal("0", SSWPrefs.GetString("score", ""));
		Runtime.Run(0.9f);
		Assert.False(SM.Ending.activeSelf);
		Runtime.Run(0.1f);
		Assert.True(SM.Ending.activeSelf);
	}

	[Fact]
	public void EndScreenShowsScoreBestAndHighestTile()
	{
		EndGame();
		Runtime.Run(2f);
		// With a fresh PlayerPrefs file, 50 becomes the best score, so the best sound plays once;
		// 3 is the highest tile on the Over board.
		Assert.Equal("50", Game.Find("EndScore").GetComponent<tk2dTextMesh>().text);
		Assert.Equal("50", Game.Find("BestScore").GetComponent<tk2dTextMesh>().text);
		Assert.Equal(50, SSWPrefs.GetInt("BestScore"));
		Assert.Single(Game.Output.ToString().Split('\n'), line => line == "sound sfx_best_1");
		Assert.Equal("Up3", Game.Find("BestCube").GetComponent<tk2dSprite>().spriteName);
		Assert.Equal(new Vector3(0f, 1f, 0f), Game.Find("EndTitle").transform.localPosition);
		Assert.Equal(new Vector3(-1.2f, -2.8f, 0f), Game.Find("EndReplay").transform.localPosition);
	}

	[Fact]
	public void ReplayStartsANewBoard()
	{
		EndGame();
		Runtime.Run(1.5f);
		CubeScript old = Game.GM.CubeArray[0, 0];
		Game.Click("EndReplay");
		Runtime.Run(0.6f);
		Assert.False(SM.Ending.activeSelf);
		// The old tile was destroyed, so it compares equal to null.
		Assert.True(old == null);
		Assert.DoesNotContain(Game.GM.CubeArray.Cast<CubeScript>(), c => c == null);
		Assert.Equal("0", Game.Score);
	}

	[Fact]
	public void HomeSavesAndStartResumesAfterARestart()
	{
		Game.Play(Board, "25");
		Game.Click("Setting");
		Runtime.Run(1.5f);
		Game.Click("Home");
		Assert.True(SM.Title.activeSelf);
		// Runtime.Quit writes PlayerPrefs, as quitting the player does, before the restart reads
		// them.
		Runtime.Quit();
		AssertResumesAfterARestart();
	}

	[Fact]
	public void SettingsButtonOpensAndClosesTheMenu()
	{
		Game.Play();
		Transform music = Game.Find("Music").transform, setting = Game.Find("Setting").transform;
		Game.Click("Setting");
		Runtime.Run(1.6f);
		Assert.Equal(Vector3.one, music.localScale);
		// Opening moves the setting button from x -1 to -2 and grows the buttons to full size; a
		// second click reverses both.
		Assert.Equal(new Vector3(-2f, -4.2f, 0f), setting.position);
		Game.Click("Setting");
		Runtime.Run(1.3f);
		Assert.Equal(Vector3.zero, music.localScale);
		Assert.Equal(new Vector3(-1f, -4.2f, 0f), setting.position);
		Game.Click("Setting");
		// Left open, the menu closes itself within five seconds, and the buttons are back at zero
		// scale 1.3 seconds later.
		Runtime.Run(5f);
		Assert.False(setting.GetComponent<SettingScript>().IsShow);
		Runtime.Run(1.3f);
		Assert.Equal(Vector3.zero, music.localScale);
	}

	[Fact]
	public void MusicButtonMutesEverySound()
	{
		Game.Play();
		Game.Click("Setting");
		Runtime.Run(1.5f);
		Game.Click("Music");
		Assert.Equal("btn_sound_off", Game.Find("Music").GetComponent<tk2dSprite>().spriteName);
		Game.TakeOutput();
		Game.Tap(0, 0);
		Assert.DoesNotContain("sound", Game.TakeOutput());
		Game.Click("Music");
		Assert.Equal("btn_sound_on", Game.Find("Music").GetComponent<tk2dSprite>().spriteName);
		Game.Tap(4, 4);
		Assert.Contains("sound", Game.TakeOutput());
	}

	[Fact]
	public void ShareButtonSharesTheFixedText()
	{
		Game.Play();
		Game.Click("Share");
		Assert.Contains("openShare(全国只有10%的玩家可以合到10，快和朋友们一起来试一试吧！, 全国只有10%", Game.Output.ToString());
		Assert.Contains("UnityShareCallBackSuccess", Game.Output.ToString());
	}

	[Fact]
	public void HelpPagesAndStartsTheGame()
	{
		Game.Build();
		Game.Click("Help");
		Runtime.Run(0.6f);
		Transform panel = Game.Find("HelpPanel").transform;
		Assert.Equal(Vector3.zero, panel.position);
		// Each Right moves the panel 7 units left, down to -21 on the fourth page, where another
		// Right does nothing; Left goes back 7.
		foreach (var (button, x) in new[] { ("Right", -7f), ("Right", -14f), ("Right", -21f), ("Right", -21f), ("Left", -14f) })
		{
			Game.Click(button);
			Runtime.Run(0.6f);
			Assert.Equal(new Vector3(x, 0f, 0f), panel.position);
		}
		GameObject table = Game.Find("HelpTable");
		Game.Click("Play");
		Assert.False(table.activeSelf);
		Runtime.Run(0.6f);
		Assert.True(SM.Main.activeSelf);
		Assert.NotNull(Game.GM.CubeArray[4, 4]);
	}

	[Fact]
	public void BackKeySavesAndExits()
	{
		Game.Play(Board, "25");
		Runtime.Key(KeyCode.Escape);
		Assert.True(Runtime.ended);
		Assert.Contains("onExit()", Game.Output.ToString());
		AssertResumesAfterARestart();
	}

	[Fact]
	public void SdkCallsReachTheActivity()
	{
		Game.Build();
		EasySDK.CallShare("one");
		EasySDK.CallShare("two", "title");
		EasySDK.CallFeedBack();
		EasySDK.CallPurchases("p1");
		string output = Game.TakeOutput();
		foreach (string call in new[] { "openShare(one, )", "openShare(two, title)", "UnityShareCallBackSuccess", "showFeedback()", "purchases(p1)", "PayFailed" })
			Assert.Contains(call, output);
		EasySDK.CallExit();
		Runtime.Frame();
		Assert.True(Runtime.ended);
	}

	[Theory]
	[InlineData(640, 1136, "FitWidth")]
	[InlineData(768, 1024, "FitHeight")]
	[InlineData(1024, 768, "FitWidth")]
	[InlineData(1136, 640, "FitHeight")]
	public void CameraFitsTheScreen(int width, int height, string mode)
	{
		Screen.width = width;
		Screen.height = height;
		Game.Build();
		(Screen.width, Screen.height) = (640, 960);
		Assert.Equal(mode, Object.FindObjectOfType<tk2dCamera>().resolutionOverride[0].autoScaleMode.ToString());
	}

	[Fact]
	public void EndShareNamesTheCurrentGamesHighestTile()
	{
		EndGame();
		Runtime.Run(1.5f);
		Game.Click("EndShare");
		Assert.Contains("openShare(我合到了3,成功击败了全国2%的玩家", Game.TakeOutput());
		Game.Click("EndReplay");
		// Saved before the replay builds its board: entry n is column n/5, row n%5, so the two 9s
		// sit at (0,0) and (1,0) and merge into a 10.
		PlayerPrefsX.SetIntArray("Info", new[] { 9, 2, 1, 2, 1, 9, 1, 2, 1, 2, 1, 2, 1, 2, 1, 2, 1, 2, 1, 2, 1, 2, 1, 2, 1 });
		Runtime.Run(0.6f);
		Game.Tap(0, 0);
		Game.Tap(0, 0);
		Game.GM.Over();
		Runtime.Run(1.5f);
		Game.Click("EndShare");
		Assert.Contains("openShare(我成功合到了10，我已经超越全国10%的玩家", Game.TakeOutput());
	}

	[Fact]
	public void StartButtonBreathesBetweenItsColours()
	{
		Game.Build();
		tk2dSprite start = Game.Find("Start").GetComponent<tk2dSprite>();
		var seen = Enumerable.Range(0, 200).Select(n => { Runtime.Frame(); return start.color; }).ToList();
		Assert.Contains((Color)new Color32(151, 19, 58, 200), seen);
		Assert.Contains((Color)new Color32(233, 64, 93, 200), seen);
	}

	[Fact]
	public void ParticlesTakeAllSevenColours()
	{
		Game.Build();
		ParticleSystem particles = Object.FindObjectOfType<ParticleSystem>();
		var seen = Enumerable.Range(0, 300).Select(n => { Runtime.Frame(); return particles.startColor; }).Distinct();
		Assert.Equal(7, seen.Count());
	}
}
