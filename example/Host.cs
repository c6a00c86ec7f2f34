// The start: does Unity's part and no more. Builds the scene named on the command line (Loader
// when none is), names each scene's builder to the engine stand-in, then plays the player's
// input from standard input, one command a line, until the input ends.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Host
{
	public static void Main(string[] args)
	{
		// Set before any scene is built, so saves made through SaveGame.GetMasterPath land in a
		// PersistentData folder under the working directory.
		Application.persistentDataPath = Path.Combine(Directory.GetCurrentDirectory(), "PersistentData");
		// With no argument, the Loader scene is built.
		Start(args.Length > 0 ? args[0] : "Loader");
		string line;
		// ReadLine gives null at the end of input, which ends the run; a command with nothing to
		// report prints no line.
		while ((line = Console.ReadLine()) != null)
		{
			string said = Do(line);
			if (said.Length > 0) Console.WriteLine(said);
		}
	}

	public static void Start(string scene)
	{
		Player.AddScene("Loader", Scenes.Loader);
		Player.AddScene("Pottery", Scenes.Pottery);
		Player.AddScene("Gallery", Scenes.Gallery);
		// All three builders are registered before the first Load.
		Player.Load(scene);
	}

	/// <summary>Carries out one command and returns what the host says of it.</summary>
	public static string Do(string line)
	{
		// A run of spaces counts as one separator, so a blank or all-space line splits to nothing
		// and gets an empty reply.
		string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return "";
		// Reads word i as a number in the invariant culture, so "0.5" parses under any locale; a
		// missing word or a non-number throws, and nothing here catches it.
		Func<int, float> n = i => float.Parse(w[i], CultureInfo.InvariantCulture);
		switch (w[0])
		{
			case "wait": Player.Wait(n(1)); break;
			// A click is the same message a tap on the object sends, so Button and
			// MenuSelectorItem react to it.
			case "click": return Send(w[1], "OnMouseUpAsButton", null);
			case "mouse": Input.mousePosition = new Vector3(n(1), n(2), 0); break;
			case "down": Input.mouseButton = true; break;
			case "up": Input.mouseButton = false; break;
			case "touch":
				// Fewer than four numbers clear the touches: "touch" alone gives none, while
				// "touch 10 20 30 40" gives two touches, at (10, 20) and (30, 40).
				Input.touches = w.Length < 5 ? new Touch[0] : new[] { new Touch { position = new Vector2(n(1), n(2)) }, new Touch { position = new Vector2(n(3), n(4)) } };
				break;
			// The key name must match a KeyCode member exactly, since this Enum.Parse is
			// case-sensitive and throws on anything else.
			case "key": Input.keysReleased.Add((KeyCode)Enum.Parse(typeof(KeyCode), w[1])); break;
			// The cast drops the fraction, so "screen 800.9 600" sets a width of 800.
			case "screen": Screen.width = (int)n(1); Screen.height = (int)n(2); break;
			case "pause": Player.Pause(true); break;
			case "resume": Player.Pause(false); break;
			// A fourth word, when given, is parsed as a Buttons member and passed as the message's
			// argument, as a Button tap passes its id.
			case "send": return Send(w[1], w[2], w.Length > 3 ? Enum.Parse(typeof(Buttons), w[3]) : null);
			case "show": return Show();
			default: return "unknown command: " + w[0];
		}
		return "";
	}

	static string Send(string name, string message, object value)
	{
		GameObject g = GameObject.Find(name);
		// A name that Find returns no object for is reported and not sent.
		if (g == null) return "no " + name + " on the screen";
		g.SendMessage(message, value);
		return "";
	}

	static string Show()
	{
		string s = "level " + Player.level + ", money " + SaveGame.getKapucha() + ", time scale " + Time.timeScale;
		foreach (GameObject g in Player.objects)
		{
			string path = g.name;
			// Prefixes each parent's name up to the root, so BuyButton under ShopPage prints as
			// ShopPage/BuyButton.
			for (Transform p = g.transform.parent; p != null; p = p.parent) path = p.name + "/" + path;
			Transform t = g.transform;
			s += "\n" + path + (g.activeInHierarchy ? "" : " (hidden)") + " at " + t.position + " rotation " + t.localRotation + " scale " + t.localScale;
			TextMesh text = g.GetComponent<TextMesh>();
			if (text != null) s += " text \"" + text.text + "\"";
			if (g.renderer != null)
			{
				// _MainTex and _Color are the material properties the scripts set, such as
				// MenuSelector's category icons and FastGUITextureC's alpha.
				Texture tex = g.renderer.material.GetTexture("_MainTex");
				s += " texture " + (tex != null ? tex.name : "none") + " colour " + g.renderer.material.GetColor("_Color") + (g.renderer.enabled ? "" : " (off)");
			}
			Camera camera = g.GetComponent<Camera>();
			if (camera != null) s += camera.enabled ? " camera on" : " camera off";
		}
		return s;
	}
}
