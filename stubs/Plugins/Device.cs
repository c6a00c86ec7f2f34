// Stand-ins for the device plug-ins (toasts, analytics, the photo album and the share sheet),
// which are not rebuilt: they print what the device would show.
using System.IO;
using UnityEngine;

public class EtceteraAndroid
{
	public static void showToast(string text, bool useShortDuration) { Debug.Log("Toast: " + text); }
}

public class FlurryAndroid
{
	public static void onStartSession(string apiKey, bool enableLogging, bool captureUncaughtExceptions) { Debug.Log("Analytics: session started"); }
}

namespace AndroidStuff
{
	public class IDToolkitAndroid
	{
		/// <summary>Copies the image into the album's folder under the persistent data folder.</summary>
		public static void addImageToAlbum(string directory, string fileName, string album)
		{
			string albumDirectory = Path.Combine(Application.persistentDataPath, album);
			Directory.CreateDirectory(albumDirectory);
			File.Copy(Path.Combine(directory, fileName), Path.Combine(albumDirectory, fileName), true);
			Debug.Log("Album " + album + ": " + fileName + " added");
		}

		public static void shareImage(string directory, string fileName, string album, string subject, string title, string text)
		{
			Debug.Log("Share sheet: " + Path.Combine(directory, fileName) + " | " + subject + " | " + text);
		}
	}
}
