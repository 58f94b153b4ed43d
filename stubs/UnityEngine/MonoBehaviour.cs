// Stand-in for the Unity engine (stubs/UnityEngine): scripts, coroutines and Invoke.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float fSeconds;
		public WaitForSeconds(float seconds) { fSeconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	/// <summary>A running coroutine: started by name, so it can be stopped by the same name.</summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour mbOwner;
		internal string strName;
		internal IEnumerator routine;
		internal float fResumeTime;
		internal int iResumeFrame;
		internal bool bEndOfFrame;
		internal bool bDone;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool bStarted;
		internal readonly List<Coroutine> listCoroutines = new List<Coroutine>();

		public Coroutine StartCoroutine(string methodName) { return startCoroutine(methodName, null, false); }
		public Coroutine StartCoroutine(string methodName, object value) { return startCoroutine(methodName, value, true); }

		private Coroutine startCoroutine(string strMethod, object value, bool bHasArg)
		{
			object ret = EngineLoop.invokeMethod(this, strMethod, value, bHasArg);
			IEnumerator routine = ret as IEnumerator;
			if (routine == null) return null;
			return runCoroutine(strMethod, routine);
		}

		private Coroutine runCoroutine(string strMethod, IEnumerator routine)
		{
			Coroutine co = new Coroutine { mbOwner = this, strName = strMethod, routine = routine };
			listCoroutines.Add(co);
			EngineLoop.listCoroutines.Add(co);
			// Like Unity, a coroutine runs at once up to its first yield.
			EngineLoop.stepCoroutine(co);
			return co;
		}

		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine co in listCoroutines) if (co.strName == methodName) co.bDone = true;
			listCoroutines.RemoveAll(co => co.bDone);
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine co in listCoroutines) co.bDone = true;
			listCoroutines.Clear();
		}

		public void Invoke(string methodName, float time)
		{
			EngineLoop.listInvokes.Add(new KeyValuePair<float, KeyValuePair<MonoBehaviour, string>>(
				Time.time + time, new KeyValuePair<MonoBehaviour, string>(this, methodName)));
		}
	}
}
