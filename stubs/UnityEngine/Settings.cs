// Stand-in for Unity 4.6's global services: Time, Input, Screen, QualitySettings, RenderSettings,
// Application, Debug. They keep the values set; Input adds the members the host uses to press keys and buttons.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float timeScale = 1f;
		internal static void Advance(float dt) { deltaTime = dt * timeScale; time += deltaTime; }
		internal static void Reset() { time = 0f; deltaTime = 0f; timeScale = 1f; }
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		public static Vector3 mousePosition { get; private set; }

		public static bool GetKey(KeyCode k) { return held.Contains(k); }
		public static bool GetKeyDown(KeyCode k) { return down.Contains(k); }
		public static bool GetKeyUp(KeyCode k) { return up.Contains(k); }
		public static bool GetMouseButton(int b) { return GetKey(KeyCode.Mouse0 + b); }
		public static bool GetMouseButtonDown(int b) { return GetKeyDown(KeyCode.Mouse0 + b); }
		public static bool GetMouseButtonUp(int b) { return GetKeyUp(KeyCode.Mouse0 + b); }
		/// <summary>No joystick or mouse axes here: always at rest.</summary>
		public static float GetAxis(string name) { return 0f; }

		/// <summary>Stand-in only: the host presses (true) or releases (false) a key or mouse button (Mouse0..).</summary>
		public static void SetKey(KeyCode k, bool pressed)
		{
			if (pressed && held.Add(k)) down.Add(k);
			if (!pressed && held.Remove(k)) up.Add(k);
		}
		/// <summary>Stand-in only: the host places the pointer, in screen pixels.</summary>
		public static void SetMousePosition(Vector3 p) { mousePosition = p; }
		internal static void EndFrame() { down.Clear(); up.Clear(); }
		internal static void Reset() { held.Clear(); down.Clear(); up.Clear(); mousePosition = Vector3.zero; }
	}

	public static class Screen
	{
		public static int width = 1280, height = 720;
		public static bool fullScreen = true;
		public static bool showCursor = true, lockCursor;
		public static void SetResolution(int w, int h, bool full, int preferredRefreshRate)
		{
			width = w; height = h; fullScreen = full;
		}
	}

	public enum AnisotropicFiltering { Disable, Enable, ForceEnable }
	public static class QualitySettings
	{
		public static int antiAliasing, vSyncCount = 1;
		public static AnisotropicFiltering anisotropicFiltering = AnisotropicFiltering.Enable;
	}
	public static class RenderSettings
	{
		public static Color ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f);
	}
	public enum CursorMode { Auto, ForceSoftware }

	public static class Application
	{
		/// <summary>The writable folder for saves; the host (and each test) chooses it.</summary>
		public static string persistentDataPath = ".";
		public static bool quitting { get; private set; }
		public static void Quit() { quitting = true; }
		/// <summary>There is no browser: the address is printed for the one who runs the game.</summary>
		public static void OpenURL(string url) { Console.WriteLine("Application.OpenURL: " + url); }
		internal static void Reset() { quitting = false; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}
}
