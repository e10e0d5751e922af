/*
 * Builds the whole game scene in code under one root object named Scene, then brings it to life in
 * one step. Each component is added and each script field it reads is set. The root stays inactive
 * while parts are added, so no Awake or OnEnable reaches a script before its fields are set.
 * Activating the root at the end wakes the scripts, and the closing Runtime.Frame sends them
 * Start. The title, main and ending screens hang under the root and are handed to the
 * SenceManager, and the shared managers are passed to each button script by field.
 */
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds the game's scene in code, in place of the engine's scene file: the objects that the
/// scripts' fields point at, wired as the scripts expect. Art is blank: a sprite is only its name.
/// </summary>
public class GameScene
{
	public static void Build()
	{
		// Reset must come first: it marks every earlier object destroyed and empties the runtime's
		// list, which each new GameObject joins in its constructor, and it reloads PlayerPrefs so
		// a rebuild acts as a fresh run.
		Runtime.Reset();
		GameObject scene = new GameObject("Scene");
		scene.SetActive(false);

		GameObject cameraObject = Make("Main Camera", scene);
		cameraObject.AddComponent<Camera>();
		// One override entry is created because the console's show command reads
		// resolutionOverride[0].
		cameraObject.AddComponent<tk2dCamera>().resolutionOverride = new[] { new tk2dCameraResolutionOverride() };
		cameraObject.AddComponent<CameraControl>();

		SenceManager SM = Sprite("BG", scene).gameObject.AddComponent<SenceManager>();
		GameObject audioObject = Make("AudioManager", scene);
		audioObject.AddComponent<AudioSource>();
		AudioManager AM = audioObject.AddComponent<AudioManager>();
		// Each public field of AudioManager gets a new clip named after the field; this needs
		// every public field to take an AudioClip, or SetValue throws.
		foreach (FieldInfo clip in typeof(AudioManager).GetFields())
			clip.SetValue(AM, new AudioClip { name = clip.Name });
		Make("EasySDK", scene).AddComponent<EasySDK>().shareimg = new Texture2D(64, 64);

		SM.Title = Make("Title", scene);
		GameStartButten start = Sprite("Start", SM.Title).gameObject.AddComponent<GameStartButten>();
		start.SM = SM;
		start.AM = AM;
		tk2dSprite helpTable = Sprite("HelpTable", SM.Title, new Vector3(0f, -10f, 0f));
		Sprite("Help", SM.Title).gameObject.AddComponent<HelpScript>().HelpTable = helpTable;
		ShowHelpScript SHS = helpTable.gameObject.AddComponent<ShowHelpScript>();
		SHS.HelpPanle = Make("HelpPanel", helpTable.gameObject);
		// Pages sit 7 units apart, so page index 2 is Page3 at x 14.
		for (int page = 0; page < 4; page++)
			Sprite("Page" + (page + 1), SHS.HelpPanle, new Vector3(7f * page, 0f, 0f));
		Sprite("Left", helpTable.gameObject).gameObject.AddComponent<HelpLeftScript>().SHS = SHS;
		Sprite("Right", helpTable.gameObject).gameObject.AddComponent<HelpRightScript>().SHS = SHS;
		GameStartScript play = Sprite("Play", helpTable.gameObject).gameObject.AddComponent<GameStartScript>();
		play.SM = SM;
		play.HelpTable = helpTable;
		// The help table is switched off while the root is still inactive, so its scripts stay
		// unwoken until something activates the table.
		helpTable.gameObject.SetActive(false);
		GameObject particle = Make("Particle", SM.Title);
		particle.AddComponent<ParticleSystem>();
		particle.AddComponent<ParticleScript>();

		SM.Main = Make("Main", scene);
		GameManager GM = SM.Main.AddComponent<GameManager>();
		GM.SM = SM;
		GM.AM = AM;
		GM.Score = Text("Score", SM.Main);
		GM.Score.text = "0";
		GM.Text = Sprite("Text", SM.Main);
		GM.Cube = Cube(scene);
		SettingScript setting = Sprite("Setting", SM.Main, new Vector3(-1f, -4.2f, 0f)).gameObject.AddComponent<SettingScript>();
		setting.MusicButten = Sprite("Music", SM.Main, new Vector3(-1f, -3f, 0f));
		setting.MusicButten.gameObject.AddComponent<MusicScript>().AM = AM;
		setting.ReplayButten = Sprite("Replay", SM.Main, new Vector3(0f, -3f, 0f));
		RePlayScript replay = setting.ReplayButten.gameObject.AddComponent<RePlayScript>();
		replay.SM = SM;
		replay.AM = AM;
		setting.HomeButten = Sprite("Home", SM.Main, new Vector3(1f, -3f, 0f));
		HomeScript home = setting.HomeButten.gameObject.AddComponent<HomeScript>();
		home.SM = SM;
		home.AM = AM;
		// The three menu buttons start at zero scale, hidden until the setting menu scales them
		// up.
		setting.MusicButten.transform.localScale = setting.ReplayButten.transform.localScale = setting.HomeButten.transform.localScale = Vector3.zero;
		setting.ShareButten = Sprite("Share", SM.Main, new Vector3(1f, -4.2f, 0f));
		setting.ShareButten.gameObject.AddComponent<ShareScript>();

		SM.Ending = Make("Ending", scene);
		EndingManager ending = SM.Ending.AddComponent<EndingManager>();
		ending.SM = SM;
		ending.AM = AM;
		ending.Score = Text("EndScore", SM.Ending);
		ending.BestScore = Text("BestScore", SM.Ending);
		ending.BestCube = Sprite("BestCube", SM.Ending);
		ending.BG = Sprite("EndBG", SM.Ending);
		ending.Ending = Sprite("EndTitle", SM.Ending);
		ending.BestCubeBG = Sprite("BestCubeBG", SM.Ending);
		ending.RePlayButten = Sprite("EndReplay", SM.Ending);
		replay = ending.RePlayButten.gameObject.AddComponent<RePlayScript>();
		replay.SM = SM;
		replay.AM = AM;
		ending.ShareButten = Sprite("EndShare", SM.Ending);
		ending.ShareButten.gameObject.AddComponent<EndShareScript>().GM = GM;

		// Activating the root wakes the scripts on every object that is active down its whole
		// chain; the hidden help table and the prefab holder stay asleep.
		scene.SetActive(true);
		Runtime.Frame();
	}

