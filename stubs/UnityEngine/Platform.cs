// Stand-in for the Unity engine's Application, Screen, SleepTimeout, Debug, PlayerPrefs and
// WaitForSeconds, and the namespace UnityEngine.UI, which the game imports and does not use.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Application
	{
		// False: the game runs as on the phone.
		public static bool isEditor;
		// Set by Quit; the start ends on it. The process doesn't exit.
		public static bool hasQuit;

		public static void Quit ()
		{
			hasQuit = true;
		}
	}

	public static class Screen
	{
		public static int sleepTimeout;
		public static int width = 720;
		public static int height = 1280;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.WriteLine (message);
		}
	}

	// Kept in memory for the process's lifetime.
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> values = new Dictionary<string, int> ();

		public static bool HasKey (string key)
		{
			return values.ContainsKey (key);
		}

		public static int GetInt (string key, int defaultValue = 0)
		{
			return values.TryGetValue (key, out int value) ? value : defaultValue;
		}

		public static void SetInt (string key, int value)
		{
			values [key] = value;
		}

		public static void DeleteAll ()
		{
			values.Clear ();
		}
	}

	public class WaitForSeconds
	{
		public readonly float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}
}

namespace UnityEngine.UI
{
}
