// Stand-in for the Unity engine's UnityEngine.Events (UnityEvent, UnityAction), written for this project.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	[Serializable]
	public class UnityEvent
	{
		List<UnityAction> m_Listeners = new List<UnityAction>();

		public void AddListener(UnityAction call)
		{
			if (call != null)
				m_Listeners.Add(call);
		}

		public void RemoveListener(UnityAction call)
		{
			// Only the last matching listener is removed; Unity removes every matching copy.
			int i = m_Listeners.LastIndexOf(call);
			if (i >= 0)
				m_Listeners.RemoveAt(i);
		}

		public void Invoke()
		{
			foreach (UnityAction call in m_Listeners.ToArray())
			{
				try
				{
					call();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
				}
			}
		}
	}
}
