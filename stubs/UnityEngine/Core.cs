// Stand-in for Unity's static services (Time, PlayerPrefs, Application, Debug, Input, Screen,
// SystemInfo, Camera, QualitySettings, Resources, LayerMask), yield instructions and the
// inspector attributes. The host steps the time; PlayerPrefs live in a file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityStub;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get { return Runtime.FrameDelta * timeScale; } }
		public static float unscaledDeltaTime { get { return Runtime.FrameDelta; } }
		public static float realtimeSinceStartup { get; internal set; }
		public static float timeScale = 1f;
		public static int frameCount { get; internal set; }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;

		static Dictionary<string, object> Values
		{
			get
			{
				if (values == null)
					values = Load();
				return values;
			}
		}

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		static Dictionary<string, object> Load()
		{
			var d = new Dictionary<string, object>();
			if (!File.Exists(FilePath))
				return d;
			foreach (string line in File.ReadAllLines(FilePath))
			{
				string[] p = line.Split('\t');
				if (p.Length != 3)
					continue;
				string key = Uri.UnescapeDataString(p[1]), val = Uri.UnescapeDataString(p[2]);
				d[key] = p[0] == "i" ? int.Parse(val) : p[0] == "f" ? float.Parse(val, System.Globalization.CultureInfo.InvariantCulture) : (object)val;
			}
			return d;
		}

		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(FilePath, Values.Select(kv => (kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" + Uri.EscapeDataString(kv.Key) + "\t"
				+ Uri.EscapeDataString(Convert.ToString(kv.Value, System.Globalization.CultureInfo.InvariantCulture))));
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }

		public static void DeleteKey(string key) { Values.Remove(key); }

		public static void DeleteAll() { Values.Clear(); }

		public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }

		public static float GetFloat(string key, float defaultValue = 0) { return Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }

		public static string GetString(string key, string defaultValue = "") { return Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }

		public static void SetInt(string key, int value) { Values[key] = value; }

		public static void SetFloat(string key, float value) { Values[key] = value; }

		public static void SetString(string key, string value) { Values[key] = value; }
	}

	public enum RuntimePlatform { OSXPlayer = 1, IPhonePlayer = 8, Android = 11 }

	public enum SystemLanguage { English = 10, Russian = 30 }

	public enum LogType { Error, Assert, Warning, Log, Exception }

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		public static event LogCallback logMessageReceived;

		/// <summary>
		/// Always Android here, where Unity reports the platform the player runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

		public static bool isEditor { get { return false; } }

		public static string bundleIdentifier = "com.example.duck";

		public static int targetFrameRate = -1;

		public static SystemLanguage systemLanguage = SystemLanguage.English;

		// The host or the environment (UNITY_PERSISTENT_DATA_PATH) names the folder.
		public static string persistentDataPath
		{
			get { return Runtime.DataPath; }
		}

		internal static void RaiseLog(string condition, string stackTrace, LogType type)
		{
			logMessageReceived?.Invoke(condition, stackTrace, type);
		}

		public static AsyncOperation LoadLevelAsync(string name) { return Runtime.LoadAsync(name); }

		public static AsyncOperation LoadLevelAsync(int index) { return Runtime.LoadAsync(index); }

		/// <summary>
		/// Opens nothing: the URL is only recorded and logged, unlike Unity, which opens it.
		/// </summary>
		public static void OpenURL(string url) { Runtime.OpenedUrls.Add(url); Debug.Log("OpenURL " + url); }

		/// <summary>
		/// Only sets Runtime.QuitRequested and logs; Unity's Quit shuts the player down.
		/// </summary>
		public static void Quit() { Runtime.QuitRequested = true; Debug.Log("Application.Quit"); }

		// A blank PNG in the data folder stands for the screen.
		public static void CaptureScreenshot(string filename)
		{
			Directory.CreateDirectory(persistentDataPath);
			// The file is 1 by 1 pixel, whatever Screen holds.
			File.WriteAllBytes(Path.Combine(persistentDataPath, filename), new Texture2D(1, 1).EncodeToPNG());
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Runtime.Log(Convert.ToString(message), LogType.Log); }

		public static void Log(object message, Object context) { Log(message); }

		public static void LogWarning(object message) { Runtime.Log(Convert.ToString(message), LogType.Warning); }

		public static void LogError(object message) { Runtime.Log(Convert.ToString(message), LogType.Error); }

		public static void LogException(Exception e) { Runtime.Log(e.ToString(), LogType.Exception); }
	}

	public enum KeyCode { None = 0, Escape = 27 }

	public static class Input
	{
		/// <summary>
		/// Settable and never updated here; Unity's mousePosition is read-only and follows the
		/// pointer.
		/// </summary>
		public static Vector3 mousePosition;

		public static bool GetKeyDown(KeyCode key) { return Runtime.KeysDown.Contains(key); }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed, settable sizes; in Unity both are read-only and give the actual screen.
		/// </summary>
		public static int width = 720;
		public static int height = 1280;
		public static int sleepTimeout;
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier = "5f2b8c9e1d7a4306b1e2c3d4a5f60718";
		public static string deviceModel = "Stand-in Android";
		public static int graphicsMemorySize = 1024;
		public static int systemMemorySize = 2048;
	}

	public static class QualitySettings
	{
		public static int level;

		public static void SetQualityLevel(int index) { level = index; }
	}

	public static class Resources
	{
		/// <summary>
		/// Unloads nothing and returns an operation already done, where Unity's call frees
		/// unreferenced assets over time.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }
	}

	public static class LayerMask
	{
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

		public static int NameToLayer(string layerName) { return Array.IndexOf(names, layerName); }
	}

	public enum Space { World, Self }

	// An orthographic camera: screen pixels map linearly to world units around its position.
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public bool orthographic = true;

		public static Camera main
		{
			get
			{
				Camera[] all = FindObjectsOfType<Camera>();
				// Falls back to the first camera found when none is tagged MainCamera, where Unity
				// gives null.
				return all.FirstOrDefault(c => c.tag == "MainCamera") ?? all.FirstOrDefault();
			}
		}

		float UnitsPerPixel { get { return orthographicSize * 2 / Screen.height; } }

		/// <summary>
		/// Ignores rotation and the orthographic flag, treating every camera as an unrotated
		/// orthographic one, unlike Unity.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * UnitsPerPixel, c.y + (p.y - Screen.height / 2f) * UnitsPerPixel, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) / UnitsPerPixel + Screen.width / 2f, (p.y - c.y) / UnitsPerPixel + Screen.height / 2f, p.z - c.z);
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public class AsyncOperation : YieldInstruction
	{
		internal object scene;
		public bool isDone { get; internal set; }
		public bool allowSceneActivation = true;
		/// <summary>
		/// Jumps from 0.9 to 1 on completion, where Unity's progress rises from 0 toward 0.9 while
		/// loading.
		/// </summary>
		public float progress { get { return isDone ? 1f : 0.9f; } }
	}

	public interface ISerializationCallbackReceiver
	{
		void OnBeforeSerialize();
		void OnAfterDeserialize();
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RangeAttribute : Attribute
	{
		public RangeAttribute(float min, float max) { }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public readonly Type type;

		public RequireComponent(Type type) { this.type = type; }
	}
}

