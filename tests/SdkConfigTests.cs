/*
 * Checks that the "config" and "channel" player commands rewrite the Android manifest, the share
 * image and the iOS header in a fresh copy of src/Plugins. Config sets up that copy and the SDK
 * fields and then runs the command. Meta then reads single values back from the written manifest.
 * A last test presses the demo scene's buttons and checks what reaches the activity.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;
using Xunit;

/// <summary>The SDK config (the editor's part, through the player) on a copy of src/Plugins, and the demo harness.</summary>
public class SdkConfigTests
{
	static string Config(string orientation, Action<EasySDK> set = null)
	{
		// A new folder for each call, so tests never see files that another test has written.
		Application.dataPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
		// Four levels up from the test binaries to reach the source tree.
		string plugins = Path.Combine(AppContext.BaseDirectory, "../../../../src/Plugins");
		foreach (string file in Directory.GetFiles(plugins, "*", SearchOption.AllDirectories))
		{
			string copy = Path.Combine(Application.dataPath, "Plugins", Path.GetRelativePath(plugins, file));
			Directory.CreateDirectory(Path.GetDirectoryName(copy));
			File.Copy(file, copy);
		}
		Game.Build();
		EasySDK sdk = UnityEngine.Object.FindObjectOfType<EasySDK>();
		sdk.qqAppId = "123";
		sdk.mmpayAppId = "456";
		set?.Invoke(sdk);
		Player.Command("config " + orientation);
		// Ends with a slash, so callers append relative paths directly.
		return Application.dataPath + "/Plugins/";
	}

	static string Meta(string plugins, string name)
	{
		XNamespace android = "http://schemas.android.com/apk/res/android";
		XDocument manifest = XDocument.Load(plugins + "Android/AndroidManifest.xml");
		// The orientation is an attribute of the single activity element, while every other name
		// is a meta-data entry matched by android:name. Single throws unless exactly one element
		// matches.
		if (name == "screenOrientation")
			return (string)manifest.Descendants("activity").Single().Attribute(android + name);
		return (string)manifest.Descendants("meta-data").Single(m => (string)m.Attribute(android + "name") == name).Attribute(android + "value");
	}

	[Fact]
	public void ConfigAndChannelRewriteTheManifestImageAndHeader()
	{
		string plugins = Config("Portrait");
		Player.Command("channel test");
		// The manifest stores the IDs with an "a" prefix, while the iOS header keeps them as set.
		Assert.Equal("a123", Meta(plugins, "qqAppID"));
		Assert.Equal("a456", Meta(plugins, "mmpayAppId"));
		Assert.Equal("Your IOS umeng.com AppKey", Meta(plugins, "UMENG_APPKEY"));
		Assert.Equal("test", Meta(plugins, "UMENG_CHANNEL"));
		Assert.Equal("portrait", Meta(plugins, "screenOrientation"));
		// These four bytes are the PNG signature, so the image is written as PNG despite its .jpg
		// name.
		Assert.Equal(new byte[] { 137, 80, 78, 71 }, File.ReadAllBytes(plugins + "Android/assets/shareimg.jpg").Take(4));
		string header = File.ReadAllText(plugins + "iOS/MyParameters.h");
		Assert.Contains("NSString *qqAppId = @\"123\";", header);
		Assert.Contains("NSString *adsMogokey = @\"Your adsMogoKey\";", header);
	}

	[Theory]
	[InlineData("LandscapeLeft", "landscape")]
	[InlineData("AutoRotation", "landscape")]
	[InlineData("PortraitUpsideDown", "portrait")]
	public void OrientationFollowsItsName(string orientation, string expected)
	{
		// AutoRotation is written as landscape too.
		Assert.Equal(expected, Meta(Config(orientation), "screenOrientation"));
	}

	[Fact]
	public void ConfigLeavesOtherEntriesAndEmptyValuesAlone()
	{
		string plugins = Config("Portrait", sdk => sdk.weixinAppId = "");
		// No channel command ran, so the channel entry stays empty.
		Assert.Equal("", Meta(plugins, "UMENG_CHANNEL"));
		Assert.Contains("NSString *weixinAppId = @\"\";", File.ReadAllText(plugins + "iOS/MyParameters.h"));
	}

	[Fact]
	public void ConfigWithoutAShareImageLogsAnError()
	{
		string plugins = Config("Portrait", sdk => sdk.shareimg = null);
		Assert.Contains("Error: 请先把要分享的图片设置成readable", Game.Output.ToString());
		// The share image file is still written, but with no bytes.
		Assert.Empty(File.ReadAllBytes(plugins + "Android/assets/shareimg.jpg"));
	}

	[Fact]
	public void DemoButtonsReachTheActivity()
	{
		// The runtime and the game write to one shared writer, so the button output can be read
		// from Game.Output.
		Runtime.output = Game.Output = new StringWriter();
		GameScene.BuildDemo();
		Runtime.Gui("Share");
		Runtime.Gui("Feedback");
		Assert.Contains("openShare(分享内容, 标题)", Game.Output.ToString());
		Assert.Contains("showFeedback()", Game.Output.ToString());
	}
}
