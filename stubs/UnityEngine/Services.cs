// Unity engine stand-in: input fed by the host, time, screen, application, log and random numbers.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		public static float horizontal;
		public static HashSet<string> held = new HashSet<string>();
		public static HashSet<string> down = new HashSet<string>();
		public static float GetAxis(string axisName) { return axisName == "Horizontal" ? horizontal : 0; }
		public static bool GetButton(string buttonName) { return held.Contains(buttonName); }
		public static bool GetButtonDown(string buttonName) { return down.Contains(buttonName); }
		/// <summary>
		/// Buttons and keys share one set in this stub, so GetKeyDown("Jump") is true after a jump;
		/// Unity's GetKeyDown takes only key names.
		/// </summary>
		public static bool GetKeyDown(string name) { return down.Contains(name); }
	}

	public static class Time
	{
		public static float deltaTime, time, timeScale = 1;
	}

	public static class Screen
	{
		public static int width = 960, height = 640;
	}

	public static class Application
	{
		public static void LoadLevel(int index)
		{
			Console.WriteLine("LoadLevel " + index);
			Engine.nextLevel = index;
		}

		public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Random
	{
		static System.Random random = new System.Random();
		public static int Range(int min, int max) { return random.Next(min, max); }
		public static float Range(float min, float max) { return min + (max - min) * random.Next(16777217) / 16777216f; }
	}
}
