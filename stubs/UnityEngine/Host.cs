// Stand-in for the Unity player that hosts the scripts (not Unity itself): runs frames at 30 a second and takes
// commands, one a line, from standard input; prints played clips, analytics events, logs and errors as they happen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine.UI;

namespace UnityEngine
{
	public static class Host
	{
		public const float frameTime = 1f / 30f;
		public static TextWriter output = Console.Out;
		/// <summary>Exceptions thrown by scripts; each is also printed, and the frame goes on, as in Unity.</summary>
		public static readonly List<Exception> errors = new List<Exception>();

		internal static void log(string line) { output.WriteLine(line); }

		internal static void error(Exception e)
		{
			errors.Add(e);
			log("error " + e.GetType().Name + ": " + e.Message + " " + (e.StackTrace ?? "").Split('\n')[0].Trim());
		}

		/// <summary>The scene that Application.LoadLevel(name) builds.</summary>
		public static void RegisterScene(string name, Action build) { Engine.scenes[name] = build; }

		/// <summary>An object kept out of the running scene, for Instantiate to copy.</summary>
		public static GameObject Prefab(string name)
		{
			GameObject go = new GameObject(name);
			go.asset = true;
			return go;
		}

		public static void Frame()
		{
			Engine.frame();
			Input.mouseDown = false;
			Input.mouseUp = false;
			Input.keys.Clear();
		}

		public static void Wait(float seconds)
		{
			for (float t = 0; t < seconds - frameTime / 2; t += frameTime) Frame();
		}

		public static void Press(float x, float y)
		{
			Input.pointer = new Vector3(x, y, 0);
			Input.mouseDown = true;
			Frame();
		}

		public static void Release()
		{
			Input.mouseUp = true;
			Frame();
		}

		public static void Tap(float x, float y)
		{
			Press(x, y);
			Release();
		}

		public static void Key(KeyCode key)
		{
			Input.keys.Add(key);
			Frame();
		}

		/// <summary>Clicks the active Button with that object name (the nth of that name as show lists them), then
		/// runs a frame; refused unless it can be clicked.</summary>
		public static bool Click(string name, int nth = 1)
		{
			Button found = null;
			foreach (GameObject go in Engine.objects)
			{
				if (go.destroyed || go.name != name || !go.live || !go.activeInHierarchy) continue;
				found = go.GetComponent<Button>();
				if (found != null && --nth == 0) break;
				found = null;
			}
			if (found == null || !found.interactable || !found.enabled)
			{
				log("refused: " + name + (found == null ? " is not an active button" : " can't be clicked now"));
				return false;
			}
			found.onClick.Invoke();
			Frame();
			return true;
		}

		/// <summary>What the screen holds: scene, objects with their screen positions, texts, fills and buttons.</summary>
		public static string Show()
		{
			StringBuilder s = new StringBuilder("scene " + Engine.sceneName + "\n");
			Camera cam = Camera.main;
			foreach (GameObject go in Engine.objects)
			{
				if (go.destroyed || !go.live || !go.activeInHierarchy) continue;
				foreach (Component c in go.components)
				{
					Collider col = c as Collider;
					if (cam != null && col != null && col.enabled && !col.isTrigger)
					{
						Vector3 p = cam.WorldToScreenPoint(col.worldCenter);
						if (p.z > 0.3f && p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height)
							s.AppendLine(string.Format(CultureInfo.InvariantCulture, "object {0} at {1:F0} {2:F0}", go.name, p.x, p.y));
					}
					Behaviour b = c as Behaviour;
					if (b == null || !b.enabled) continue;
					Text t = c as Text;
					if (t != null) s.AppendLine("text " + go.name + ": " + t.text.Replace("\n", "\\n"));
					Image i = c as Image;
					if (i != null && i.type == Image.Type.Filled) s.AppendLine(string.Format(CultureInfo.InvariantCulture, "fill {0}: {1:F2}", go.name, i.fillAmount));
					Button btn = c as Button;
					if (btn != null) s.AppendLine("button " + go.name + (btn.interactable ? "" : " (disabled)"));
				}
			}
			return s.ToString();
		}

		public static void Quit()
		{
			foreach (MonoBehaviour mb in Engine.behaviours.ToArray())
				if (!mb.destroyed) Engine.call(mb, "OnApplicationQuit");
		}

		/// <summary>wait SECONDS | tap X Y | press X Y | release | click NAME [N] | key NAME | show | quit</summary>
		public static void Run(TextReader input)
		{
			Engine.finishFrame();
			string line;
			while ((line = input.ReadLine()) != null)
			{
				string[] w = line.Trim().Split(new[] { ' ' }, 2);
				string arg = w.Length > 1 ? w[1].Trim() : "";
				float[] n = Array.ConvertAll(arg.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries), v => { float f; return float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out f) ? f : float.NaN; });
				switch (w[0])
				{
					case "": break;
					case "wait": Wait(n.Length > 0 ? n[0] : 1); break;
					case "tap": if (n.Length == 2) Tap(n[0], n[1]); else log("usage: tap X Y"); break;
					case "press": if (n.Length == 2) Press(n[0], n[1]); else log("usage: press X Y"); break;
					case "release": Release(); break;
					case "click":
						int nth;
						int space = arg.LastIndexOf(' ');
						if (space > 0 && int.TryParse(arg.Substring(space + 1), out nth)) Click(arg.Substring(0, space), nth); else Click(arg);
						break;
					case "key":
						KeyCode k;
						if (Enum.TryParse(arg, out k)) Key(k); else log("unknown key " + arg);
						break;
					case "show": output.Write(Show()); break;
					case "quit": Quit(); return;
					default: log("unknown command " + w[0] + " (wait, tap, press, release, click, key, show, quit)"); break;
				}
			}
			Quit();
		}

		/// <summary>For tests: every object destroyed, no scenes, time, input and records cleared.</summary>
		public static void Reset()
		{
			Engine.clear();
			Physics.clear();
			Advertisements.Advertisement.clear();
			Analytics.Analytics.events.Clear();
			Social.reported.Clear();
			errors.Clear();
			Time.timeScale = 1;
			Time.time = 0;
			Time.frameCount = 0;
			Input.mouseDown = Input.mouseUp = false;
			Input.keys.Clear();
			Input.pointer = Vector3.zero;
		}
	}
}
