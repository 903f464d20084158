// Stand-in for the Unity engine's services: Application (scene loading, paths, platform), PlayerPrefs (kept in a file),
// Debug (to the console), WWW/WWWForm (real HTTP, or a local file read), Resources (placeholder prefabs).
using System;
using System.Collections.Generic;
using System.Threading;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Application
	{
		static string repoRoot;
		/// <summary>The folder holding Game.sln, found by walking up from the program's folder (else the current folder).</summary>
		internal static string RepoRoot
		{
			get
			{
				if (repoRoot != null) return repoRoot;
				foreach (string start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
					for (var d = new DirectoryInfo(start); d != null; d = d.Parent)
						if (File.Exists(Path.Combine(d.FullName, "Game.sln"))) return repoRoot = d.FullName;
				return repoRoot = Directory.GetCurrentDirectory();
			}
		}

		/// <summary>The repo's StreamingAssets/ folder, or the GAME_STREAMING_ASSETS_PATH environment variable.</summary>
		public static string streamingAssetsPath
		{
			get { return Environment.GetEnvironmentVariable("GAME_STREAMING_ASSETS_PATH") ?? Path.Combine(RepoRoot, "StreamingAssets"); }
		}
		/// <summary>GAME_PERSISTENT_DATA_PATH, else a folder under the system's temp folder.</summary>
		public static string persistentDataPath
		{
			get
			{
				string p = Environment.GetEnvironmentVariable("GAME_PERSISTENT_DATA_PATH") ?? Path.Combine(Path.GetTempPath(), "game-persistent-data");
				Directory.CreateDirectory(p);
				return p;
			}
		}

		public static RuntimePlatform platform
		{
			get { return OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer; }
		}

		/// <summary>The scene (from EngineLoop's scene table) is loaded at the end of the current frame.</summary>
		public static void LoadLevel(string name)
		{
			if (!EngineLoop.HasScene(name)) { Debug.LogError("Level '" + name + "' couldn't be loaded: it is not in the scene table."); return; }
			EngineLoop.pendingLoads.Add(new KeyValuePair<string, AsyncOperation>(name, null));
		}
		/// <summary>Loads the scene at the end of the next frame; then isDone.</summary>
		public static AsyncOperation LoadLevelAsync(string name)
		{
			if (!EngineLoop.HasScene(name)) { Debug.LogError("Level '" + name + "' couldn't be loaded: it is not in the scene table."); return null; }
			var op = new AsyncOperation { requestedFrame = Time.frameCount };
			EngineLoop.pendingLoads.Add(new KeyValuePair<string, AsyncOperation>(name, op));
			return op;
		}

		public static void Quit() { Debug.Log("Application.Quit"); EngineLoop.QuitRequested = true; }
		public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }
	}


	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
		public static void LogException(Exception exception) { Console.Error.WriteLine("Exception: " + exception); }
	}

	/// <summary>Int, float and string values by key, written through to PlayerPrefs.json in persistentDataPath.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> data;
		static readonly object sync = new object();
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		static Dictionary<string, object> D
		{
			get
			{
				if (data != null) return data;
				data = new Dictionary<string, object>();
				if (File.Exists(FilePath))
					foreach (var kv in JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(FilePath)))
						data[kv.Key] = kv.Value[0] == "i" ? int.Parse(kv.Value[1]) : kv.Value[0] == "f" ? float.Parse(kv.Value[1], System.Globalization.CultureInfo.InvariantCulture) : (object)kv.Value[1];
				return data;
			}
		}

		static T Get<T>(string key, T defaultValue) { lock (sync) return D.TryGetValue(key, out object v) && v is T t ? t : defaultValue; }
		static void Set(string key, object value) { lock (sync) { D[key] = value; Save(); } }

		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }
		public static bool HasKey(string key) { lock (sync) return D.ContainsKey(key); }
		static void Save()
		{
			lock (sync)
			{
				var file = D.ToDictionary(kv => kv.Key, kv => kv.Value is int i ? new[] { "i", i.ToString() }
					: kv.Value is float f ? new[] { "f", f.ToString("R", System.Globalization.CultureInfo.InvariantCulture) } : new[] { "s", (string)kv.Value });
				File.WriteAllText(FilePath, JsonSerializer.Serialize(file));
			}
		}
		/// <summary>EngineLoop.Reset: forget every key in memory (the file is rewritten at the next Set/Save).</summary>
		internal static void Clear() { lock (sync) data = new Dictionary<string, object>(); }
	}

	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
	}

	/// <summary>A GET (or, with a form, a url-encoded POST) run on its own thread; a url without a scheme or with
	/// file:// reads the local file. error is null on success; bytes is empty on failure.</summary>
	public class WWW
	{
		static readonly HttpClient http = new HttpClient();
		volatile bool done;
		public string error { get; private set; }
		public byte[] bytes { get; private set; } = new byte[0];
		public bool isDone { get { return done; } }
		public string text
		{
			get
			{
				byte[] b = bytes;
				int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(b, skip, b.Length - skip);
			}
		}

		/// <summary>Setting: "host:port" of an address the game names -> "host:port" on this machine (start/ and tests fill it).</summary>
		public static readonly Dictionary<string, string> hosts = new Dictionary<string, string>();

		public WWW(string url) : this(url, null) { }
		public WWW(string url, WWWForm form)
		{
			foreach (KeyValuePair<string, string> h in hosts) url = url.Replace("://" + h.Key + "/", "://" + h.Value + "/");
			// Its own thread: the game's network threads may hold the thread pool.
			new Thread(() =>
			{
				try
				{
					if (!url.Contains("://") || url.StartsWith("file://"))
					{
						string path = url.StartsWith("file://") ? new Uri(url).LocalPath : url;
						if (File.Exists(path)) bytes = File.ReadAllBytes(path);
						else error = "Couldn't open file " + path;
						return;
					}
					using (HttpResponseMessage r = form == null ? http.GetAsync(url).Result : http.PostAsync(url, new FormUrlEncodedContent(form.fields)).Result)
					{
						byte[] body = r.Content.ReadAsByteArrayAsync().Result;
						if (r.IsSuccessStatusCode) bytes = body;
						else error = (int)r.StatusCode + " " + r.ReasonPhrase;
					}
				}
				catch (Exception e) { error = e.GetBaseException().Message; }
				finally { done = true; }
			}) { IsBackground = true }.Start();
		}
	}

	/// <summary>Load(path): the game loads only prefabs and sounds, whose assets are missing: a blank placeholder GameObject
	/// asset named after the path's last part; a prefab named after a script (holonPrefab/FighterTalk) carries that script,
	/// and the prefab's data file (Resources/path.json, see CorePrefabData.cs) gives it the values its asset holds.</summary>
	public static class Resources
	{
		static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

		public static Object Load(string path)
		{
			lock (cache)
			{
				if (cache.TryGetValue(path, out Object o) && o) return o;
				string name = path.Substring(path.LastIndexOf('/') + 1);
				var g = new GameObject(name, true) { isPlaceholder = true };
				Type script = Cloner.TypeByName(name);
				if (script != null && typeof(MonoBehaviour).IsAssignableFrom(script)) g.AddComponent(script);
				PrefabData.Apply(g, path);
				return cache[path] = g;
			}
		}

		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true, progress = 1 }; }
		internal static void Clear() { lock (cache) cache.Clear(); }
	}
}
