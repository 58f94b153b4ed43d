// Stand-in for the Unity engine (stubs/UnityEngine): values, time, random, saved data, the
// application, sound and the few components the scripts get.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * t; }
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:0.0}, {1:0.0}, {2:0.0})", x, y, z); }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
	}

	public struct Color32
	{
		public byte r, g, b, a;
		public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static implicit operator Color(Color32 c) { return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }
	}

	public static class Mathf
	{
		public static int RoundToInt(float f) { return (int)Math.Round(f, MidpointRounding.ToEven); }
		public static float Clamp01(float f) { return f < 0f ? 0f : (f > 1f ? 1f : f); }
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
	}

	public static class Random
	{
		private static readonly System.Random rnd = new System.Random();
		/// <summary>From min up to, not including, max.</summary>
		public static int Range(int min, int max) { return max <= min ? min : rnd.Next(min, max); }
		/// <summary>From min up to and including max.</summary>
		public static float Range(float min, float max) { return min + (float)(rnd.Next(0, 1000001) / 1000000.0) * (max - min); }
		public static float value { get { return Range(0f, 1f); } }
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get { return EngineLoop.fStep; } }
	}

	public static class Screen
	{
		public static int width = 640;
		public static int height = 1136;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Application
	{
		public static string persistentDataPath { get; internal set; }

		/// <summary>Ends the scene at the end of the frame and tells the host the level asked for.</summary>
		public static void LoadLevel(string name) { EngineLoop.strLevelRequested = name; }

		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }

		/// <summary>Writes a blank 1x1 image into the data folder.</summary>
		public static void CaptureScreenshot(string filename)
		{
			File.WriteAllBytes(Path.Combine(persistentDataPath, filename), Convert.FromBase64String(
				"iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8/5+hHgAHggJ/PchI7wAAAABJRU5ErkJggg=="));
		}
	}

	/// <summary>Saved values, kept in one plain file (PlayerPrefs.txt) in the data folder.</summary>
	public static class PlayerPrefs
	{
		internal static Dictionary<string, object> dicPrefs;

		private static string strFile { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		private static Dictionary<string, object> prefs
		{
			get
			{
				if (dicPrefs != null) return dicPrefs;
				dicPrefs = new Dictionary<string, object>();
				if (!File.Exists(strFile)) return dicPrefs;
				foreach (string strLine in File.ReadAllLines(strFile))
				{
					string[] arr = strLine.Split(new[] { '\t' }, 3);
					if (arr.Length < 3) continue;
					if (arr[1] == "int") dicPrefs[arr[0]] = int.Parse(arr[2], CultureInfo.InvariantCulture);
					else if (arr[1] == "float") dicPrefs[arr[0]] = float.Parse(arr[2], CultureInfo.InvariantCulture);
					else dicPrefs[arr[0]] = arr[2];
				}
				return dicPrefs;
			}
		}

		private static T get<T>(string key, T defaultValue)
		{
			object value;
			return prefs.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
		}

		public static int GetInt(string key, int defaultValue = 0) { return get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0f) { return get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return get(key, defaultValue); }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static void SetFloat(string key, float value) { prefs[key] = value; }
		public static void SetString(string key, string value) { prefs[key] = value ?? string.Empty; }
		public static void DeleteAll() { prefs.Clear(); }

		public static void Save()
		{
			List<string> listLines = new List<string>();
			foreach (KeyValuePair<string, object> kv in prefs)
			{
				string strType = kv.Value is int ? "int" : (kv.Value is float ? "float" : "string");
				listLines.Add(kv.Key + "\t" + strType + "\t" + Convert.ToString(kv.Value, CultureInfo.InvariantCulture));
			}
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(strFile, listLines);
		}
	}

	/// <summary>A sound clip; this stand-in ships no sound, so every clip is blank.</summary>
	public class AudioClip : Object
	{
		public float length = 1f;
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1f;
		private float fEndTime = -1f;
		private bool bLoopPlaying;

		public void Play()
		{
			bLoopPlaying = loop;
			fEndTime = Time.time + (clip != null ? clip.length : 0f);
		}

		public void PlayOneShot(AudioClip oneShot)
		{
			if (oneShot != null) fEndTime = Math.Max(fEndTime, Time.time + oneShot.length);
		}

		public bool isPlaying { get { return bLoopPlaying || Time.time < fEndTime; } }
	}

	public class BoxCollider : Behaviour { }

	public class ParticleSystem : Component
	{
		public bool loop = true;
		public float duration = 1f;
		private float fStopTime = -1f;

		public void Stop() { if (fStopTime < 0f) fStopTime = Time.time; loop = false; }

		/// <summary>A looping system lives until stopped; then its last particles take duration to fade.</summary>
		public bool IsAlive() { return fStopTime < 0f || Time.time < fStopTime + duration; }
	}

	public class Material
	{
		public int renderQueue = 3000;
	}

	public class Renderer : Component
	{
		private Material matOwn;
		/// <summary>This renderer's own material.</summary>
		public Material material { get { return matOwn ?? (matOwn = new Material()); } }
	}
}
