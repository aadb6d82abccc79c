// Stand-in for the Unity engine's coroutines (no engine here): YieldInstruction, WaitForSeconds in game time, WaitForEndOfFrame, Coroutine, and their scheduler.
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
		internal readonly float m_Seconds;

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
			Frame,
			Seconds,
			EndOfFrame,
			Routine
		}

		internal MonoBehaviour m_Owner;
		internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		internal readonly List<Coroutine> m_Waiters = new List<Coroutine>();
		internal bool m_Done;
		internal Wait m_Wait;
		internal int m_Frame;
		internal double m_Until;

		internal Coroutine()
		{
		}
	}

	internal static class Coroutines
	{
		static readonly List<Coroutine> s_Running = new List<Coroutine>();

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null)
			{
				throw new NullReferenceException("routine is null");
			}
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine();
			co.m_Owner = owner;
			co.m_Stack.Push(routine);
			s_Running.Add(co);
			Advance(co);
			return co;
		}

		static void Advance(Coroutine co)
		{
			while (!co.m_Done)
			{
				if (co.m_Stack.Count == 0)
				{
					Complete(co);
					return;
				}
				IEnumerator top = co.m_Stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					Messages.Report(e);
					co.m_Done = true;
					return;
				}
				if (co.m_Done)
				{
					return;
				}
				if (!more)
				{
					co.m_Stack.Pop();
					continue;
				}
				object yielded = top.Current;
				if (yielded is IEnumerator nested)
				{
					co.m_Stack.Push(nested);
					continue;
				}
				if (yielded is Coroutine other)
				{
					if (other.m_Done)
					{
						continue;
					}
					co.m_Wait = Coroutine.Wait.Routine;
					other.m_Waiters.Add(co);
					return;
				}
				if (yielded is WaitForSeconds seconds)
				{
					co.m_Wait = Coroutine.Wait.Seconds;
					co.m_Frame = Engine.s_FrameCount;
					co.m_Until = Engine.s_Time + seconds.m_Seconds;
					return;
				}
				if (yielded is WaitForEndOfFrame)
				{
					// Resumes after this frame's LateUpdate; Unity resumes end-of-frame waits only
					// after rendering.
					co.m_Wait = Coroutine.Wait.EndOfFrame;
					co.m_Frame = Engine.s_BeforeEndOfFrame ? Engine.s_FrameCount : Engine.s_FrameCount + 1;
					return;
				}
				co.m_Wait = Coroutine.Wait.Frame;
				co.m_Frame = Engine.s_FrameCount + 1;
				return;
			}
		}

		static void Complete(Coroutine co)
		{
			co.m_Done = true;
			foreach (Coroutine waiter in co.m_Waiters.ToArray())
			{
				if (!waiter.m_Done && waiter.m_Wait == Coroutine.Wait.Routine && Alive(waiter))
				{
					Advance(waiter);
				}
			}
			co.m_Waiters.Clear();
		}

		static bool Alive(Coroutine co)
		{
			return !co.m_Owner.m_Destroyed && co.m_Owner.gameObject.activeInHierarchy;
		}

		internal static void Resume(bool endOfFrame)
		{
			foreach (Coroutine co in s_Running.ToArray())
			{
				if (co.m_Done)
				{
					continue;
				}
				if (!Alive(co))
				{
					co.m_Done = true;
					continue;
				}
				bool ready;
				if (endOfFrame)
				{
					ready = co.m_Wait == Coroutine.Wait.EndOfFrame && Engine.s_FrameCount >= co.m_Frame;
				}
				else if (co.m_Wait == Coroutine.Wait.Frame)
				{
					ready = Engine.s_FrameCount >= co.m_Frame;
				}
				else
				{
					ready = co.m_Wait == Coroutine.Wait.Seconds && Engine.s_FrameCount > co.m_Frame && Engine.s_Time + 1e-6 >= co.m_Until;
				}
				if (ready)
				{
					Advance(co);
				}
			}
			s_Running.RemoveAll(co => co.m_Done);
		}

		internal static void StopAll(MonoBehaviour owner)
		{
			foreach (Coroutine co in s_Running)
			{
				if (ReferenceEquals(co.m_Owner, owner))
				{
					co.m_Done = true;
				}
			}
		}

		internal static void Clear()
		{
			s_Running.Clear();
		}
	}
}
