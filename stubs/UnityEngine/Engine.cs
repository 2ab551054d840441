// Stand-in for Unity's player loop: the scene's objects, its builders, frames, script messages, coroutines and timed destroys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		class Routine { public MonoBehaviour Owner; public IEnumerator Body; public float ResumeAt; }

		public static readonly List<GameObject> Objects = new List<GameObject>();
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<KeyValuePair<Object, float>> timedDestroys = new List<KeyValuePair<Object, float>>();
		static bool building;
		internal static string pendingScene;
		internal static float levelLoadTime;

		public static string SceneName { get; private set; }
		public static bool QuitRequested { get; internal set; }

		public static void Register(string scene, Action build) { builders[scene] = build; }

		// Takes a built object out of the scene, as a prefab asset.
		public static GameObject Prefab(GameObject root)
		{
			Objects.Remove(root);
			foreach (var child in root.transform.children)
				Prefab(child.gameObject);
			return root;
		}

		public static void Load(string scene)
		{
			pendingScene = null;
			Clear();
			SceneName = scene;
			levelLoadTime = Time.time;
			building = true;
			builders[scene]();
			building = false;
			foreach (var root in Objects.Where(o => o.transform.parent == null).ToList())
				Awake(root);
			foreach (var script in Scripts()) Start(script);
		}

		// A fresh stand-in: no scene, no prefs, no input, time running.
		public static void Reset()
		{
			Clear();
			SceneName = null;
			pendingScene = null;
			QuitRequested = false;
			Time.timeScale = 1;
			PlayerPrefs.DeleteAll();
			Input.Release();
			Input.EndFrame();
		}

		static void Clear()
		{
			foreach (var root in Objects.Where(o => o.transform.parent == null).ToList())
				Remove(root);
			Objects.Clear();
			routines.Clear();
			timedDestroys.Clear();
		}

		public static IEnumerable<T> Find<T>() where T : Component
		{
			return Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();
		}

		/// <summary>
		/// Each step runs one FixedUpdate, or none at timeScale 0, and one Update, with each step
		/// lasting fixedDeltaTime. Unity may run several FixedUpdates or none in a frame.
		/// </summary>
		public static void Step()
		{
			if (Time.timeScale > 0)
				foreach (var script in Scripts()) { Start(script); Send(script, "FixedUpdate"); }
			foreach (var script in Scripts()) { Start(script); Send(script, "Update"); }
			// Only a destroyed owner ends a coroutine here, so one keeps running while its object
			// is inactive. Unity stops a script's coroutines when its object is deactivated.
			foreach (var routine in routines.ToList())
				if (!routine.Owner) routines.Remove(routine);
				else if (Time.time >= routine.ResumeAt) Resume(routine);
			Time.time += Time.fixedDeltaTime * Time.timeScale;
			Time.realtimeSinceStartup += Time.fixedDeltaTime;
			foreach (var timed in timedDestroys.Where(d => d.Value <= Time.time).ToList()) {
				timedDestroys.Remove(timed);
				Remove(timed.Key);
			}
			Input.EndFrame();
			if (pendingScene != null) Load(pendingScene);
		}

		static List<MonoBehaviour> Scripts()
		{
			return Find<MonoBehaviour>().Where(s => s.awoken && s.enabled).ToList();
		}

		static void Start(MonoBehaviour script)
		{
			if (script.started || !script || !script.gameObject.activeInHierarchy) return;
			script.started = true;
			Send(script, "Start");
		}

		static void Send(MonoBehaviour script, string message)
		{
			if (script && script.gameObject.activeInHierarchy) Invoke(script, message);
		}

		static void Invoke(MonoBehaviour script, string message)
		{
			// The return value is dropped, so a Start written as an IEnumerator never runs its
			// body. Unity runs such a Start as a coroutine.
			script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null)?.Invoke(script, null);
		}

		internal static void Awake(GameObject root)
		{
			if (building || !Objects.Contains(root) || !root.activeInHierarchy) return;
			foreach (var script in root.components.OfType<MonoBehaviour>().ToList())
				if (!script.awoken) {
					script.awoken = true;
					Send(script, "Awake");
				}
			foreach (var child in root.transform.children.ToList())
				Awake(child.gameObject);
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			var routine = new Routine { Owner = owner, Body = body };
			routines.Add(routine);
			Resume(routine);
		}

		static void Resume(Routine routine)
		{
			if (!routine.Body.MoveNext())
				routines.Remove(routine);
			else
				routine.ResumeAt = Time.time + ((routine.Body.Current as WaitForSeconds)?.seconds ?? 0);
		}

		internal static void DestroyLater(Object obj, float at) { timedDestroys.Add(new KeyValuePair<Object, float>(obj, at)); }

		internal static void Remove(Object obj)
		{
			if (!obj) return;
			if (obj is GameObject gameObject) {
				foreach (var child in gameObject.transform.children.ToList())
					Remove(child.gameObject);
				foreach (var component in gameObject.components.ToList())
					Remove(component);
				gameObject.transform.parent = null;
				Objects.Remove(gameObject);
			}
			else if (obj is Component component) {
				if (component is MonoBehaviour script && script.awoken)
					Invoke(script, "OnDestroy");
				component.gameObject.components.Remove(component);
			}
			obj.destroyed = true;
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
