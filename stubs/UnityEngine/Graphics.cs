// Stand-in for the Unity engine's materials, textures, cameras, text, light, sound and animation,
// which are not rebuilt: only the members the game's scripts call. There is no renderer: a camera
// fills its target with its background colour.
using System.Collections.Generic;
using System.IO;
using StbImageWriteSharp;

namespace UnityEngine
{
	public class Material : Object
	{
		Dictionary<string, Color> colors = new Dictionary<string, Color>();
		Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

		public Color GetColor(string property) { Color c; return colors.TryGetValue(property, out c) ? c : Color.white; }
		public void SetColor(string property, Color color) { colors[property] = color; }
		public Texture GetTexture(string property) { Texture t; return textures.TryGetValue(property, out t) ? t : null; }
		public void SetTexture(string property, Texture texture) { textures[property] = texture; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}

	public class Texture : Object
	{
		public int width, height;
		internal byte[] rgb;

		protected Texture(int width, int height)
		{
			this.width = width;
			this.height = height;
			rgb = new byte[width * height * 3];
		}
	}

	public class RenderTexture : Texture
	{
		public static RenderTexture active;

		public RenderTexture(int width, int height, int depth) : base(width, height) { }

		/// <summary>
		/// In this stub, GetTemporary always makes a new texture and ReleaseTemporary does nothing,
		/// whereas Unity hands out and takes back textures from a shared pool.
		/// </summary>
		public static RenderTexture GetTemporary(int width, int height, int depth) { return new RenderTexture(width, height, depth); }
		public static void ReleaseTemporary(RenderTexture texture) { }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) : base(width, height) { }
		/// <summary>
		/// The format and mipmap arguments are ignored in this stub, and every texture holds three
		/// bytes per pixel.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : base(width, height) { }

		/// <summary>Copies the rectangle of the active render texture to (x, y).</summary>
		public void ReadPixels(Rect source, int x, int y)
		{
			RenderTexture from = RenderTexture.active;
			for (int j = 0; j < (int)source.height; j++)
				for (int i = 0; i < (int)source.width * 3; i++)
					rgb[((y + j) * width + x) * 3 + i] = from.rgb[(((int)source.y + j) * from.width + (int)source.x) * 3 + i];
		}

		public byte[] EncodeToPNG()
		{
			MemoryStream png = new MemoryStream();
			new ImageWriter().WritePng(rgb, width, height, ColorComponents.RedGreenBlue, png);
			return png.ToArray();
		}
	}

	public class Camera : Behaviour
	{
		public RenderTexture targetTexture;
		public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 1);

		public void Render()
		{
			if (targetTexture == null) return;
			byte[] c = { (byte)(Mathf.Clamp01(backgroundColor.r) * 255), (byte)(Mathf.Clamp01(backgroundColor.g) * 255), (byte)(Mathf.Clamp01(backgroundColor.b) * 255) };
			for (int i = 0; i < targetTexture.rgb.Length; i++)
				targetTexture.rgb[i] = c[i % 3];
		}
	}

	public class TextAsset : Object
	{
		public string text;

		public TextAsset(string text) { this.text = text; }
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class GUITexture : Behaviour { }

	public class Light : Behaviour
	{
		public float intensity = 1;
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying;

		/// <summary>
		/// Play only raises isPlaying, which nothing in this stub lowers, unlike Unity, where it
		/// drops when the clip ends.
		/// </summary>
		public void Play() { isPlaying = true; }
	}

	public class AnimationEvent
	{
		public string functionName;
		public float time;
	}

	public class AnimationClip : Object
	{
		public float length;
		internal List<AnimationEvent> events = new List<AnimationEvent>();

		public void AddEvent(AnimationEvent e) { events.Add(e); }
	}

	/// <summary>Plays one clip at a time, once, in game time, sending each event's function name to its object.</summary>
	public class Animation : Behaviour
	{
		Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
		AnimationClip playing;
		float clipTime;
		int nextEvent;

		public void AddClip(AnimationClip clip, string name) { clips[name] = clip; }

		public void Play(string name)
		{
			clips.TryGetValue(name, out playing);
			clipTime = 0;
			nextEvent = 0;
		}

		public void Stop() { playing = null; }

		internal void Step(float deltaTime)
		{
			AnimationClip clip = playing;
			if (clip == null) return;
			clipTime += deltaTime;
			while (playing == clip && nextEvent < clip.events.Count && clip.events[nextEvent].time <= clipTime)
				gameObject.SendMessage(clip.events[nextEvent++].functionName);
			if (playing == clip && clipTime >= clip.length)
				playing = null;
		}
	}
}
