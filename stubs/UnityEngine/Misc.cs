// Stand-in for UnityEngine's static services: Time, Random, Screen, SleepTimeout, Debug, Handheld, Input,
// PlayerPrefs (kept in a file that the setting YUDORA_PREFS names), the yield instructions and the attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime;
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1f;
		internal static float time;
	}

	public static class Random
	{
		internal static System.Random rng = new System.Random();

		public static float Range(float min, float max)
		{
			return min + (float)rng.NextDouble() * (max - min);
		}

		public static int Range(int min, int max)
		{
			return max <= min ? min : rng.Next(min, max);
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 640 by 960 here, whatever the display, unlike Unity.
		/// </summary>
		public static int width { get { return 640; } }
		public static int height { get { return 960; } }
		public static int sleepTimeout { get; set; }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.Error.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.Error.WriteLine("Error: " + message);
		}
	}

	public static class Handheld
	{
		public static void Vibrate()
		{
			// Only logs here; no device vibrates.
			Debug.Log("Vibrate");
		}
	}

	/// <summary>The touch of the player's `touch X Y` command: down for one frame at a screen point.</summary>
	public static class Input
	{
		static bool down;
		static bool held;
		static Vector3 point;

		public static Vector3 mousePosition { get { return point; } }

		public static bool GetMouseButtonDown(int button)
		{
			return down;
		}

		public static bool GetMouseButton(int button)
		{
			return held;
		}

		internal static void SetTouch(float x, float y)
		{
			point = new Vector3(x, y, 0);
			down = true;
			held = true;
		}

		internal static void EndFrame()
		{
			down = false;
			held = false;
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;

		static string FilePath
		{
			get
			{
				string env = Environment.GetEnvironmentVariable("YUDORA_PREFS");
				return string.IsNullOrEmpty(env) ? "yudora.prefs" : env;
			}
		}

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
				{
					string text = File.Exists(FilePath) ? File.ReadAllText(FilePath) : "";
					values = text.Trim() != ""		//空のファイルは、無いファイルと同じくキーなし
						? JsonSerializer.Deserialize<Dictionary<string, string>>(text)
						: new Dictionary<string, string>();
				}
				return values;
			}
		}

		public static bool HasKey(string key)
		{
			return Values.ContainsKey(key);
		}

		public static string GetString(string key)
		{
			return Values.TryGetValue(key, out string v) ? v : "";
		}

		/// <summary>
		/// Writes the whole file on every call, whereas Unity keeps changes in memory until
		/// PlayerPrefs.Save or quit.
		/// </summary>
		public static void SetString(string key, string value)
		{
			Values[key] = value;
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
		}

		/// <summary>Forgets what was read, so the file is read again (a fresh start of the program).</summary>
		internal static void Reload()
		{
			values = null;
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object wait;
		internal float resumeAt;
		internal int lastFrame;
		internal bool done;
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }
}
