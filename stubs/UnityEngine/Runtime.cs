// Stand-in for the Unity engine's time, input, screen, application, PlayerPrefs, Resources, WWW
// and log, which are not rebuilt: only the members the game's scripts call. Fields marked
// "stand-in's own" are set by the host that plays the scenes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public enum KeyCode { None, Escape }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum TextureFormat { RGB24 }

	public class HideInInspector : Attribute { }

	public class ContextMenu : Attribute { public ContextMenu(string name) { } }

	public static class Time
	{
		public static float time, deltaTime, realtimeSinceStartup;
		public static float timeScale = 1;

		internal static void Step()
		{
			deltaTime = Player.frameTime * timeScale;
			time += deltaTime;
			realtimeSinceStartup += Player.frameTime;
		}
	}

	public struct Touch
	{
		public Vector2 position;
	}

	public static class Input
	{
		/// <summary>Stand-in's own: the pointer, mouse button 0, the fingers on the screen and the keys released next frame.</summary>
		public static Vector3 mousePosition;
		public static bool mouseButton;
		public static Touch[] touches = new Touch[0];
		public static List<KeyCode> keysReleased = new List<KeyCode>();

		static bool held, wasHeld;
		static List<KeyCode> keysUp = new List<KeyCode>();

		public static int touchCount { get { return touches.Length; } }
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && held && !wasHeld; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !held && wasHeld; }
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }

		internal static void Step()
		{
			wasHeld = held;
			held = mouseButton;
			keysUp = new List<KeyCode>(keysReleased);
			keysReleased.Clear();
		}

		internal static void Reset()
		{
			mouseButton = held = wasHeld = false;
			touches = new Touch[0];
			keysReleased.Clear();
		}
	}

	public static class Screen
	{
		/// <summary>Set by the host (stand-in's own), as a rotation would.</summary>
		public static int width = 1280, height = 720;
	}

	public static class SystemInfo
	{
		public static int processorCount { get { return Environment.ProcessorCount; } }
		public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); } }
	}

	public static class QualitySettings
	{
		public static int antiAliasing;
	}

	public static class Application
	{
		public static bool isPlaying = true;
		public static int targetFrameRate = -1;
		/// <summary>Chosen by the host (stand-in's own); PlayerPrefs, photos and the album live here.</summary>
		public static string persistentDataPath = Path.Combine(Directory.GetCurrentDirectory(), "PersistentData");

		public static void LoadLevel(string name) { Player.pending = name; }
		public static void LoadLevelAsync(string name) { Player.pending = name; }
	}

	/// <summary>Kept as a plain JSON file in the persistent data folder, so it lasts between runs.</summary>
	public static class PlayerPrefs
	{
		static string file;
		static Dictionary<string, string> prefs;

		static Dictionary<string, string> Prefs
		{
			get
			{
				string path = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
				if (path != file)
				{
					file = path;
					prefs = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) : new Dictionary<string, string>();
				}
				return prefs;
			}
		}

		static string Get(string key) { string value; return Prefs.TryGetValue(key, out value) ? value : null; }

		static void Set(string key, string value)
		{
			Prefs[key] = value;
			Save();
		}

		static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(file, JsonSerializer.Serialize(prefs));
		}

		public static int GetInt(string key, int defaultValue = 0) { int v; return int.TryParse(Get(key), out v) ? v : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0) { float v; return float.TryParse(Get(key), NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return Get(key) ?? defaultValue; }
		public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetFloat(string key, float value) { Set(key, value.ToString("R", CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static void DeleteAll() { Prefs.Clear(); Save(); }
	}

	/// <summary>Loads from the Resources folder beside the build: text as TextAsset, images as Texture2D.</summary>
	public static class Resources
	{
		public static Object Load(string path)
		{
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			string[] files = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*") : new string[0];
			if (files.Length == 0) return null;
			Object asset = Path.GetExtension(files[0]) == ".png" ? new Texture2D(1, 1) : (Object)new TextAsset(File.ReadAllText(files[0]));
			asset.name = Path.GetFileNameWithoutExtension(files[0]);
			return asset;
		}

		public static void UnloadUnusedAssets() { }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void Log(object message, Object context) { Console.WriteLine(message); }
	}

	/// <summary>The ads server can't be had: this serves the files under www/HOST/PATH beside the build.</summary>
	public class WWW
	{
		/// <summary>Stand-in's own: the folder that stands for the web.</summary>
		public static string root = Path.Combine(AppContext.BaseDirectory, "www");
		public string text, error;

		public WWW(string url)
		{
			Uri uri = new Uri(url);
			string path = Path.Combine(root, uri.Host, uri.AbsolutePath.TrimStart('/'));
			if (File.Exists(path)) text = File.ReadAllText(path);
			else error = "404 Not Found";
		}
	}
}
