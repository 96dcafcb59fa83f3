// Plain stand-in of the game engine's player loop, not the engine: the host builds each scene, sets the input
// and calls Frame once a frame; Time, Input, Screen, PlayerPrefs and Application read and change this state.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static readonly List<GameObject> scene = new List<GameObject>();
		public static readonly SortedDictionary<string, object> prefs = new SortedDictionary<string, object>();
		// What the GUI drew in the last frame.
		public static readonly List<string> drawn = new List<string>();
		// Accelerometer y and Horizontal axis, kept until changed.
		public static float tilt, axis;

		internal static Vector2? click;
		internal static string typed;
		internal static KeyCode? key;
		internal static Touch[] touches = new Touch[0];
		internal static int? levelToLoad;

		// A fresh engine: empty scene, no saved settings, time at 0.
		public static void Reset ()
		{
			scene.Clear();
			prefs.Clear();
			drawn.Clear();
			tilt = axis = 0;
			levelToLoad = null;
			GUI.focus = null;
			Time.time = 0;
			Time.timeScale = 1;
		}

		// One frame with this frame's input; true when a scene load took effect at its end, so the host builds
		// the scene Application.loadedLevel names.
		public static bool Frame (float step, Vector2? click = null, string typed = null, KeyCode? key = null, Touch? touch = null)
		{
			Engine.click = click;
			Engine.typed = typed;
			Engine.key = key;
			touches = touch.HasValue ? new[] { touch.Value } : new Touch[0];
			Time.deltaTime = step * Time.timeScale;
			Time.time += Time.deltaTime;

			Each(b => !b.awoken, Wake);
			Each(b => b.enabled && !b.started, b => { b.started = true; Call(b, "Start"); });
			Each(b => b.enabled && b.started, b => Call(b, "Update"));
			drawn.Clear();
			Each(b => b.enabled && b.started, b => { GUI.Begin(); Call(b, "OnGUI"); });

			if (levelToLoad == null)
				return false;
			foreach (GameObject g in scene.Where(g => !g.kept).ToList())
				Object.Destroy(g);
			Application.loadedLevel = levelToLoad.Value;
			levelToLoad = null;
			return true;
		}

		static void Each (Func<MonoBehaviour, bool> when, Action<MonoBehaviour> act)
		{
			foreach (MonoBehaviour b in scene.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList())
				if (b && b.gameObject && b.gameObject.active && when(b))
					act(b);
		}

		internal static void Wake (MonoBehaviour b)
		{
			b.awoken = true;
			Call(b, "Awake");
		}

		// An exception from a script is printed and the frame goes on.
		internal static void Call (MonoBehaviour b, string method, object value = null)
		{
			MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try
			{
				m?.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { value });
			}
			catch (TargetInvocationException e)
			{
				Console.WriteLine($"exception in {b.GetType().Name}.{method}: {e.InnerException.GetType().Name}: {e.InnerException.Message}");
			}
		}
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }

		// Takes effect at the end of the frame.
		public static void LoadLevel (int index)
		{
			Console.WriteLine("load scene " + index);
			Engine.levelToLoad = index;
		}

		public static void Quit ()
		{
			Console.WriteLine("quit");
			foreach (GameObject g in Engine.scene.ToList())
				g.SendMessage("OnApplicationQuit", null);
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeScale = 1;
	}

	public enum KeyCode { Space, Escape }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	// What the host set for the coming frame.
	public static class Input
	{
		public static Vector3 acceleration => new Vector3(0, Engine.tilt, 0);
		public static Touch[] touches => Engine.touches;
		public static int touchCount => Engine.touches.Length;

		public static Touch GetTouch (int index) => Engine.touches[index];

		public static float GetAxis (string axisName) => axisName == "Horizontal" ? Engine.axis : 0;

		// A key is pressed and released in the same frame.
		public static bool GetKeyDown (KeyCode key) => Engine.key == key;

		public static bool GetKeyUp (KeyCode key) => Engine.key == key;
	}

	public static class Screen
	{
		public static int width => 960;
		public static int height => 640;
	}

	// Saved settings, in memory.
	public static class PlayerPrefs
	{
		public static int GetInt (string key, int defaultValue = 0) =>
			Engine.prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue;

		public static float GetFloat (string key, float defaultValue = 0) =>
			Engine.prefs.TryGetValue(key, out object v) && v is float f ? f : defaultValue;

		public static void SetInt (string key, int value) => Engine.prefs[key] = value;

		public static void SetFloat (string key, float value) => Engine.prefs[key] = value;
	}
}
