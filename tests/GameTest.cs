using System;
using System.Buffers.Binary;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays from a quit game, with cleared PlayerPrefs in a folder of its own; scenes are
/// built by the example host and driven through its commands.
/// </summary>
public abstract class GameTest
{
	protected readonly StringWriter log = new StringWriter();

	protected GameTest()
	{
		Player.Quit();
		Console.SetOut(log);
		Screen.width = 1280;
		Screen.height = 720;
		WWW.root = Path.Combine(AppContext.BaseDirectory, "www");
		Application.persistentDataPath = Directory.CreateTempSubdirectory("pottery-test").FullName;
		PlayerPrefs.DeleteAll();
	}

	/// <summary>Runs host commands split by ';' and returns what the last one said.</summary>
	protected static string Do(string commands)
	{
		string said = "";
		foreach (string command in commands.Split(';'))
			said = Host.Do(command);
		return said;
	}

	protected static T Find<T>(string name) where T : class { return GameObject.Find(name).GetComponent<T>(); }

	/// <summary>The names of the entries a selector lists now.</summary>
	protected static string[] Listed(string selector)
	{
		return Player.objects.Where(g => g.transform.parent != null && g.transform.parent.name == selector).Select(g => g.name).ToArray();
	}

	protected static string Saved(string file) { return Path.Combine(Application.persistentDataPath, file); }

	protected static void AssertPng(string file, int width, int height)
	{
		byte[] png = File.ReadAllBytes(file);
		Assert.Equal("PNG", System.Text.Encoding.ASCII.GetString(png, 1, 3));
		Assert.Equal(width, BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(16)));
		Assert.Equal(height, BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(20)));
	}
}
