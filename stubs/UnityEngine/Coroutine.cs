// Stand-in for the Unity engine's coroutines and yield instructions, written for this project.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;

		public WaitForSeconds(float seconds)
		{
			m_Seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal enum Wait
		{
			NextFrame,
			Time,
			EndOfFrame,
			Other,
			Poll
		}

		internal MonoBehaviour m_Owner;
		internal IEnumerator m_Root;
		internal string m_MethodName;
		internal Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		internal bool m_Done;
		internal Wait m_Wait;
		internal int m_YieldFrame;
		internal float m_ResumeTime;
		internal Coroutine m_Other;
		internal Func<bool> m_Poll;

		internal Coroutine()
		{
		}

		internal void Stop()
		{
			m_Done = true;
			if (m_Owner != null)
				m_Owner.m_Coroutines.Remove(this);
		}

		internal bool IsReady(bool endOfFrame)
		{
			if (m_Done)
				return false;
			if (m_Wait == Wait.EndOfFrame)
				return endOfFrame;
			if (endOfFrame || Time.frameCount <= m_YieldFrame)
				return false;
			switch (m_Wait)
			{
				case Wait.Time:
					return Time.time >= m_ResumeTime;
				case Wait.Other:
					return m_Other.m_Done;
				case Wait.Poll:
					try
					{
						return m_Poll();
					}
					catch (Exception e)
					{
						Debug.LogException(e, m_Owner);
						return true;
					}
				default:
					return true;
			}
		}

		// Runs the coroutine up to its next yield.
		internal void Step()
		{
			while (!m_Done)
			{
				IEnumerator top = m_Stack.Peek();
				bool moved;
				try
				{
					moved = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e, m_Owner);
					Stop();
					return;
				}
				if (m_Done)
					return;
				if (!moved)
				{
					m_Stack.Pop();
					if (m_Stack.Count == 0)
					{
						Stop();
						return;
					}
					continue;
				}
				object y = top.Current;
				m_YieldFrame = Time.frameCount;
				m_Wait = Wait.NextFrame;
				if (y is IEnumerator)
				{
					m_Stack.Push((IEnumerator)y);
					continue;
				}
				if (y is WaitForSeconds)
				{
					m_Wait = Wait.Time;
					m_ResumeTime = Time.time + ((WaitForSeconds)y).m_Seconds;
				}
				else if (y is WaitForEndOfFrame)
					m_Wait = Wait.EndOfFrame;
				else if (y is Coroutine)
				{
					m_Wait = Wait.Other;
					m_Other = (Coroutine)y;
				}
				else if (y is WWW)
				{
					WWW w = (WWW)y;
					m_Wait = Wait.Poll;
					m_Poll = () => w.isDone;
				}
				return;
			}
		}
	}
}
