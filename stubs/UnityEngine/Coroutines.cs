// Stand-in for the engine's coroutines (not the engine's code): an IEnumerator run a step at a time by the frame loop
// of EngineHost; it may wait a frame (null), scaled seconds, the end of the frame, a nested routine or coroutine.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal static readonly List<Coroutine> all = new List<Coroutine>();

		internal MonoBehaviour owner;
		internal string method;
		private readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		private double resumeAt;
		private int lastFrame;
		private Coroutine waitFor;
		internal bool endOfFrame, done;

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string method)
		{
			if (!owner.go.activeInHierarchy || owner.destroyed)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = owner, method = method };
			c.stack.Push(routine);
			all.Add(c);
			c.Advance();
			return c;
		}

		internal static void Stop(MonoBehaviour owner, Func<Coroutine, bool> which)
		{
			foreach (Coroutine c in all)
				if (c.owner == owner && which(c)) c.done = true;
		}

		/// <summary>Runs the coroutines whose wait is over (the part of the frame after Update, or its end).</summary>
		internal static void RunWaiting(bool atEndOfFrame)
		{
			foreach (Coroutine c in all.ToArray())
			{
				if (c.done || c.owner.destroyed) { c.done = true; continue; }
				if (atEndOfFrame != c.endOfFrame) continue;
				if (!atEndOfFrame && (c.lastFrame == Time.frameCount || Time.timeAsDouble + 1e-6 < c.resumeAt)) continue;
				if (c.waitFor != null && !c.waitFor.done) continue;
				c.Advance();
			}
			all.RemoveAll(c => c.done);
		}

		private void Advance()
		{
			lastFrame = Time.frameCount;
			endOfFrame = false;
			waitFor = null;
			resumeAt = 0;
			while (!done)
			{
				IEnumerator top = stack.Peek();
				bool moved;
				EngineHost.live++;
				try { moved = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); moved = false; stack.Clear(); }
				finally { EngineHost.live--; }
				if (done) return;
				if (!moved)
				{
					if (stack.Count > 0) stack.Pop();
					if (stack.Count == 0) done = true;
					continue;
				}
				object y = top.Current;
				if (y is WaitForSeconds w) { resumeAt = Time.timeAsDouble + w.seconds; return; }
				if (y is WaitForEndOfFrame) { endOfFrame = true; return; }
				if (y is IEnumerator nested) { stack.Push(nested); continue; }
				if (y is Coroutine other)
				{
					if (other.done) continue;
					waitFor = other;
					return;
				}
				return; // null or anything else: the next frame
			}
		}
	}
}
