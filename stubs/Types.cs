// Stand-in for the Unity engine, not the engine: its value types, input, screen, camera, audio,
// particles, log, application, PlayerPrefs store, GUI buttons and textures, as the scripts call them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;
using StbImageWriteSharp;

namespace UnityEngine
{
	public record struct Vector3(float x, float y, float z)
	{
		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		// Exact at t = 1, so a tween ends on its target.
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			// Unlike Unity's Vector3.Lerp, t is not clamped to 0..1 here, so t = 1.5 goes past b
			// by half the distance from a to b.
			return new Vector3(a.x * (1 - t) + b.x * t, a.y * (1 - t) + b.y * t, a.z * (1 - t) + b.z * t);
		}
	}

	public struct Quaternion
	{
		/// <summary>
		/// This struct has no components, so identity is only its default value, whereas Unity's
		/// identity is (0, 0, 0, 1).
		/// </summary>
		public static Quaternion identity { get { return new Quaternion(); } }
	}

	public record struct Color(float r, float g, float b, float a)
	{
		public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
		public static implicit operator Color(Color32 c) { return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }
		public static Color Lerp(Color x, Color y, float t)
		{
			// Unlike Unity's Color.Lerp, t is not clamped here either.
			return new Color(x.r * (1 - t) + y.r * t, x.g * (1 - t) + y.g * t, x.b * (1 - t) + y.b * t, x.a * (1 - t) + y.a * t);
		}
	}

	public record struct Color32(byte r, byte g, byte b, byte a);

	public record struct Rect(float x, float y, float width, float height);

	public enum KeyCode { None, Escape }

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) { return Runtime.key == key; }
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		public static int Range(int min, int max) { return random.Next(min, max); }
	}

	public static class Screen
	{
		/// <summary>
		/// The screen size is a fixed 640 by 960 that code may assign, whereas Unity's Screen.width
		/// and height are read-only and follow the window.
		/// </summary>
		public static int width = 640;
		public static int height = 960;
	}

	public class Camera : Behaviour
	{
		public float pixelWidth { get { return Screen.width; } }
		public float pixelHeight { get { return Screen.height; } }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public bool mute;
		public void PlayOneShot(AudioClip clip)
		{
			if (!mute)
				Runtime.Log("sound " + clip.name);
		}
	}

	public class ParticleSystem : Component
	{
		public Color startColor;
	}

	public static class Debug
	{
		public static void Log(object message) { Runtime.Log(message + ""); }
		public static void LogError(object message) { Runtime.Log("Error: " + message); }
	}

	public static class Application
	{
		public static string dataPath = ".";
		// Takes effect after the current frame.
		public static void Quit() { Runtime.quitting = true; }
	}

	/// <summary>
	/// A working store, written to the file that PlayerPrefs.path names on Save and when the player
	/// ends, and read again when the player starts.
	/// </summary>
	public static class PlayerPrefs
	{
		public static string path = Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "PlayerPrefs.json";
		static Dictionary<string, string> values = new Dictionary<string, string>();

		public static void SetInt(string key, int value) { values[key] = "i" + value; }
		public static void SetFloat(string key, float value) { values[key] = "f" + value.ToString(CultureInfo.InvariantCulture); }
		public static void SetString(string key, string value) { values[key] = "s" + value; }
		public static int GetInt(string key, int defaultValue = 0) { return Get(key, 'i') is string v ? int.Parse(v) : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0f)
		{
			return Get(key, 'f') is string v ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
		}
		public static string GetString(string key, string defaultValue = "") { return Get(key, 's') ?? defaultValue; }
		public static void DeleteKey(string key) { values.Remove(key); }
		public static void DeleteAll() { values.Clear(); }
		public static void Save() { File.WriteAllText(path, JsonSerializer.Serialize(values)); }
		internal static void Load()
		{
			values = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) : new Dictionary<string, string>();
		}

		static string Get(string key, char kind)
		{
			return values.TryGetValue(key, out string v) && v[0] == kind ? v.Substring(1) : null;
		}
	}

	public static class GUI
	{
		// True in the frame in which the player clicks the button of that label.
		public static bool Button(Rect position, string text) { return Runtime.guiLabel == text; }
	}

	public class Texture2D : Object
	{
		readonly int width, height;
		public Texture2D(int width, int height) { this.width = width; this.height = height; }

		// A PNG of the texture's pixels, which stay blank.
		public byte[] EncodeToPNG()
		{
			var png = new MemoryStream();
			new ImageWriter().WritePng(new byte[width * height * 4], width, height, ColorComponents.RedGreenBlueAlpha, png);
			return png.ToArray();
		}
	}
}
