// Stand-in for Unity's input, saved preferences, application, scene manager and log: the host sets input as a
// finger would; PlayerPrefs live in memory; a scene load records the scene and destroys what is not kept.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	public static class Input
	{
		public static Vector3 mousePosition;
		// Set by the host: the fingers on the screen this frame, and the mouse buttons pressed this frame.
		public static List<Touch> touches = new List<Touch>();
		public static bool[] buttonsDown = new bool[3];

		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetMouseButtonDown(int button) { return buttonsDown[button]; }

		internal static void Reset()
		{
			mousePosition = Vector3.zero;
			touches = new List<Touch>();
			buttonsDown = new bool[3];
		}
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static float GetFloat(string key, float defaultValue = 0f) { return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static void Save() { }
		public static void DeleteAll() { values.Clear(); }
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static bool quitRequested;

		public static void LoadLevel(int index) { SceneManagement.SceneManager.LoadScene(index); }
		public static void Quit()
		{
			quitRequested = true;
			Engine.Broadcast("OnApplicationQuit");
		}
	}

	public static class Debug
	{
		public static readonly List<string> logs = new List<string>();
		public static void Log(object message) { logs.Add(message == null ? "Null" : message.ToString()); }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration = 0f) { }
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public int buildIndex;
		public string name;
	}

	public static class SceneManager
	{
		internal static int active;

		// The scene is swapped at the end of the frame, as in Unity.
		public static void LoadScene(int sceneBuildIndex) { Engine.scenesToLoad.Enqueue(sceneBuildIndex); }
		public static Scene GetActiveScene()
		{
			return new Scene { buildIndex = active, name = active < Engine.sceneNames.Length ? Engine.sceneNames[active] : active.ToString() };
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : MonoBehaviour { }
}