	/// <summary>The SDK's demo scene: the EasySDK object and the Demo harness.</summary>
	public static void BuildDemo()
	{
		Runtime.Reset();
		new GameObject("EasySDK").AddComponent<EasySDK>();
		new GameObject("Demo").AddComponent<Demo>();
		Runtime.Frame();
	}

	// The tile prefab, kept out of play under an inactive holder, as a prefab asset is.
	static GameObject Cube(GameObject scene)
	{
		GameObject prefabs = Make("Prefabs", scene);
		// The holder is switched off before the cube is added, so the prefab's own scripts are
		// never woken; the clones made by Instantiate are active and are woken instead.
		prefabs.SetActive(false);
		tk2dSprite cube = Sprite("Cube", prefabs);
		CubeScript script = cube.gameObject.AddComponent<CubeScript>();
		script.Shadow = Sprite("Shadow", cube.gameObject);
		// Fills ComAnomated1 to ComAnomated9 by reflection, each with the animator on child Com1
		// to Com9; GetField finds only public fields, and a missing one gives null and throws
		// here.
		for (int n = 1; n <= 9; n++)
			typeof(CubeScript).GetField("ComAnomated" + n).SetValue(script, Sprite("Com" + n, cube.gameObject).gameObject.AddComponent<tk2dSpriteAnimator>());
		return cube.gameObject;
	}

	static GameObject Make(string name, GameObject parent, Vector3 position = default)
	{
		GameObject made = new GameObject(name);
		made.transform.parent = parent.transform;
		made.transform.localPosition = position;
		return made;
	}

	static tk2dSprite Sprite(string name, GameObject parent, Vector3 position = default)
	{
		tk2dSprite sprite = Make(name, parent, position).AddComponent<tk2dSprite>();
		sprite.SetSprite(name);
		return sprite;
	}

	static tk2dTextMesh Text(string name, GameObject parent)
	{
		return Make(name, parent).AddComponent<tk2dTextMesh>();
	}
}
