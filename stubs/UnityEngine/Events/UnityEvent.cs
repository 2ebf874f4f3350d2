// Stand-in for Unity's events (UnityEngine.Events): an event keeps the listeners added to it and
// calls them in order on Invoke.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	[Serializable]
	public abstract class UnityEventBase
	{
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		readonly List<UnityAction> m_Calls = new List<UnityAction>();

		public void AddListener(UnityAction call) { m_Calls.Add(call); }

		public void Invoke()
		{
			// A listener may add or remove listeners; this call runs the ones present when it began.
			foreach (var call in m_Calls.ToArray())
				call();
		}
	}
}
