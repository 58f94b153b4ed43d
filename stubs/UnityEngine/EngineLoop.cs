// Stand-in for the Unity engine (stubs/UnityEngine): the frame loop a host drives, messages,
// destruction at the end of the frame, and the console log of script exceptions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineLoop
	{
		/// <summary>Simulated seconds per frame.</summary>
		public const float fStep = 1f / 30f;

		/// <summary>Every script exception and engine error, as the console showed it.</summary>
		public static readonly List<string> listErrors = new List<string>();

		internal static readonly List<GameObject> listObjects = new List<GameObject>();
		internal static readonly List<Component> listComponents = new List<Component>();
		internal static readonly List<Object> listDestroy = new List<Object>();
		internal static readonly List<Coroutine> listCoroutines = new List<Coroutine>();
		internal static readonly List<KeyValuePair<float, KeyValuePair<MonoBehaviour, string>>> listInvokes =
			new List<KeyValuePair<float, KeyValuePair<MonoBehaviour, string>>>();
		internal static bool bLoading;
		internal static bool bBuildingPrefab;
		internal static string strLevelRequested;
		private static int iFrame;
		private static readonly Dictionary<string, MethodInfo[]> dicMethods = new Dictionary<string, MethodInfo[]>();

		/// <summary>Starts a session: no objects, time 0, saved data read from strDataPath.</summary>
		public static void Start(string strDataPath)
		{
			UnloadScene();
			listErrors.Clear();
			Time.time = 0f;
			iFrame = 0;
			Application.persistentDataPath = strDataPath;
		}

		/// <summary>While a scene is built, Awake waits until EndScene, as when Unity loads a scene.</summary>
		public static void BeginScene() { bLoading = true; }

		public static void EndScene()
		{
			bLoading = false;
			foreach (GameObject go in listObjects.ToArray())
			{
				if (go.transform.parent == null) wake(go);
			}
		}

		/// <summary>Ends the scene: every object is destroyed and saved data is written, as on quit.</summary>
		public static void UnloadScene()
		{
			foreach (GameObject go in listObjects.ToArray())
			{
				if (Object.IsAlive(go) && go.transform.parent == null) destroyNow(go);
			}
			listObjects.Clear();
			listComponents.Clear();
			listDestroy.Clear();
			listCoroutines.Clear();
			listInvokes.Clear();
			if (PlayerPrefs.dicPrefs == null) return;
			PlayerPrefs.Save();
			PlayerPrefs.dicPrefs = null;
		}

		/// <summary>The level Application.LoadLevel asked for since the last call, or null.</summary>
		public static string TakeLevelRequest()
		{
			string str = strLevelRequested;
			strLevelRequested = null;
			return str;
		}

		/// <summary>One frame: Start, Update, coroutines, Invoke, end-of-frame coroutines, destruction.</summary>
		public static void Step()
		{
			Time.time += fStep;
			iFrame++;
			RunStarts();
			foreach (Component c in listComponents.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (runnable(mb) && mb.bStarted) callIfExists(mb, "Update");
			}
			foreach (Coroutine co in listCoroutines.ToArray())
			{
				if (!co.bDone && !co.bEndOfFrame && Time.time >= co.fResumeTime && iFrame >= co.iResumeFrame) stepCoroutine(co);
			}
			foreach (var inv in listInvokes.ToArray())
			{
				if (Time.time < inv.Key) continue;
				listInvokes.Remove(inv);
				if (Object.IsAlive(inv.Value.Key)) invokeMethod(inv.Value.Key, inv.Value.Value, null, false);
			}
			foreach (Coroutine co in listCoroutines.ToArray())
			{
				if (!co.bDone && co.bEndOfFrame) stepCoroutine(co);
			}
			listCoroutines.RemoveAll(co => co.bDone);
			flushDestroy();
			// Unity's LoadLevel builds the requested scene and keeps objects marked
			// DontDestroyOnLoad. Here a request only destroys every root object and writes
			// PlayerPrefs at the end of this frame, and the host must build the next scene after
			// TakeLevelRequest.
			if (strLevelRequested != null) UnloadScene();
		}

		/// <summary>Every pending Start, as Unity runs them before any Update (or tap) of a frame.</summary>
		public static void RunStarts()
		{
			foreach (Component c in listComponents.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (runnable(mb) && !mb.bStarted)
				{
					mb.bStarted = true;
					callIfExists(mb, "Start");
				}
			}
		}

		private static bool runnable(MonoBehaviour mb)
		{
			return Object.IsAlive(mb) && mb.bAwoken && mb.enabled && mb.gameObject.activeInHierarchy;
		}

		internal static void stepCoroutine(Coroutine co)
		{
			if (!Object.IsAlive(co.mbOwner) || !co.mbOwner.gameObject.activeInHierarchy) { co.bDone = true; return; }
			co.bEndOfFrame = false;
			try
			{
				if (!co.routine.MoveNext()) { co.bDone = true; return; }
			}
			catch (Exception e)
			{
				LogException(e);
				co.bDone = true;
				return;
			}
			object current = co.routine.Current;
			co.iResumeFrame = iFrame + 1;
			co.fResumeTime = 0f;
			if (current is WaitForSeconds) co.fResumeTime = Time.time + ((WaitForSeconds)current).fSeconds;
			else if (current is WaitForEndOfFrame) co.bEndOfFrame = true;
		}

		internal static void wake(GameObject go)
		{
			if (bLoading || !go.activeInHierarchy) return;
			foreach (Component c in go.listComponents.ToArray())
			{
				if (!c.bAwoken && Object.IsAlive(c)) awake(c);
			}
			foreach (Transform tr in go.transform.listChildren.ToArray()) wake(tr.gameObject);
		}

		internal static void awake(Component c)
		{
			c.bAwoken = true;
			if (c is MonoBehaviour) callIfExists(c, "Awake");
		}

		internal static void stopCoroutinesIn(GameObject go)
		{
			foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>()) mb.StopAllCoroutines();
			foreach (Transform tr in go.transform.listChildren) stopCoroutinesIn(tr.gameObject);
		}

		internal static void flushDestroy()
		{
			while (listDestroy.Count > 0)
			{
				Object[] arr = listDestroy.ToArray();
				listDestroy.Clear();
				foreach (Object o in arr) destroyNow(o);
			}
		}

		private static void destroyNow(Object o)
		{
			if (!Object.IsAlive(o)) return;
			// A Transform passed alone falls to the last branch and is only marked destroyed, with
			// no error. Unity refuses to destroy a Transform and logs an error pointing to the
			// GameObject instead.
			GameObject go = o as GameObject;
			if (go != null)
			{
				foreach (Transform tr in go.transform.listChildren.ToArray()) destroyNow(tr.gameObject);
				foreach (Component c in go.listComponents.ToArray()) destroyComponent(c);
				if (go.transform.trParent != null) go.transform.trParent.listChildren.Remove(go.transform);
				go.bDestroyed = true;
				listObjects.Remove(go);
			}
			else if (o is Component && !(o is Transform))
			{
				destroyComponent((Component)o);
				((Component)o).gameObject.listComponents.Remove((Component)o);
			}
			else o.bDestroyed = true;
		}

		private static void destroyComponent(Component c)
		{
			if (c.bDestroyed) return;
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				mb.StopAllCoroutines();
				if (mb.bAwoken) callIfExists(mb, "OnDestroy");
			}
			c.bDestroyed = true;
			listComponents.Remove(c);
		}

		internal static void sendMessage(GameObject go, string strMethod, object value, bool bHasArg)
		{
			if (!Object.IsAlive(go) || !go.activeInHierarchy) return;
			bool bFound = false;
			foreach (Component c in go.listComponents.ToArray())
			{
				if (!(c is MonoBehaviour) || !Object.IsAlive(c)) continue;
				if (findMethod(c.GetType(), strMethod, bHasArg) == null) continue;
				bFound = true;
				invokeMethod(c, strMethod, value, bHasArg);
			}
			if (!bFound) LogError("SendMessage " + strMethod + " has no receiver! (" + go.name + ")");
		}

		private static void callIfExists(Component c, string strMethod)
		{
			if (findMethod(c.GetType(), strMethod, false) != null) invokeMethod(c, strMethod, null, false);
		}

		/// <summary>Calls a method by name, private ones too; one that takes no argument is called
		/// without the one given. Exceptions are logged and swallowed, as Unity's console does.</summary>
		internal static object invokeMethod(object target, string strMethod, object value, bool bHasArg)
		{
			MethodInfo mi = findMethod(target.GetType(), strMethod, bHasArg);
			if (mi == null)
			{
				LogError("Method " + strMethod + " not found on " + target.GetType().Name);
				return null;
			}
			try
			{
				return mi.Invoke(target, mi.GetParameters().Length == 0 ? null : new object[] { value });
			}
			catch (TargetInvocationException e)
			{
				LogException(e.InnerException);
				return null;
			}
		}

		private static MethodInfo findMethod(Type type, string strMethod, bool bHasArg)
		{
			string strKey = type.FullName + "." + strMethod;
			MethodInfo[] arr;
			if (!dicMethods.TryGetValue(strKey, out arr))
			{
				List<MethodInfo> list = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (mi.Name == strMethod && mi.GetParameters().Length <= 1) list.Add(mi);
					}
				}
				arr = list.ToArray();
				dicMethods[strKey] = arr;
			}
			MethodInfo miFound = null;
			foreach (MethodInfo mi in arr)
			{
				if ((mi.GetParameters().Length == 1) == bHasArg) return mi;
				if (miFound == null) miFound = mi;
			}
			return miFound;
		}

		public static void LogException(Exception e)
		{
			string str = e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace;
			listErrors.Add(str);
			Console.WriteLine(str);
		}

		public static void LogError(string str)
		{
			listErrors.Add(str);
			Console.WriteLine("Error: " + str);
		}

		/// <summary>The live objects of the scene, for a host to show.</summary>
		public static GameObject[] AllObjects() { return listObjects.FindAll(Object.IsAlive).ToArray(); }
	}
}