namespace UnityEngine
{
	public sealed class Coroutine : YieldInstruction
	{
		internal readonly UnityStub.RoutineState state = new UnityStub.RoutineState();
	}

	// A white PNG of a given size, for blank textures and screenshots.
	static class BlankPng
	{
		public static byte[] Encode(int width, int height)
		{
			var raw = new System.IO.MemoryStream();
			for (int y = 0; y < height; y++)
			{
				raw.WriteByte(0);
				for (int x = 0; x < width * 4; x++)
					raw.WriteByte(255);
			}
			var packed = new System.IO.MemoryStream();
			using (var z = new System.IO.Compression.ZLibStream(packed, System.IO.Compression.CompressionLevel.Optimal, true))
				raw.WriteTo(z);
			var png = new System.IO.MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			Chunk(png, "IHDR", Concat(BigEndian(width), BigEndian(height), new byte[] { 8, 6, 0, 0, 0 }));
			Chunk(png, "IDAT", packed.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static byte[] BigEndian(int v) { return new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v }; }

		static byte[] Concat(params byte[][] parts) { return parts.SelectMany(p => p).ToArray(); }

		static void Chunk(System.IO.Stream s, string type, byte[] data)
		{
			byte[] body = Concat(System.Text.Encoding.ASCII.GetBytes(type), data);
			uint crc = 0xFFFFFFFF;
			foreach (byte b in body)
			{
				crc ^= b;
				for (int k = 0; k < 8; k++)
					crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			s.Write(BigEndian(data.Length), 0, 4);
			s.Write(body, 0, body.Length);
			s.Write(BigEndian((int)~crc), 0, 4);
		}
	}
}
