// Stand-in for Unity's player loop (messages, coroutines, Invoke, Destroy, Instantiate, scenes): not Unity itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Engine
	{
		internal class Invocation
		{
			public MonoBehaviour target;
			public string method;
			public float at;
		}

		class PendingDestroy
		{
			public Object target;
			public float at;
		}

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<Invocation> invokes = new List<Invocation>();
		static List<PendingDestroy> destroys = new List<PendingDestroy>();
		internal static List<Action> endOfFrame = new List<Action>();
		internal static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static string pendingScene;
		internal static string sceneName = "";
		internal static int building;
		static float fixedTime;
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		// ---- messages ----

		static MethodInfo find(Type type, string name, int args)
		{
			string key = type.FullName + ":" + name + ":" + args;
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo candidate in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (candidate.Name == name && candidate.GetParameters().Length == args) { m = candidate; break; }
			methods[key] = m;
			return m;
		}

		/// <summary>Calls a message by name (one argument when the method takes one); false when there is none.</summary>
		internal static bool call(object target, string name, object arg = null)
		{
			MethodInfo m = find(target.GetType(), name, 1);
			object[] args = new object[] { arg };
			if (m == null || (arg != null && !m.GetParameters()[0].ParameterType.IsInstanceOfType(arg)))
			{
				m = find(target.GetType(), name, 0);
				args = null;
			}
			if (m == null) return false;
			try
			{
				object result = m.Invoke(target, args);
				IEnumerator routine = result as IEnumerator;
				if (routine != null) ((MonoBehaviour)target).StartCoroutine(routine);
			}
			catch (TargetInvocationException e)
			{
				Host.error(e.InnerException ?? e);
			}
			return true;
		}

		internal static bool runs(MonoBehaviour mb)
		{
			return !mb.destroyed && mb.enabledField && mb.go.activeInHierarchy && mb.go.live;
		}

		internal static void wake(MonoBehaviour mb)
		{
			if (!mb.awoken)
			{
				mb.awoken = true;
				behaviours.Add(mb);
				call(mb, "Awake");
			}
			if (!mb.enableSent && runs(mb))
			{
				mb.enableSent = true;
				call(mb, "OnEnable");
			}
		}

		internal static void disable(MonoBehaviour mb)
		{
			if (!mb.enableSent) return;
			mb.enableSent = false;
			call(mb, "OnDisable");
		}

		/// <summary>Awake/OnEnable or OnDisable through the hierarchy whose activity changed.</summary>
		internal static void activationChanged(GameObject go, bool active)
		{
			if (building > 0 || !go.live) return;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.destroyed) continue;
				if (go.activeInHierarchy != active) return;
				if (active) wake(mb);
				else
				{
					disable(mb);
					coroutines.RemoveAll(r => r.owner == mb);
				}
			}
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.activeSelf && go.activeInHierarchy == active) activationChanged(child.gameObject, active);
		}

		/// <summary>Awake and OnEnable for every active object not yet awake, in creation order.</summary>
		static void awakeAll()
		{
			for (int i = 0; i < objects.Count; i++)
			{
				GameObject go = objects[i];
				if (go.destroyed || !go.live) continue;
				foreach (Component c in go.components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && !mb.destroyed && !mb.awoken && go.activeInHierarchy) wake(mb);
				}
			}
		}

		// ---- coroutines ----

		internal static void step(Coroutine c)
		{
			bool more;
			try
			{
				more = c.routine.MoveNext();
			}
			catch (Exception e)
			{
				Host.error(e);
				more = false;
			}
			if (!more)
			{
				c.done = true;
				coroutines.Remove(c);
				return;
			}
			// Only WaitForSeconds delays a resume; any other yielded value, a nested IEnumerator
			// or Coroutine included, resumes next frame, whereas Unity waits for a nested
			// coroutine to finish.
			WaitForSeconds wait = c.routine.Current as WaitForSeconds;
			c.resumeFrame = Time.frameCount + 1;
			c.resumeTime = wait == null ? 0 : Time.time + wait.seconds;
		}

		// ---- destruction ----

		internal static void destroyLater(Object obj, float t)
		{
			if (!Object.alive(obj)) return;
			destroys.Add(new PendingDestroy { target = obj, at = Time.time + t });
		}

		/// <summary>
		/// Sends OnDisable but no OnDestroy message, which Unity sends to each behaviour it
		/// destroys.
		/// </summary>
		internal static void destroyNow(Object obj)
		{
			if (!Object.alive(obj)) return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				if (go.activeInHierarchy && go.live) disableAll(go);
				if (go.transform.parentT != null) go.transform.parentT.children.Remove(go.transform);
				go.transform.parentT = null;
				markDestroyed(go);
				return;
			}
			MonoBehaviour mb = obj as MonoBehaviour;
			if (mb != null) disable(mb);
			Component c = obj as Component;
			// Destroying a Transform does nothing here; Unity refuses it too but logs an error.
			if (c != null && !(c is Transform))
			{
				c.go.components.Remove(c);
				c.destroyed = true;
			}
			else if (c == null) obj.destroyed = true;
		}

		static void disableAll(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour) disable((MonoBehaviour)c);
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.activeSelf) disableAll(child.gameObject);
		}

		static void markDestroyed(GameObject go)
		{
			go.destroyed = true;
			foreach (Component c in go.components) c.destroyed = true;
			foreach (Transform child in go.transform.children) markDestroyed(child.gameObject);
		}

		static void purge()
		{
			objects.RemoveAll(o => o.destroyed);
			behaviours.RemoveAll(b => b.destroyed);
			coroutines.RemoveAll(c => c.owner.destroyed);
			invokes.RemoveAll(i => i.target.destroyed);
		}

		// ---- instantiate ----

		internal static T instantiate<T>(T original, Vector3? position, Quaternion? rotation) where T : Object
		{
			GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = clone(source, map);
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component) copyFields(pair.Key, pair.Value, map);
			copy.name = source.name + "(Clone)";
			copy.transform.localPosition = position ?? source.transform.position;
			copy.transform.localRotation = rotation ?? source.transform.rotation;
			if (copy.activeInHierarchy) activationChanged(copy, true);
			return (T)map[original];
		}

		static GameObject clone(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.activeSelfField = source.activeSelfField;
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				Behaviour b = n as Behaviour;
				if (b != null) b.enabledField = ((Behaviour)c).enabledField;
				copy.attach(n);
				map[c] = n;
			}
			foreach (Transform child in source.transform.children)
			{
				GameObject childCopy = clone(child.gameObject, map);
				childCopy.transform.parentT = copy.transform;
				copy.transform.children.Add(childCopy.transform);
			}
			return copy;
		}

		/// <summary>Public and [SerializeField] fields, as Unity serializes them.</summary>
		static IEnumerable<FieldInfo> serialized(Type type)
		{
			for (Type t = type; t != null && t != typeof(object) && t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)))
						yield return f;
		}

		static readonly object skip = new object();

		static void copyFields(object source, object target, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in serialized(source.GetType()))
			{
				object v = cloneValue(f.GetValue(source), map);
				if (v != skip) f.SetValue(target, v);
			}
		}

		static object cloneValue(object v, Dictionary<Object, Object> map)
		{
			if (v == null) return null;
			Object o = v as Object;
			if (o != null)
			{
				Object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : o;
			}
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || v is string || v is decimal) return v;
			if (t.IsArray)
			{
				Array a = (Array)v;
				Array n = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(cloneValue(a.GetValue(i), map), i);
				return n;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList n = (IList)Activator.CreateInstance(t);
				foreach (object item in (IList)v) n.Add(cloneValue(item, map));
				return n;
			}
			if (t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t))
			{
				object n = t.IsValueType ? Activator.CreateInstance(t) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
				copyFields(v, n, map);
				return n;
			}
			return skip;
		}

		// ---- the frame ----

		internal static void frame()
		{
			Time.frameCount++;
			Time.unscaledDeltaTime = Host.frameTime;
			Time.deltaTime = Host.frameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			startAll();
			fixedTime += Time.deltaTime;
			while (fixedTime >= Time.fixedDeltaTime && Time.timeScale > 0)
			{
				fixedTime -= Time.fixedDeltaTime;
				float dt = Time.deltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				broadcast("FixedUpdate");
				Physics.step(Time.fixedDeltaTime);
				Time.deltaTime = dt;
			}
			// Only FixedUpdate and Update are broadcast; LateUpdate, which Unity sends after
			// Update each frame, is never sent by this loop.
			broadcast("Update");
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done || c.owner.destroyed || Time.frameCount < c.resumeFrame || Time.time < c.resumeTime) continue;
				step(c);
			}
			foreach (Invocation i in invokes.ToArray())
			{
				if (Time.time < i.at) continue;
				invokes.Remove(i);
				if (!i.target.destroyed) call(i.target, i.method);
			}
			finishFrame();
		}

		static void startAll()
		{
			for (int i = 0; i < behaviours.Count; i++)
			{
				MonoBehaviour mb = behaviours[i];
				if (mb.started || !mb.enableSent || !runs(mb)) continue;
				mb.started = true;
				call(mb, "Start");
			}
		}

		static void broadcast(string message)
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (mb.started && runs(mb)) call(mb, message);
		}

		internal static void finishFrame()
		{
			foreach (PendingDestroy d in destroys.ToArray())
			{
				if (Time.time < d.at) continue;
				destroys.Remove(d);
				destroyNow(d.target);
			}
			Action[] later = endOfFrame.ToArray();
			endOfFrame.Clear();
			foreach (Action a in later) a();
			if (pendingScene != null) load();
			purge();
		}

		static void load()
		{
			string name = pendingScene;
			pendingScene = null;
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.transform.parentT == null && go.live && !go.persistent) destroyNow(go);
			Action build;
			// An unregistered name throws out of finishFrame after the old scene's objects are
			// already destroyed and pendingScene cleared; Unity logs an error instead of throwing.
			if (!scenes.TryGetValue(name, out build)) throw new ArgumentException("Scene '" + name + "' couldn't be loaded: no builder registered");
			sceneName = name;
			building++;
			try { build(); }
			finally { building--; }
			awakeAll();
			foreach (PendingDestroy d in destroys.ToArray())
				if (d.at <= Time.time) { destroys.Remove(d); destroyNow(d.target); }
		}

		internal static void clear()
		{
			foreach (GameObject go in objects.ToArray()) markDestroyed(go);
			objects.Clear();
			behaviours.Clear();
			coroutines.Clear();
			invokes.Clear();
			destroys.Clear();
			endOfFrame.Clear();
			scenes.Clear();
			pendingScene = null;
			sceneName = "";
			building = 0;
			fixedTime = 0;
		}
	}
}
