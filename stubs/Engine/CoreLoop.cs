// Stand-in for the Unity engine's script life cycle: MonoBehaviour (messages, coroutines, Invoke), the yield
// instructions, Time, and the player's frame loop (EngineLoop, the API that start/ and the tests drive).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
	public partial class MonoBehaviour : Behaviour
	{
		internal bool m_awake, m_started, m_onEnabled, m_dying;

		public Coroutine StartCoroutine(IEnumerator routine) { return EngineLoop.StartCoroutine(this, routine); }
		public Coroutine StartCoroutine_Auto(IEnumerator routine) { return StartCoroutine(routine); }
		public void StopAllCoroutines() { foreach (var c in EngineLoop.coroutines) if (c.owner == this) c.done = true; }

		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1); }
		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			if (EngineLoop.FindMethod(GetType(), methodName, 0) == null) { Debug.LogError("Trying to Invoke method: " + GetType().Name + "." + methodName + " couldn't be called."); return; }
			EngineLoop.invokes.Add(new EngineLoop.Invocation { owner = this, method = methodName, due = Time.time + time, rate = repeatRate });
		}
		public void CancelInvoke() { EngineLoop.invokes.RemoveAll(i => i.owner == this); }
		public void CancelInvoke(string methodName) { EngineLoop.invokes.RemoveAll(i => i.owner == this && i.method == methodName); }

		public static void print(object message) { Debug.Log(message); }
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction { internal readonly float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;            // what the running routine last yielded
		internal float resumeAt;         // for WaitForSeconds (game time)
		internal int frame, tick;        // when it yielded
		internal bool done;
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
		internal int requestedFrame;
	}

	/// <summary>Game time advances by a fixed step (fixedDeltaTime) each frame; realtimeSinceStartup is the unscaled sum of those steps.</summary>
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; } = 0.02f;
		public static float realtimeSinceStartup { get; internal set; }
		internal static int frameCount { get; set; }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float timeScale { get; set; } = 1f;
	}

	/// <summary>The player's frame loop, driven by start/ and the tests.</summary>
	public static class EngineLoop
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
		internal static readonly List<KeyValuePair<string, AsyncOperation>> pendingLoads = new List<KeyValuePair<string, AsyncOperation>>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methodCache = new Dictionary<(Type, string, int), MethodInfo>();
		static int tick;

		internal class Invocation { public MonoBehaviour owner; public string method; public float due, rate; }

		/// <summary>Set by Application.Quit; the start program ends its loop on it.</summary>
		public static bool QuitRequested { get; internal set; }

		/// <summary>One frame: Start of new scripts, FixedUpdate, Update, Invokes, coroutines, LateUpdate, end-of-frame
		/// coroutines, then pending Destroy calls and scene loads.</summary>
		public static void Step()
		{
			Time.frameCount++;
			Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.realtimeSinceStartup += Time.fixedDeltaTime;

			foreach (var mb in behaviours.ToArray())
				if (mb.m_onEnabled && !mb.m_destroyed && !mb.m_started)
				{
					mb.m_started = true;
					MethodInfo start = FindMethod(mb.GetType(), "Start", 0);
					if (start != null && Invoke(mb, start, null) is IEnumerator routine) mb.StartCoroutine(routine);
				}
			if (Time.frameCount == 1) Focus(true);   // the app has the focus once it runs
			Message("FixedUpdate");
			Message("Update");
			RunInvokes();
			RunCoroutines(1);
			Message("LateUpdate");
			FlushDestroys();
			tick++;
			RunCoroutines(2);
			FlushDestroys();
			RunSceneLoads();
		}

		/// <summary>Sends OnApplicationFocus(focus) to the running scripts, as the device does when the app gains or loses the focus.</summary>
		public static void Focus(bool focus)
		{
			foreach (var mb in behaviours.ToArray())
				if (mb.m_onEnabled && !mb.m_destroyed && FindMethod(mb.GetType(), "OnApplicationFocus", 1) is MethodInfo m) Invoke(mb, m, new object[] { focus });
		}

		public static void RunFrames(int n) { for (int i = 0; i < n; i++) Step(); }

		/// <summary>Steps frames (sleeping ~1 ms between them so network threads can answer) until cond() holds or
		/// that many real seconds have passed; returns cond().</summary>
		public static bool RunUntil(Func<bool> cond, float seconds)
		{
			var sw = Stopwatch.StartNew();
			while (!cond())
			{
				if (sw.Elapsed.TotalSeconds >= seconds) return cond();
				Step();
				Thread.Sleep(1);
			}
			return true;
		}

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }
		internal static bool HasScene(string name) { return name != null && scenes.ContainsKey(name); }

		/// <summary>Loads a scene now: destroys every scene object except DontDestroyOnLoad ones, then runs the scene's builder.</summary>
		public static void LoadScene(string name)
		{
			if (!HasScene(name)) { Debug.LogError("Scene '" + name + "' couldn't be loaded: it is not in the scene table."); return; }
			foreach (var g in objects.ToArray())
				if (g.transform.m_parent == null && !g.m_dontDestroy && !g.m_isAsset) DestroyNow(g);
			scenes[name]();
		}

		/// <summary>Clears every object, coroutine, invoke, scene and engine state (PlayerPrefs in memory too) for a fresh test.</summary>
		public static void Reset()
		{
			// Scene objects go (DontDestroyOnLoad ones too); loaded assets stay valid for static references to them.
			foreach (var g in objects.ToArray()) if (g.transform.m_parent == null && !g.m_isAsset) DestroyNow(g);
			objects.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear();
			pendingDestroy.Clear(); pendingLoads.Clear(); scenes.Clear();
			Time.time = 0; Time.realtimeSinceStartup = 0; Time.frameCount = 0;
			Time.fixedDeltaTime = Time.deltaTime = 0.02f; Time.timeScale = 1;
			QuitRequested = false;
			Resources.Clear();
			PlayerPrefs.Clear();
			Input.Reset();
		}

		// ---------- life cycle ----------
		/// <summary>Brings a script's state in line with its object: Awake on first activation, OnEnable/OnDisable
		/// when enabled-and-active changes; coroutines stop when its object is deactivated.</summary>
		internal static void Sync(MonoBehaviour mb)
		{
			if (mb.m_destroyed || mb.m_dying || Object.Dead(mb.gameObject)) return;
			if (!mb.m_awake && mb.gameObject.activeInHierarchy)
			{
				mb.m_awake = true;
				behaviours.Add(mb);
				Call(mb, "Awake");
			}
			bool run = !mb.m_destroyed && mb.m_enabled && mb.gameObject.activeInHierarchy;
			if (run && !mb.m_onEnabled) { mb.m_onEnabled = true; Call(mb, "OnEnable"); }
			else if (!run && mb.m_onEnabled) { mb.m_onEnabled = false; Call(mb, "OnDisable"); }
			if (!mb.gameObject.activeInHierarchy) mb.StopAllCoroutines();
		}
		internal static void SyncTree(GameObject g)
		{
			foreach (var c in g.comps.ToArray()) if (c is MonoBehaviour mb) Sync(mb);
			foreach (var t in g.transform.m_children.ToArray()) SyncTree(t.gameObject);
		}

		internal static MethodInfo FindMethod(Type type, string name, int argc)
		{
			lock (methodCache)
			{
				if (methodCache.TryGetValue((type, name, argc), out MethodInfo m)) return m;
				for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == argc);
				return methodCache[(type, name, argc)] = m;
			}
		}
		/// <summary>Calls a script method; an exception is logged and the loop goes on, as in Unity.</summary>
		internal static object Invoke(MonoBehaviour mb, MethodInfo m, object[] args)
		{
			try { return m.Invoke(mb, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
			catch (ArgumentException e) { Debug.LogException(e); }
			return null;
		}
		static void Call(MonoBehaviour mb, string name) { MethodInfo m = FindMethod(mb.GetType(), name, 0); if (m != null) Invoke(mb, m, null); }
		static void Message(string name)
		{
			foreach (var mb in behaviours.ToArray())
				if (mb.m_started && mb.m_onEnabled && !mb.m_destroyed) Call(mb, name);
		}

		// ---------- coroutines ----------
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null) return null;
			if (Object.Dead(owner.gameObject) || !owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { owner = owner };
			co.stack.Push(routine);
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		// Runs the routine to its next yield; a yielded IEnumerator runs nested, to its end, before the routine goes on.
		static void Advance(Coroutine co)
		{
			while (!co.done)
			{
				if (co.stack.Count == 0) { co.done = true; break; }
				IEnumerator top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); co.done = true; break; }
				if (!more) { co.stack.Pop(); continue; }
				if (top.Current is IEnumerator nested) { co.stack.Push(nested); continue; }
				co.wait = top.Current;
				co.frame = Time.frameCount;
				co.tick = tick;
				if (co.wait is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
				return;
			}
			coroutines.Remove(co);
			// a routine waiting on this one (yield return StartCoroutine(...)) goes on at once
			foreach (var w in coroutines.ToArray()) if (w.wait == co && !w.done) Advance(w);
		}

		// phase 1: after Update, 2: end of frame
		static void RunCoroutines(int phase)
		{
			foreach (var co in coroutines.ToArray())
			{
				if (co.done || co.owner.m_destroyed) { co.done = true; coroutines.Remove(co); continue; }
				bool ready;
				if (co.wait is WaitForEndOfFrame) ready = phase == 2 && co.tick < tick;
				else if (phase != 1 || co.frame >= Time.frameCount) ready = false;
				else
					switch (co.wait)
					{
						case WaitForSeconds _: ready = Time.time >= co.resumeAt; break;
						case WWW www: ready = www.isDone; break;
						case AsyncOperation op: ready = op.isDone; break;
						case Coroutine other: ready = other.done; break;
						default: ready = true; break;   // null and anything else: the next frame
					}
				if (ready) Advance(co);
			}
		}

		static void RunInvokes()
		{
			foreach (var inv in invokes.ToArray())
			{
				if (!invokes.Contains(inv)) continue;
				if (inv.owner.m_destroyed) { invokes.Remove(inv); continue; }
				if (inv.due > Time.time) continue;
				if (inv.rate > 0) inv.due += inv.rate; else invokes.Remove(inv);
				Call(inv.owner, inv.method);
			}
		}

		// ---------- destroy and scene loads ----------
		static void FlushDestroys()
		{
			var due = pendingDestroy.Where(kv => kv.Value <= Time.time).ToList();
			pendingDestroy.RemoveAll(kv => kv.Value <= Time.time);
			foreach (var kv in due) DestroyNow(kv.Key);
		}

		internal static void DestroyNow(Object o)
		{
			if (Object.Dead(o)) return;
			if (o is GameObject g)
			{
				WillDestroy(g);
				foreach (var c in g.comps.ToArray()) if (!(c is Transform)) DestroyComponent(c);
				foreach (var t in g.transform.m_children.ToArray()) DestroyNow(t.gameObject);
				if (g.transform.m_parent != null) g.transform.m_parent.m_children.Remove(g.transform);
				objects.RemoveAll(x => ReferenceEquals(x, g));
				g.transform.m_destroyed = true;
				g.m_destroyed = true;
			}
			else if (o is Transform) Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
			else if (o is Component c) { DestroyComponent(c); c.gameObject.comps.RemoveAll(x => ReferenceEquals(x, c)); }
			else o.m_destroyed = true;
		}

		/// <summary>As in Unity, every OnDisable/OnDestroy of a destroyed hierarchy runs before any of it is gone.</summary>
		static void WillDestroy(GameObject g)
		{
			foreach (var c in g.comps.ToArray()) if (c is MonoBehaviour mb) Dying(mb);
			foreach (var t in g.transform.m_children.ToArray()) WillDestroy(t.gameObject);
		}
		static void Dying(MonoBehaviour mb)
		{
			if (mb.m_dying) return;
			mb.m_dying = true;
			if (mb.m_onEnabled) { mb.m_onEnabled = false; Call(mb, "OnDisable"); }
			if (mb.m_awake) Call(mb, "OnDestroy");
		}
		static void DestroyComponent(Component c)
		{
			if (c is MonoBehaviour mb)
			{
				Dying(mb);
				mb.StopAllCoroutines();
				mb.CancelInvoke();
				behaviours.RemoveAll(x => ReferenceEquals(x, mb));
			}
			c.m_destroyed = true;
		}

		static void RunSceneLoads()
		{
			while (pendingLoads.Count > 0)
			{
				var kv = pendingLoads[0];
				AsyncOperation op = kv.Value;
				if (op != null && op.requestedFrame >= Time.frameCount) { op.progress = 0.9f; break; }
				pendingLoads.RemoveAt(0);
				LoadScene(kv.Key);
				if (op != null) { op.progress = 1; op.isDone = true; }
			}
		}
	}
}
