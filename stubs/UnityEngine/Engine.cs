// Stand-in for the Unity engine: the scene, the lifecycle calls, messages and the coroutine scheduler.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Engine
	{
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal static int hold;
		internal static bool inFrame;
		static readonly List<Object> toDestroy = new List<Object>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Dictionary<Type, Dictionary<string, MethodInfo[]>> methods = new Dictionary<Type, Dictionary<string, MethodInfo[]>>();
		const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		static MethodInfo[] Methods(Type type, string name)
		{
			Dictionary<string, MethodInfo[]> byName;
			if (!methods.TryGetValue(type, out byName)) methods[type] = byName = new Dictionary<string, MethodInfo[]>();
			MethodInfo[] found;
			if (!byName.TryGetValue(name, out found))
			{
				var list = new List<MethodInfo>();
				for (Type t = type; t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods(Any))
						if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethod && !list.Exists(o => o.GetBaseDefinition() == m.GetBaseDefinition() || SameParams(o, m))) list.Add(m);
				byName[name] = found = list.ToArray();
			}
			return found;
		}

		static bool SameParams(MethodInfo a, MethodInfo b)
		{
			ParameterInfo[] pa = a.GetParameters(), pb = b.GetParameters();
			return pa.Length == pb.Length && (pa.Length == 0 || pa[0].ParameterType == pb[0].ParameterType);
		}

		internal static bool Call(MonoBehaviour mb, string name)
		{
			foreach (MethodInfo m in Methods(mb.GetType(), name)) if (m.GetParameters().Length == 0) { Invoke(mb, m, null); return true; }
			return false;
		}

		// Calls the method named name on a behaviour: the one-parameter form taking value if there is one, else the parameterless one.
		internal static bool Call(MonoBehaviour mb, string name, object value)
		{
			MethodInfo none = null;
			foreach (MethodInfo m in Methods(mb.GetType(), name))
			{
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 0) { if (none == null) none = m; }
				else if (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value)) { Invoke(mb, m, new[] { value }); return true; }
			}
			if (none == null) return false;
			Invoke(mb, none, null);
			return true;
		}

		static void Invoke(MonoBehaviour mb, MethodInfo m, object[] args)
		{
			object r;
			try { r = m.Invoke(mb, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return; }
			if (r is IEnumerator) StartCoroutine(mb, (IEnumerator)r);
		}

		internal static bool Send(GameObject go, string name, object value)
		{
			if (!go.activeInHierarchy) return false;
			bool any = false;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour && !c.destroyed) any |= Call((MonoBehaviour)c, name, value);
			return any;
		}

		internal static Type FindType(string name)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = a.GetType(name) ?? a.GetType("UnityEngine." + name);
				if (t != null) return t;
			}
			return null;
		}

		// Brings a game object's subtree (or one component) up to date with its active and enabled state:
		// Awake on first activation, OnEnable/OnDisable on changes, coroutines stopped when inactive.
		internal static void Refresh(GameObject go)
		{
			if (hold > 0 || go.prefab) return;
			Refresh(go, false);
		}

		internal static void Refresh(Component c)
		{
			if (hold > 0 || (object)c.go == null || c.go.prefab) return;
			Refresh(c, c.go.activeInHierarchy);
		}

		static void Refresh(GameObject go, bool flat)
		{
			bool act = go.activeInHierarchy;
			foreach (Component c in go.components.ToArray()) Refresh(c, act);
			if (!flat) foreach (Transform t in go.transform.children.ToArray()) Refresh(t.go, false);
		}

		static void Refresh(Component c, bool act)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if ((object)mb == null || c.destroyed) return;
			if (act && !mb.awoken)
			{
				mb.awoken = true;
				Call(mb, "Awake");
				act = mb.go.activeInHierarchy;
			}
			bool live = act && mb.enabledFlag && !mb.destroyed;
			if (live != mb.live)
			{
				mb.live = live;
				Call(mb, live ? "OnEnable" : "OnDisable");
			}
			if (!act) StopCoroutines(mb);
		}

		// Runs a scene builder: Awake/OnEnable wait until the whole scene is built, then go in creation order.
		internal static void Build(Action build)
		{
			hold++;
			try { build(); }
			finally { hold--; }
			foreach (GameObject go in scene.ToArray()) if (!go.destroyed) Refresh(go, true);
		}

		internal static void Destroy(Object obj)
		{
			if ((object)obj == null || obj.destroyed) return;
			if (inFrame) { if (!toDestroy.Contains(obj)) toDestroy.Add(obj); }
			else DestroyNow(obj);
		}

		internal static void FlushDestroy()
		{
			while (toDestroy.Count > 0)
			{
				Object o = toDestroy[0];
				toDestroy.RemoveAt(0);
				DestroyNow(o);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			GameObject go = obj as GameObject;
			if ((object)go != null)
			{
				foreach (Transform t in go.transform.children.ToArray()) DestroyNow(t.go);
				foreach (Component c in go.components.ToArray()) if (!(c is Transform)) DestroyNow(c);
				go.transform.destroyed = go.destroyed = true;
				scene.Remove(go);
				if ((object)go.transform.parentT != null) go.transform.parentT.children.Remove(go.transform);
				return;
			}
			Component comp = obj as Component;
			if ((object)comp != null)
			{
				if (comp is Transform) { Debug.LogError("Destroying the transform component is not allowed."); return; }
				MonoBehaviour mb = comp as MonoBehaviour;
				if ((object)mb != null)
				{
					if (mb.live) { mb.live = false; Call(mb, "OnDisable"); }
					StopCoroutines(mb);
					if (mb.awoken) Call(mb, "OnDestroy");
				}
				comp.go.components.Remove(comp);
			}
			obj.destroyed = true;
		}

		internal static void DestroyAll(bool keepDontDestroy)
		{
			foreach (GameObject go in scene.ToArray())
				if (!go.destroyed && (object)go.transform.parentT == null && !(keepDontDestroy && go.dontDestroy)) DestroyNow(go);
		}

		static List<MonoBehaviour> Live()
		{
			var list = new List<MonoBehaviour>();
			foreach (GameObject go in scene) foreach (Component c in go.components) if (c is MonoBehaviour && ((MonoBehaviour)c).live) list.Add((MonoBehaviour)c);
			return list;
		}

		static void EnsureStarted(MonoBehaviour mb)
		{
			if (mb.started) return;
			mb.started = true;
			Call(mb, "Start");
		}

		internal static void Frame()
		{
			inFrame = true;
			Time.frameCount++;
			try
			{
				foreach (MonoBehaviour mb in Live()) if (mb.live) EnsureStarted(mb);
				foreach (MonoBehaviour mb in Live()) if (mb.live) { EnsureStarted(mb); Call(mb, "Update"); }
				// One FixedUpdate and physics step per frame while time runs; Unity runs as many
				// fixed steps as the elapsed time calls for, possibly none or several.
				if (Time.timeScale > 0)
				{
					foreach (MonoBehaviour mb in Live()) if (mb.live) Call(mb, "FixedUpdate");
					Physics.Step();
				}
				RunCoroutines();
				foreach (GameObject go in scene.ToArray())
					if (!go.destroyed && go.activeInHierarchy)
						foreach (Component c in go.components.ToArray())
							if (!c.destroyed && (!(c is Behaviour) || ((Behaviour)c).enabledFlag)) c.EngineFrame();
				foreach (MonoBehaviour mb in Live()) if (mb.live) Call(mb, "LateUpdate");
				Time.now += Time.deltaTime;
				FlushDestroy();
			}
			finally { inFrame = false; }
		}

		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
		{
			if (!mb.go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = mb, routine = routine };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour mb)
		{
			foreach (Coroutine c in coroutines) if ((object)c.owner == mb) c.done = true;
		}

		static void Step(Coroutine c)
		{
			c.frame = Time.frameCount;
			try
			{
				if (!c.routine.MoveNext()) { c.done = true; return; }
			}
			catch (Exception e) { c.done = true; Debug.LogException(e); return; }
			c.wait = c.routine.Current;
			if (c.wait is WaitForSeconds) c.until = Time.now + ((WaitForSeconds)c.wait).seconds;
		}

		static void RunCoroutines()
		{
			for (int i = 0; i < coroutines.Count; i++)
			{
				Coroutine c = coroutines[i];
				if (c.done) continue;
				if (c.owner.destroyed || !c.owner.go.activeInHierarchy) { c.done = true; continue; }
				object w = c.wait;
				bool ready = w is Coroutine ? ((Coroutine)w).done : w is WaitForSeconds ? Time.now >= c.until - 1e-6 : c.frame < Time.frameCount;
				if (ready) Step(c);
			}
			coroutines.RemoveAll(c => c.done);
		}
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object wait;
		internal double until;
		internal int frame;
		internal bool done;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
