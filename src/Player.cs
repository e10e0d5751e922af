/*
 * Runs the game as a console program: it builds the game or the demo scene, then turns each input
 * line into a click, key, GUI press, clock wait or status print, each stepping the runtime by
 * frames. It stops when input runs out or the game quits, and it quits on the way out if the game
 * has not.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>
/// The console player, doing the host's part: builds the scene, runs it on the game clock and
/// reads the player's commands from standard input, one a line, until the input or the game ends.
/// </summary>
public class Player
{
	public static void Main(string[] args)
	{
		// An optional --size WIDTHxHEIGHT, such as --size 640x1136, is set before building because
		// the camera picks its fit mode when the scene is built; the value must follow the flag.
		int size = Array.IndexOf(args, "--size");
		if (size >= 0)
		{
			string[] wh = args[size + 1].Split('x');
			Screen.width = int.Parse(wh[0]);
			Screen.height = int.Parse(wh[1]);
		}
		Application.dataPath = Environment.GetEnvironmentVariable("DATAPATH") ?? Path.GetDirectoryName(SourceFile());
		if (args.Contains("--demo"))
			GameScene.BuildDemo();
		else
			GameScene.Build();
		string line;
		while (!Runtime.ended && (line = Console.ReadLine()) != null)
			Command(line);
		if (!Runtime.ended)
			Runtime.Quit();
	}

	// The src folder, which plays the engine's Assets folder.
	static string SourceFile([CallerFilePath] string path = "") { return path; }

	public static void Command(string line)
	{
		// Only the first space splits, so with click Some Name the rest is Some Name.
		string[] words = line.Trim().Split(' ', 2);
		string rest = words.Length > 1 ? words[1] : "";
		switch (words[0])
		{
			case "click":
				GameObject target = Runtime.Active.FirstOrDefault(g => g.name == rest);
				if (target == null)
					Runtime.Log("nothing named " + rest);
				else
					Runtime.Click(target);
				break;
			case "tap":
				string[] ij = rest.Split(' ');
				GameManager GM = UnityEngine.Object.FindObjectOfType<GameManager>();
				CubeScript cube = GM == null ? null : GM.CubeArray[int.Parse(ij[0]), int.Parse(ij[1])];
				if (cube == null)
					Runtime.Log("no tile there");
				else
					Runtime.Click(cube.gameObject);
				break;
			case "key":
				Runtime.Key(KeyCode.Escape);
				break;
			case "wait":
				// Seconds become whole frames of 0.02, so wait 0.5 runs 25 frames, stopping early
				// if the game ends.
				Runtime.Run(float.Parse(rest, CultureInfo.InvariantCulture));
				break;
			case "gui":
				Runtime.Gui(rest);
				break;
			case "config":
				UnityEngine.Object.FindObjectOfType<EasySDK>().SSWSdkConfig(rest);
				break;
			case "channel":
				SDKUtil.AndriodConfigChannel(rest);
				break;
			case "show":
				Show();
				break;
			case "":
				break;
			default:
				Runtime.Log("commands: click NAME, tap I J, key escape, wait SECONDS, gui LABEL, show, config ORIENTATION, channel NAME");
				break;
		}
	}

	static void Show()
	{
		SenceManager SM = UnityEngine.Object.FindObjectOfType<SenceManager>();
		if (SM != null)
			Runtime.Log("screens: " + string.Join(" ", new[] { SM.Title, SM.Main, SM.Ending }.Where(g => g.activeSelf).Select(g => g.name)));
		foreach (GameObject g in Runtime.Active.Where(g => g.GetComponent<tk2dTextMesh>() != null))
			Runtime.Log(g.name + ": " + g.GetComponent<tk2dTextMesh>().text);
		GameManager GM = UnityEngine.Object.FindObjectOfType<GameManager>();
		for (int j = 0; GM != null && j < 5; j++)
			Runtime.Log(string.Concat(Enumerable.Range(0, 5).Select(i => GM.CubeArray[i, j] == null ? "    ." :
				(GM.CubeArray[i, j].IsSelect ? "*" : "") + GM.CubeArray[i, j].GetComponent<tk2dSprite>().spriteName).Select(cell => cell.PadLeft(5))));
		if (SM != null)
			Runtime.Log("camera: " + UnityEngine.Object.FindObjectOfType<tk2dCamera>().resolutionOverride[0].autoScaleMode);
		// Lists the active objects with a script that has an OnMouseDown of any visibility,
		// leaving out instantiated clones.
		Runtime.Log("buttons: " + string.Join(" ", Runtime.Active.Where(g => !g.name.EndsWith("(Clone)") && g.GetComponents<MonoBehaviour>()
			.Any(b => b.GetType().GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public) != null)).Select(g => g.name)));
	}
}
