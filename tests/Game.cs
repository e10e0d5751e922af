using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the scene that the start builds, as the player does, with its own PlayerPrefs file.</summary>
static class Game
{
	public static StringWriter Output;

	public static void Build()
	{
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
		Restart();
	}

	// A new run of the player on the same PlayerPrefs file.
	public static void Restart()
	{
		Runtime.output = Output = new StringWriter();
		GameScene.Build();
	}

	/// <summary>Saves the board as the game does, rows top to bottom, one hex digit a tile, then starts a game.</summary>
	public static void Play(string rows = null, string score = "0")
	{
		Build();
		if (rows != null)
		{
			string[] r = rows.Split(' ');
			PlayerPrefsX.SetIntArray("Info", Enumerable.Range(0, 25).Select(n => Convert.ToInt32(r[n % 5][n / 5].ToString(), 16)).ToArray());
		}
		SSWPrefs.SetString("score", score);
		Click("Start");
		Runtime.Run(0.6f);
	}

	public static GameManager GM { get { return UnityEngine.Object.FindObjectOfType<GameManager>(); } }
	public static GameObject Find(string name) { return Runtime.Active.First(g => g.name == name); }
	public static void Click(string name) { Runtime.Click(Find(name)); }
	public static void Tap(int i, int j) { Runtime.Click(GM.CubeArray[i, j].gameObject); }
	public static string Sprite(int i, int j) { return GM.CubeArray[i, j].GetComponent<tk2dSprite>().spriteName; }
	public static string Score { get { return GM.Score.text; } }

	public static string TakeOutput()
	{
		string text = Output.ToString();
		Output.GetStringBuilder().Clear();
		return text;
	}
}
