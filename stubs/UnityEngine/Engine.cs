// Stand-in for the engine's player loop: frames, lifecycle messages, coroutines, Invoke, Instantiate,
// Destroy and scene loading. The host registers scene builders and steps frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		/// <summary>The live objects, in creation order.</summary>
		public static IReadOnlyList<GameObject> Objects { get { return objects; } }
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
		internal static readonly List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
		internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static readonly List<KeyValuePair<string, bool>> pendingLoads = new List<KeyValuePair<string, bool>>();
		internal static int building;
		static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();

		/// <summary>Every exception a script threw, in order; the host lists and clears them.</summary>
		public static readonly List<Exception> Exceptions = new List<Exception>();
		public static int frameCount;
		public static string sceneName = "";
		public static int sceneIndex;
		public static readonly List<string> sceneOrder = new List<string>();

		internal class PendingInvoke { public MonoBehaviour owner; public string method; public float at; }

		/// <summary>Registers the builder that creates a scene's objects, as a scene file would.</summary>
		public static void RegisterScene(string name, Action builder)
		{
			scenes[name] = builder;
			if (!sceneOrder.Contains(name)) sceneOrder.Add(name);
		}

		/// <summary>Loads a scene now (the host's start); scripts load at the end of a frame.</summary>
		public static void LoadScene(string name, bool additive = false)
		{
			if (!scenes.ContainsKey(name)) throw new ArgumentException("Scene '" + name + "' is not registered");
			if (!additive)
			{
				foreach (GameObject go in objects.ToList())
					if (go.transform.parent == null && !go.keptOnLoad) DestroyNow(go);
				sceneName = name;
				sceneIndex = sceneOrder.IndexOf(name);
			}
			int first = objects.Count;
			building++;
			try { scenes[name](); }
			finally { building--; }
			foreach (GameObject go in objects.Skip(first).ToList())
				if (go.transform.parent == null && go.live && go.activeInHierarchy) Activate(go);
		}

		/// <summary>Takes a built object out of the scene: it is a prefab, and nothing of it runs until instantiated.</summary>
		public static T Prefab<T>(T obj) where T : Object
		{
			GameObject go = obj as GameObject ?? ((Component)(Object)obj).gameObject;
			foreach (Transform t in Hierarchy(go.transform))
			{
				t.gameObject.live = false;
				objects.Remove(t.gameObject);
			}
			return obj;
		}

		/// <summary>Destroys every object, kept ones too, and forgets pending work: a fresh start for a test.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToList()) if (go.transform.parent == null) DestroyNow(go);
			coroutines.Clear();
			invokes.Clear();
			pendingDestroys.Clear();
			pendingLoads.Clear();
			Exceptions.Clear();
			Time.timeScale = 1;
			Input.Reset();
		}

		/// <summary>Runs one frame of 1/60 s.</summary>
		public static void Step()
		{
			frameCount++;
			Time.Advance();
			foreach (MonoBehaviour mb in Runnable()) if (!mb.started && Runs(mb)) { mb.started = true; if (Call(mb, "Start", null, false) is IEnumerator e) StartCoroutine(mb, e, "Start"); }
			// FixedUpdate runs exactly once per Step here, followed by one Physics.Step, whereas
			// Unity runs it zero or more times a frame, once for each fixed timestep the elapsed
			// time covers.
			foreach (MonoBehaviour mb in Runnable()) if (mb.started && Runs(mb)) Call(mb, "FixedUpdate", null, false);
			Physics.Step();
			foreach (MonoBehaviour mb in Runnable()) if (mb.started && Runs(mb)) Call(mb, "Update", null, false);
			RunCoroutines();
			foreach (PendingInvoke i in invokes.Where(i => i.at <= Time.time).ToList())
			{
				invokes.Remove(i);
				if (i.owner && i.owner.isActiveAndEnabled) Call(i.owner, i.method, null, false);
			}
			foreach (MonoBehaviour mb in Runnable()) if (mb.started && Runs(mb)) Call(mb, "LateUpdate", null, false);
			// OnGUI gets one call per frame here, whereas Unity calls it several times a frame: at
			// least once for layout and once for repaint, plus once for each input event.
			foreach (MonoBehaviour mb in Runnable()) if (mb.started && Runs(mb)) Call(mb, "OnGUI", null, false);
			UI.Graphic.RebuildDirty();
			foreach (KeyValuePair<Object, float> d in pendingDestroys.Where(d => d.Value <= Time.time).ToList())
			{
				pendingDestroys.Remove(d);
				DestroyNow(d.Key);
			}
			List<KeyValuePair<string, bool>> loads = pendingLoads.ToList();
			pendingLoads.Clear();
			foreach (KeyValuePair<string, bool> load in loads) LoadScene(load.Key, load.Value);
			Input.EndFrame();
			PlayerPrefs.Save();
		}

		static List<MonoBehaviour> Runnable()
		{
			return behaviours.Where(mb => mb.awoken && Runs(mb)).ToList();
		}

		/// <summary>Checked again at each call: a script disabled or deactivated earlier in the same loop is skipped, as in the engine.</summary>
		static bool Runs(MonoBehaviour mb) { return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy; }

		internal static IEnumerable<Transform> Hierarchy(Transform t)
		{
			yield return t;
			foreach (Transform c in t.children.ToList())
				foreach (Transform d in Hierarchy(c)) yield return d;
		}

		internal static void Wake(MonoBehaviour mb)
		{
			if (!mb.awoken)
			{
				mb.awoken = true;
				behaviours.Add(mb);
				Call(mb, "Awake", null, false);
			}
			if (mb.enabled && !mb.onEnableCalled && !mb.destroyed && mb.gameObject.activeInHierarchy)
			{
				mb.onEnableCalled = true;
				Call(mb, "OnEnable", null, false);
			}
		}

		internal static void Activate(GameObject go)
		{
			if (!go.live || building > 0) return;
			foreach (Transform t in Hierarchy(go.transform).ToList())
			{
				if (!t.gameObject.activeInHierarchy) continue;
				foreach (MonoBehaviour mb in t.gameObject.GetComponents<MonoBehaviour>()) Wake(mb);
			}
		}

		internal static void Deactivate(GameObject go)
		{
			if (!go.activeInHierarchy) return;
			foreach (Transform t in Hierarchy(go.transform).ToList())
			{
				if (!t.gameObject.activeInHierarchy) continue;
				foreach (MonoBehaviour mb in t.gameObject.GetComponents<MonoBehaviour>()) Disable(mb, true);
			}
		}

		static void Disable(MonoBehaviour mb, bool stopCoroutines)
		{
			if (stopCoroutines) foreach (Coroutine c in coroutines) if (c.owner == mb) c.done = true;
			if (mb.onEnableCalled)
			{
				mb.onEnableCalled = false;
				Call(mb, "OnDisable", null, false);
			}
		}

		internal static void EnabledChanged(MonoBehaviour mb)
		{
			if (!mb.gameObject.live || !mb.gameObject.activeInHierarchy || building > 0) return;
			if (mb.enabled) Wake(mb);
			else Disable(mb, false);
		}

		internal static void MakeLive(GameObject go)
		{
			foreach (Transform t in Hierarchy(go.transform))
			{
				t.gameObject.live = true;
				if (!objects.Contains(t.gameObject)) objects.Add(t.gameObject);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (ReferenceEquals(obj, null) || obj.destroyed) return;
			// Destroying a Transform here destroys its whole GameObject, whereas Unity refuses to
			// destroy a Transform and logs an error.
			if (obj is Transform tr) obj = tr.gameObject;
			if (obj is GameObject go)
			{
				foreach (Transform t in Hierarchy(go.transform).Reverse().ToList())
				{
					foreach (Component c in t.gameObject.components.ToList()) DestroyComponent(c);
					t.gameObject.destroyed = true;
					objects.Remove(t.gameObject);
				}
				if (go.transform.parentTransform != null) go.transform.parentTransform.children.Remove(go.transform);
			}
			else if (obj is Component comp)
			{
				DestroyComponent(comp);
				comp.gameObject.components.Remove(comp);
			}
			else obj.destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			if (c is MonoBehaviour mb && mb.awoken)
			{
				Disable(mb, true);
				Call(mb, "OnDestroy", null, false);
				behaviours.Remove(mb);
			}
			invokes.RemoveAll(i => i.owner == c);
			c.destroyed = true;
		}

		static MethodInfo Find(Type type, string name, int args)
		{
			string key = type.FullName + "." + name + "/" + args;
			if (methodCache.TryGetValue(key, out MethodInfo found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args);
				if (found != null) break;
			}
			methodCache[key] = found;
			return found;
		}

		/// <summary>Calls a message method by name; an exception is logged and the frame goes on.</summary>
		internal static object Call(MonoBehaviour mb, string name, object value, bool withValue)
		{
			MethodInfo m = Find(mb.GetType(), name, withValue ? 1 : 0);
			if (m == null && withValue) { m = Find(mb.GetType(), name, 0); withValue = false; }
			if (m == null) return null;
			try { return m.Invoke(mb, withValue ? new[] { value } : null); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			catch (ArgumentException e) { Debug.LogException(e); }
			return null;
		}

		internal static void Send(GameObject go, string name, object value, bool withValue)
		{
			if (!go.activeInHierarchy) return;
			foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>()) Call(mb, name, value, withValue);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		static void Advance(Coroutine c)
		{
			try { c.done |= !c.routine.MoveNext(); }
			catch (Exception e) { Debug.LogException(e); c.done = true; }
			if (c.done) { coroutines.Remove(c); return; }
			c.resumeFrame = frameCount + 1;
			// Only WaitForSeconds delays a routine past the next frame, so any other yielded
			// value, a Coroutine included, resumes on the next frame; Unity holds a routine that
			// yields a Coroutine until that coroutine finishes.
			c.resumeAt = c.routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
		}

		static void RunCoroutines()
		{
			foreach (Coroutine c in coroutines.ToList())
			{
				if (c.done || !c.owner || !c.owner.gameObject.activeInHierarchy) { coroutines.Remove(c); continue; }
				if (frameCount < c.resumeFrame || Time.time < c.resumeAt) continue;
				Advance(c);
			}
		}

		/// <summary>Instantiate: clones the hierarchy and every component's fields, pointing references
		/// into the original hierarchy at their clones.</summary>
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation, Transform parent)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CopyTree(source, map);
			foreach (KeyValuePair<object, object> pair in map.ToList())
				if (pair.Value is Component c && !(c is Transform)) CopyFields(pair.Key, c, map);
			Transform root = copy.transform;
			root.localPosition = source.transform.localPosition;
			root.localRotation = source.transform.localRotation;
			root.localScale = source.transform.localScale;
			if (root is RectTransform rt) rt.sizeDelta = ((RectTransform)source.transform).sizeDelta;
			if (parent != null) { root.parentTransform = parent; parent.children.Add(root); }
			if (position.HasValue) { root.position = position.Value; root.rotation = rotation.Value; }
			else if (parent == null) { root.position = source.transform.position; root.rotation = source.transform.rotation; }
			MakeLive(copy);
			if (building == 0 && copy.activeInHierarchy) Activate(copy);
			return (Object)map[original];
		}

		static GameObject CopyTree(GameObject source, Dictionary<object, object> map)
		{
			bool rect = source.transform is RectTransform;
			GameObject copy = new GameObject(map.Count == 0 ? source.name + "(Clone)" : source.name);
			objects.Remove(copy);
			copy.live = false;
			if (rect) copy.AddComponent(typeof(RectTransform));
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.activeFlag = source.activeFlag;
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
				cc.gameObject = copy;
				copy.components.Add(cc);
				map[c] = cc;
			}
			foreach (Transform child in source.transform.children)
			{
				GameObject cg = CopyTree(child.gameObject, map);
				cg.transform.parentTransform = copy.transform;
				copy.transform.children.Add(cg.transform);
				cg.transform.localPosition = child.localPosition;
				cg.transform.localRotation = child.localRotation;
				cg.transform.localScale = child.localScale;
				if (child is RectTransform crt) ((RectTransform)cg.transform).sizeDelta = crt.sizeDelta;
			}
			return copy;
		}

		static readonly HashSet<string> engineState = new HashSet<string> { "awoken", "started", "onEnableCalled", "destroyed", "<gameObject>k__BackingField", "instanceMaterial" };

		/// <summary>
		/// Every instance field is copied, private and non-serialized ones too, and a reference to
		/// something outside the cloned hierarchy ends up shared by both copies; Unity's
		/// Instantiate copies only serialized fields and leaves the others at the values a new
		/// instance starts with.
		/// </summary>
		static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			for (Type t = from.GetType(); t != null && t != typeof(Object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (engineState.Contains(f.Name)) continue;
					f.SetValue(to, CopyValue(f.GetValue(from), map));
				}
			}
		}

		static object CopyValue(object v, Dictionary<object, object> map)
		{
			if (v == null) return null;
			if (map.TryGetValue(v, out object mapped)) return mapped;
			if (v is Array a && !a.GetType().GetElementType().IsValueType)
			{
				Array copy = (Array)a.Clone();
				for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map), i);
				return copy;
			}
			if (v is Array va) return va.Clone();
			if (v is IList list && v.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(v.GetType());
				foreach (object item in list) copy.Add(CopyValue(item, map));
				return copy;
			}
			return v;
		}
	}
}
