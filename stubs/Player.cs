// Stand-in for the Unity engine: the frame loop the host drives, with time, input, screen, camera and saved prefs.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Player
	{
		public static Action<string> print = Console.WriteLine;
		internal static bool loading;
		internal static readonly List<Object> doomed = new List<Object>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<(MonoBehaviour, string, float)> invokes = new List<(MonoBehaviour, string, float)>();
		private static bool down, up;
		private static GameObject touched;

		public static void Press(Vector3 world) { Move(world); down = true; }
		public static void Move(Vector3 world) { Input.mousePosition = Camera.main.WorldToScreenPoint(world); }
		public static void Release() { up = true; }
		public static void Key(KeyCode key) { Input.keys.Add(key); }

		public static void Wait(float seconds)
		{
			for (int i = 0; i < Mathf.Max(1, (int)Math.Round(seconds * 60)); i++) Frame(1f / 60);
		}

		public static void Frame(float dt)
		{
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour mb in Behaviours())
				if (!mb.started && mb.awoken) mb.Send("Start");
			Physics2D.Simulate(Time.deltaTime);
			if (down)
			{
				touched = null;
				Vector2 p = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>())
					if (touched == null && c.OverlapPoint(p)) touched = c.gameObject;
				Message(touched, "OnMouseDown");
			}
			if (up) Message(touched, "OnMouseUp");
			down = up = false;
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.started && mb.gameObject.activeInHierarchy && !mb.destroyed) mb.Send("Update");
			Input.keys.Clear();
			foreach (Coroutine co in coroutines.ToArray())
				if (co.owner == null || !co.owner.gameObject.activeInHierarchy) coroutines.Remove(co);
				else if (Time.time >= co.resumeAt && !Advance(co)) coroutines.Remove(co);
			foreach (var call in invokes.ToArray())
				if (Time.time >= call.Item3)
				{
					invokes.Remove(call);
					if (call.Item1 != null) call.Item1.Send(call.Item2);
				}
			foreach (Object o in doomed.ToArray()) Kill(o);
			doomed.Clear();
			SceneManager.LoadPending();
		}

		internal static void Message(GameObject go, string message, object arg = null)
		{
			if (go == null) return;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour mb && !mb.destroyed) mb.Send(message, arg);
		}

		private static List<MonoBehaviour> Behaviours()
		{
			var list = new List<MonoBehaviour>();
			foreach (MonoBehaviour mb in Object.FindObjectsOfType<MonoBehaviour>()) list.Add(mb);
			return list;
		}

		internal static bool Advance(Coroutine co)
		{
			while (co.stack.Count > 0)
			{
				IEnumerator top = co.stack.Peek();
				if (!top.MoveNext()) { co.stack.Pop(); continue; }
				if (top.Current is IEnumerator nested) { co.stack.Push(nested); continue; }
				co.resumeAt = Time.time + (top.Current is WaitForSeconds w ? w.seconds : 0.0001f);
				return true;
			}
			return false;
		}

		internal static void Kill(Object o)
		{
			o.destroyed = true;
			if (o is Component c) c.gameObject.components.Remove(c);
			if (!(o is GameObject go)) return;
			GameObject.all.Remove(go);
			if (go.transform._parent != null) go.transform._parent.children.Remove(go.transform);
			foreach (Component part in go.components) part.destroyed = true;
			foreach (Transform child in go.transform.children.ToArray()) Kill(child.gameObject);
		}
	}

	public static class Time
	{
		public static float deltaTime;
		public static float time;
		public static float timeScale = 1;
	}

	/// <summary>
	/// Only Escape is defined in this stub, unlike Unity, whose KeyCode covers the full keyboard,
	/// mouse and joystick buttons.
	/// </summary>
	public enum KeyCode { Escape }

	public static class Input
	{
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static Vector3 mousePosition;
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
	}

	public static class Debug
	{
		public static void Log(object message) { Player.print("log: " + message); }
		public static void LogError(object message) { Player.print("error: " + message); }
	}

	public static class Screen
	{
		/// <summary>
		/// The screen is a fixed 720 by 1280 that the host may overwrite, unlike Unity, where width
		/// and height are read-only and come from the actual display or window.
		/// </summary>
		public static int width = 720;
		public static int height = 1280;
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

	public static class Application
	{
		public static int targetFrameRate;
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		/// <summary>
		/// This stub only prints the address, unlike Unity, which hands it to the system to open.
		/// </summary>
		public static void OpenURL(string url) { Player.print("url: " + url); }
		public static void LoadLevel(string name) { SceneManager.LoadScene(name); }
	}

	public class Camera : Component
	{
		public float orthographicSize = 5;
		public float aspect { get { return (float)Screen.width / Screen.height; } }
		/// <summary>
		/// Any first camera found counts as main here, unlike Unity, which returns the first
		/// enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main { get { Camera[] cameras = Object.FindObjectsOfType<Camera>(); return cameras.Length > 0 ? cameras[0] : null; } }
		private float PixelsPerUnit { get { return Screen.height / (orthographicSize * 2); } }

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 d = p - transform.position;
			return new Vector3(d.x * PixelsPerUnit + Screen.width / 2f, d.y * PixelsPerUnit + Screen.height / 2f, d.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) / PixelsPerUnit, c.y + (p.y - Screen.height / 2f) / PixelsPerUnit, c.z + p.z);
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Prefs live only in this dictionary for the life of the process, unlike Unity, which
		/// writes them to persistent storage.
		/// </summary>
		private static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
		public static int GetInt(string key, int defaultValue = 0) { return prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static string GetString(string key, string defaultValue = "") { return prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static void SetString(string key, string value) { prefs[key] = value; }
		public static void DeleteAll() { prefs.Clear(); }
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		private static string pending;

		public static void Register(string name, Action build) { scenes[name] = build; }
		public static void LoadScene(string name) { pending = name; }

		internal static void LoadPending()
		{
			if (pending == null) return;
			string name = pending;
			pending = null;
			Player.print("scene: " + name);
			foreach (GameObject go in GameObject.all.ToArray()) Player.Kill(go);
			Player.coroutines.Clear();
			Player.invokes.Clear();
			Player.loading = true;
			// A name never registered throws KeyNotFoundException here, unlike Unity, which logs
			// an error and loads nothing.
			scenes[name]();
			Player.loading = false;
			foreach (GameObject go in GameObject.all.ToArray())
				if (go.transform.parent == null) go.Wake();
		}
	}
}
