// Stand-in for the Unity engine (UnityEngine.Events): runtime listeners called in order.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	/// <summary>
	/// Listeners run in order from a copy; a throwing one is logged and the rest still run.
	/// </summary>
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	[Serializable]
	public abstract class UnityEventBase
	{
		protected readonly List<Delegate> listeners = new List<Delegate>();
		public void RemoveAllListeners() { listeners.Clear(); }
		protected void InvokeAll(params object[] args)
		{
			foreach (Delegate d in listeners.ToArray())
			{
				try { d.DynamicInvoke(args); }
				catch (System.Reflection.TargetInvocationException e) { Debug.LogException(e.InnerException); }
			}
		}
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void Invoke() { InvokeAll(); }
	}

	[Serializable]
	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
		public void Invoke(T0 arg0) { InvokeAll(arg0); }
	}
}
