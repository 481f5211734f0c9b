// Stand-in for the Unity engine's static services (Time, Input, Application, Resources, PlayerPrefs,
// Debug, Screen, SystemInfo, QualitySettings, Gizmos), yield instructions and attributes: written for
// this project, plain but working. The device's figures come from settings (environment variables).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	/// <summary>
	/// Imitates Unity's static services with state held in this process. Time moves only by the
	/// fixed frames Engine.Step passes to Advance, Input holds what the start program fed for one
	/// frame, and PlayerPrefs and persistentDataPath use files on this machine.
	/// </summary>
	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		/// <summary>
		/// Unity smooths deltaTime over several frames; here it is the same value.
		/// </summary>
		public static float smoothDeltaTime { get { return deltaTime; } }
		/// <summary>
		/// Counts the frames' fixed lengths, not wall-clock time as in Unity.
		/// </summary>
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }
		public static float timeScale = 1f;
		internal static void Advance(float frame)
		{
			deltaTime = frame * timeScale;
			time += deltaTime;
			realtimeSinceStartup += frame;
			frameCount++;
		}
		internal static void Reset() { time = 0f; deltaTime = 0f; realtimeSinceStartup = 0f; frameCount = 0; timeScale = 1f; }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public struct Touch
	{
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), held = new HashSet<KeyCode>();
		static Touch[] touchList = new Touch[0];
		public static Vector3 acceleration = new Vector3(0f, 0f, -1f);
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKey(KeyCode key) { return held.Contains(key) || down.Contains(key); }
		public static Touch[] touches { get { return (Touch[])touchList.Clone(); } }
		public static int touchCount { get { return touchList.Length; } }
		public static Touch GetTouch(int index) { return touchList[index]; }
		// Fed by the start program: a key pressed for the next frame, the touches of the next frame.
		public static void PressKey(KeyCode key) { down.Add(key); }
		public static void SetTouches(params Touch[] list) { touchList = list; }
		internal static void EndFrame() { down.Clear(); touchList = new Touch[0]; }
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static bool isPlaying { get { return true; } }
		// The folder is chosen by the setting GAME_DATA_PATH, by default under the user's home.
		public static string persistentDataPath
		{
			get
			{
				string dir = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
				if (string.IsNullOrEmpty(dir))
					dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".skaterunner");
				Directory.CreateDirectory(dir);
				return dir;
			}
		}
		public static void LoadLevel(int index) { Engine.LoadLevel(index, null); }
		public static AsyncOperation LoadLevelAsync(int index)
		{
			AsyncOperation op = new AsyncOperation();
			Engine.LoadLevel(index, op);
			return op;
		}
		public static void Quit()
		{
			if (Engine.QuitRequested) return;
			// The phone pauses the app as it leaves the screen, then ends it.
			Engine.SendToAll("OnApplicationPause", true);
			Engine.SendToAll("OnApplicationQuit");
			Engine.QuitRequested = true;
		}
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		// The start program registers each prefab under the path the scripts load it by.
		public static void Register(string path, Object asset) { assets[path] = asset; }
		public static Object Load(string path)
		{
			Object o;
			return assets.TryGetValue(path, out o) ? o : null;
		}
		/// <summary>
		/// Reports done at once and unloads nothing, unlike Unity.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true, progress = 1f }; }
		internal static void Clear() { assets.Clear(); }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }
		static Dictionary<string, string> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, string>();
				if (File.Exists(FilePath))
					foreach (string line in File.ReadAllLines(FilePath))
					{
						int tab = line.IndexOf('\t');
						if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1).Replace("\\n", "\n");
					}
				return values;
			}
		}
		static void Set(string key, string value)
		{
			Values[key] = value;
			List<string> lines = new List<string>();
			// Each set rewrites the whole file at once, where Unity writes on Save or on quit.
			foreach (KeyValuePair<string, string> p in values) lines.Add(p.Key + "\t" + p.Value.Replace("\n", "\\n"));
			File.WriteAllLines(FilePath, lines);
		}
		public static int GetInt(string key, int defaultValue = 0)
		{
			string v; int i;
			return Values.TryGetValue(key, out v) && int.TryParse(v, out i) ? i : defaultValue;
		}
		public static void SetInt(string key, int value) { Set(key, value.ToString()); }
		public static string GetString(string key, string defaultValue = "")
		{
			string v;
			return Values.TryGetValue(key, out v) ? v : defaultValue;
		}
		public static void SetString(string key, string value) { Set(key, value); }
		// Forgets what was read, so a new start reads the file again.
		public static void Reload() { values = null; }
	}

	public static class Debug
	{
		// A release build, as players have it.
		public static bool isDebugBuild { get { return false; } }
		// Lines go to the console, or to whoever listens instead (the start program).
		public static event Action<string> Logged;
		static void Write(string text)
		{
			if (Logged != null) Logged(text);
			else Console.WriteLine(text);
		}
		public static void Log(object message) { Write(message == null ? "Null" : message.ToString()); }
		public static void LogWarning(object message) { Write("Warning: " + message); }
		public static void LogError(object message) { Write("Error: " + message); }
		public static void LogException(Exception e) { Write("Exception: " + e); }
	}

	static class Setting
	{
		public static int Int(string name, int fallback)
		{
			int v;
			return int.TryParse(Environment.GetEnvironmentVariable(name), out v) ? v : fallback;
		}
	}

	public static class Screen
	{
		public static int width = Setting.Int("GAME_SCREEN_WIDTH", 1280);
		public static int height = Setting.Int("GAME_SCREEN_HEIGHT", 720);
		public static float dpi = 320f;
	}

	// The device's figures: this machine's processors and memory unless a setting names others.
	public static class SystemInfo
	{
		public static int systemMemorySize = Setting.Int("GAME_MEMORY_MB", (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes >> 20));
		public static int graphicsMemorySize = Setting.Int("GAME_GRAPHICS_MB", 512);
		public static int processorCount = Environment.ProcessorCount;
		public static string processorType = System.Runtime.InteropServices.RuntimeInformation.ProcessArchitecture.ToString();
		public static int graphicsPixelFillrate = 1000;
		public static int graphicsShaderLevel = 30;
		public static bool supportsRenderTextures = true;
		public static bool supportsImageEffects = true;
	}

	public enum BlendWeights { OneBone = 1, TwoBones = 2, FourBones = 4 }
	public static class QualitySettings
	{
		public static int antiAliasing;
		public static BlendWeights blendWeights = BlendWeights.FourBones;
	}

	public static class Gizmos
	{
		public static Color color;
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawSphere(Vector3 center, float radius) { }
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	/// <summary>
	/// Unity adds the named component alongside the script; this attribute does nothing here.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public sealed class RequireComponent : Attribute { public RequireComponent(Type type) { } }
}
