// Stand-in for Unity's player loop, message dispatch, coroutines and Invoke
// (not the engine; lets the game's scripts run). Engine is the stand-in's own API for the host and tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator body;
		internal string name;
		internal bool stopped;
		internal int frame;
		internal double wake;
	}

	public static class Engine
	{
		internal class Invoker { public MonoBehaviour owner; public string name; public double at; public float repeat; }

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		internal static readonly List<Invoker> invokes = new List<Invoker>();
		static readonly List<(Object obj, double at)> doomed = new List<(Object, double)>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static HashSet<KeyCode> pressed = new HashSet<KeyCode>();

		public static event Action Tweens;
		public static event Action Unloaded;
		public static IEnumerable<GameObject> Objects { get { return objects.ToArray(); } }

		public static void PressKey(KeyCode k) { pressed.Add(k); }

		public static void Frame()
		{
			// Each frame advances by a fixed step of 1/targetFrameRate, or 1/60 of a second when
			// no rate is set, unlike Unity, which advances by the measured frame time.
			Time.Advance(Application.targetFrameRate > 0 ? 1f / Application.targetFrameRate : 1f / 60f);
			Input.down = pressed;
			pressed = new HashSet<KeyCode>();
			for (bool any = true; any;)
			{
				any = false;
				foreach (var b in behaviours.ToArray())
					if (!b.started && b.awoken && b.isActiveAndEnabled) { b.started = any = true; Call(b, "Start", false, null); }
			}
			// FixedUpdate runs exactly once per frame here, before Update. Unity runs it on a
			// fixed timestep, zero or several times per frame.
			if (Time.timeScale > 0f) Each("FixedUpdate");
			Each("Update");
			foreach (var r in routines.ToArray())
				if (!r.stopped && r.frame < Time.frameCount && Time.timeD >= r.wake) Step(r);
			routines.RemoveAll(r => r.stopped);
			foreach (var i in invokes.ToArray())
			{
				if (i.at > Time.timeD || !invokes.Contains(i)) continue;
				if (i.repeat > 0f) i.at += i.repeat; else invokes.Remove(i);
				Call(i.owner, i.name, false, null);
			}
			Tweens?.Invoke();
			foreach (var d in doomed.ToArray())
				if (d.at <= Time.timeD) { doomed.Remove(d); DestroyNow(d.obj); }
		}

		static void Each(string message)
		{
			foreach (var b in behaviours.ToArray())
				if (b.started && b.isActiveAndEnabled) Call(b, message, false, null);
		}

		public static void Touch(GameObject a, GameObject b, bool enter)
		{
			// Both objects get the message whatever their colliders' isTrigger flags or
			// Rigidbodies. Unity reports trigger contacts only when one collider is a trigger and
			// a Rigidbody takes part.
			string m = enter ? "OnTriggerEnter" : "OnTriggerExit";
			Collider ca = a.GetComponent<Collider>(), cb = b.GetComponent<Collider>();
			a.SendMessage(m, cb);
			b.SendMessage(m, ca);
		}

		public static void Unload()
		{
			foreach (var go in objects) { go.destroyed = true; foreach (var c in go.components) c.destroyed = true; }
			objects.Clear(); behaviours.Clear(); routines.Clear(); invokes.Clear(); doomed.Clear();
			pressed = new HashSet<KeyCode>();
			Input.down = new HashSet<KeyCode>();
			Time.Reset();
			Application.quitRequested = false;
			Application.targetFrameRate = -1;
			Social.Reset();
			Unloaded?.Invoke();
		}

		// Calls a message by name (private too) with its parameter, or plainly when it takes none.
		// As in the engine, an exception in a message is logged and the frame goes on.
		internal static object Call(object target, string name, bool hasArg, object arg)
		{
			Type type = target.GetType();
			if (!methods.TryGetValue((type, name), out var m))
			{
				for (Type t = type; t != null && m == null; t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(x => x.Name == name && x.GetParameters().Length <= 1)
						.OrderBy(x => x.GetParameters().Length == (hasArg ? 1 : 0) ? 0 : 1).FirstOrDefault();
				methods[(type, name)] = m;
			}
			if (m == null) return null;
			var ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null
				: new[] { hasArg ? arg : (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
			try { return m.Invoke(target, args); }
			catch (Exception e) { Debug.LogError(e.InnerException ?? e); return null; }
		}

		internal static void Register(Component c)
		{
			if (c is MonoBehaviour b) behaviours.Add(b);
		}
		internal static void Added(Component c)
		{
			Register(c);
			if (c is MonoBehaviour b && c.gameObject.activeInHierarchy) Wake(b);
		}
		static void Wake(MonoBehaviour b)
		{
			if (!b.awoken) { b.awoken = true; Call(b, "Awake", false, null); }
			if (b.isActiveAndEnabled) Call(b, "OnEnable", false, null);
		}

		// Sends Awake/OnEnable or OnDisable through a subtree whose activeInHierarchy changed.
		internal static void ActiveChanged(GameObject go, bool was)
		{
			bool now = go.activeInHierarchy;
			if (was != now) Walk(go, now);
		}
		static void Walk(GameObject go, bool now)
		{
			foreach (var c in go.components.ToArray())
			{
				if (!(c is MonoBehaviour b) || b.destroyed) continue;
				if (now) Wake(b);
				else
				{
					StopRoutines(r => r.owner == b);
					if (b.awoken && b.enabled) Call(b, "OnDisable", false, null);
				}
			}
			foreach (Transform child in go.transform)
				if (child.gameObject.activeSelf) Walk(child.gameObject, now);
		}

		internal static void Destroy(Object obj, float delay)
		{
			if (Object.Alive(obj)) doomed.Add((obj, Time.timeD + delay));
		}
		/// <summary>
		/// No OnDestroy message is sent to destroyed behaviours in this stub, unlike Unity, which
		/// calls OnDestroy on each awoken behaviour it destroys.
		/// </summary>
		static void DestroyNow(Object obj)
		{
			if (!Object.Alive(obj)) return;
			if (obj is GameObject go)
			{
				if (go.activeInHierarchy) { go.active = false; Walk(go, false); }
				foreach (Transform child in go.transform) DestroyNow(child.gameObject);
				go.transform.Attach(null);
				foreach (var c in go.components) Drop(c);
				objects.Remove(go);
				go.destroyed = true;
			}
			else if (obj is Component c && !(c is Transform))
			{
				if (c is MonoBehaviour b && b.isActiveAndEnabled && b.awoken) Call(b, "OnDisable", false, null);
				Drop(c);
				c.gameObject.components.Remove(c);
			}
		}
		static void Drop(Component c)
		{
			c.destroyed = true;
			if (!(c is MonoBehaviour b)) return;
			behaviours.Remove(b);
			StopRoutines(r => r.owner == b);
			invokes.RemoveAll(i => i.owner == b);
		}

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator body, string name)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogWarning("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var r = new Coroutine { owner = owner, body = body, name = name };
			routines.Add(r);
			Step(r);
			return r;
		}
		static void Step(Coroutine r)
		{
			bool more;
			try { more = r.body.MoveNext(); }
			catch (Exception e) { Debug.LogError(e); more = false; }
			if (!more) { r.stopped = true; return; }
			r.frame = Time.frameCount;
			// Any yielded value other than WaitForSeconds resumes on the next frame, a yielded
			// Coroutine or IEnumerator included. Unity waits for a yielded coroutine to finish.
			r.wake = r.body.Current is WaitForSeconds w ? Time.timeD + w.seconds : 0;
		}
		internal static void StopRoutines(Predicate<Coroutine> which)
		{
			foreach (var r in routines) if (which(r)) r.stopped = true;
		}

		internal static void AddInvoke(MonoBehaviour owner, string name, float time, float repeat)
		{
			invokes.Add(new Invoker { owner = owner, name = name, at = Time.timeD + time, repeat = repeat });
		}
	}
}
