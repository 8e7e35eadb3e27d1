// Stand-in for Unity's platform services (Input, PlayerPrefs, Application, Debug, Resources,
// SceneManager, the inspector attributes and enums): what the host sets, kept in plain files. Not Unity.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;

namespace UnityEngine {
	public enum KeyCode { Escape }
	public enum SystemLanguage { English, Korean }
	public enum RuntimePlatform { Android, IPhonePlayer }

	public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
	public class HideInInspector : Attribute { }
	public class SerializeField : Attribute { }

	// Set by the host for one frame.
	public static class Input {
		internal static HashSet<KeyCode> down = new HashSet<KeyCode>();
		internal static bool press, release;
		public static Vector3 mousePosition { get; internal set; }
		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
		/// <summary>
		/// The button number is ignored, so every button reports the host's one press flag, unlike
		/// Unity, which tracks each mouse button.
		/// </summary>
		public static bool GetMouseButtonDown(int button) => press;
		public static bool GetMouseButtonUp(int button) => release;
	}

	// Kept in a file under Application.persistentDataPath, so it survives a restart.
	public static class PlayerPrefs {
		static Dictionary<string, int> keys;
		static string file => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
		static Dictionary<string, int> all => keys ??= File.Exists(file)
			? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
			: new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue = 0) => all.TryGetValue(key, out var v) ? v : defaultValue;
		public static bool HasKey(string key) => all.ContainsKey(key);
		/// <summary>
		/// Each write saves the whole file at once, whereas Unity keeps changes in memory until
		/// Save is called or the application quits.
		/// </summary>
		public static void SetInt(string key, int value) { all[key] = value; Save(); }
		public static void DeleteAll() { all.Clear(); Save(); }

		static void Save() {
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(file, all.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class Application {
		public static string persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity-player");
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static bool quitting;
		/// <summary>
		/// Fixed to Android until set, unlike Unity, which reports the platform that is actually
		/// running.
		/// </summary>
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static void OpenURL(string url) => Debug.Log("[OpenURL] " + url);
		public static void Quit() { quitting = true; Debug.Log("[Quit]"); }

		// A blank placeholder PNG of the screen's size: black pixels, no renderer behind it.
		public static void CaptureScreenshot(string filename) {
			int w = Screen.width, h = Screen.height;
			var z = new MemoryStream();
			using (var d = new ZLibStream(z, CompressionLevel.Fastest, true)) d.Write(new byte[(w + 1) * h]);
			Directory.CreateDirectory(persistentDataPath);
			using var f = File.Create(Path.Combine(persistentDataPath, filename));
			f.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			Chunk(f, "IHDR", Int(w).Concat(Int(h)).Concat(new byte[] { 8, 0, 0, 0, 0 }).ToArray());
			Chunk(f, "IDAT", z.ToArray());
			Chunk(f, "IEND", new byte[0]);
			Debug.Log("[CaptureScreenshot] " + filename);
		}

		static byte[] Int(int v) => BitConverter.GetBytes(v).Reverse().ToArray();

		static void Chunk(Stream f, string type, byte[] data) {
			var td = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
			uint crc = ~0u;
			foreach (var b in td) {
				crc ^= b;
				for (int k = 0; k < 8; k++) crc = (crc >> 1) ^ (0xEDB88320u & (uint)-(int)(crc & 1));
			}
			f.Write(Int(data.Length));
			f.Write(td);
			f.Write(Int((int)~crc));
		}
	}

	public static class Debug {
		public static void Log(object message) => Console.WriteLine(message);
	}

	// What the host placed at each path.
	public static class Resources {
		public static Dictionary<string, Object> placed = new Dictionary<string, Object>();
		public static Object Load(string path) => placed.TryGetValue(path, out var o) ? o : null;
	}
}

namespace UnityEngine.SceneManagement {
	public struct Scene {
		public string name;
	}

	public static class SceneManager {
		public static Scene GetActiveScene() => new Scene { name = Host.scene };
		// Loads at the end of the frame, as Unity does.
		public static void LoadScene(string name) => Host.loading = name;
	}
}
