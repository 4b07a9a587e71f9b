// Stand-in for Unity's runtime services (Time, Input, Screen, Application, Debug, JsonUtility): not Unity itself.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static int frameCount { get; internal set; }
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	public enum KeyCode { None, Backspace, Return, Escape, Space }

	/// <summary>Fed by the host: one mouse pointer and the keyboard; no touches.</summary>
	public static class Input
	{
		internal static bool mouseDown;
		internal static bool mouseUp;
		internal static Vector3 pointer;
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();

		public static int touchCount { get { return 0; } }
		public static Touch GetTouch(int index) { throw new ArgumentException("Index out of bounds."); }
		/// <summary>
		/// Only the left button (0) is ever reported; Unity also reports the right and middle
		/// buttons.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
		public static Vector3 mousePosition { get { return pointer; } }
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 800 by 480, where Unity gives the window's actual size.
		/// </summary>
		public static int width { get { return 800; } }
		public static int height { get { return 480; } }
	}

	public static class Application
	{
		/// <summary>GAME_DATA_PATH points it elsewhere, so runs and tests keep their own saves.</summary>
		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
				if (string.IsNullOrEmpty(path))
					path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "MobileShooter");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static string loadedLevelName { get { return Engine.sceneName; } }

		/// <summary>Ends the frame, destroys all but DontDestroyOnLoad objects and builds the named scene.</summary>
		public static void LoadLevel(string name) { Engine.pendingScene = name; }
	}

	public static class Debug
	{
		public static void Log(object message) { Host.log(message == null ? "Null" : message.ToString()); }
	}

	/// <summary>Public and [SerializeField] fields only, handed on to System.Text.Json.</summary>
	public static class JsonUtility
	{
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

		static IEnumerable<FieldInfo> fields(Type type)
		{
			return type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.Where(f => !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)));
		}

		public static string ToJson(object obj, bool prettyPrint = false)
		{
			JsonObject json = new JsonObject();
			foreach (FieldInfo f in fields(obj.GetType()))
				json[f.Name] = JsonSerializer.SerializeToNode(f.GetValue(obj), f.FieldType, options);
			return json.ToJsonString(new JsonSerializerOptions { WriteIndented = prettyPrint });
		}

		public static T FromJson<T>(string json)
		{
			object obj = Activator.CreateInstance(typeof(T), true);
			FromJsonOverwrite(json, obj);
			return (T)obj;
		}

		public static void FromJsonOverwrite(string json, object objectToOverwrite)
		{
			JsonObject values = JsonNode.Parse(json).AsObject();
			foreach (FieldInfo f in fields(objectToOverwrite.GetType()))
			{
				JsonNode value;
				if (values.TryGetPropertyValue(f.Name, out value))
					f.SetValue(objectToOverwrite, value == null ? null : value.Deserialize(f.FieldType, options));
			}
		}
	}
}
