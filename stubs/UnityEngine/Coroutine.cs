// Stand-in for UnityEngine's coroutine types: YieldInstruction, Coroutine, CustomYieldInstruction, WaitForSeconds,
// WaitForEndOfFrame; and the stepping of a coroutine.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class YieldInstruction
    {
        // Hook for engine-side waits (AsyncOperation, WWW, Coroutine): a coroutine that yields this
        // instruction resumes on the first frame where IsWaiting() returns false.
        internal virtual bool IsWaiting() { return false; }
    }

    public sealed partial class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;

        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed partial class WaitForEndOfFrame : YieldInstruction
    {
    }

    public abstract partial class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current { get { return null; } }

        public bool MoveNext() { return keepWaiting; }

        public virtual void Reset() { }
    }

    public sealed partial class Coroutine : YieldInstruction
    {
        internal enum Wait { None, Frame, Seconds, EndOfFrame, Instruction }

        internal readonly MonoBehaviour m_Owner;
        internal bool m_Done;
        internal Wait m_Wait;
        readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        int m_ResumeFrame;
        float m_ResumeTime;
        YieldInstruction m_WaitOn;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_Owner = owner;
            m_Stack.Push(routine);
        }

        internal override bool IsWaiting() { return !m_Done; }

        internal void Stop() { m_Done = true; }

        // Whether the coroutine may resume in the regular coroutine pass of the current frame.
        internal bool IsReady()
        {
            if (m_Done || m_Wait == Wait.EndOfFrame || Time.frameCount < m_ResumeFrame) return false;
            switch (m_Wait)
            {
                case Wait.Seconds: return Time.time >= m_ResumeTime;
                case Wait.Instruction: return !m_WaitOn.IsWaiting();
                default: return true;
            }
        }

        // Runs the routine up to its next yield and records what it waits for.
        internal void Step()
        {
            m_Wait = Wait.None;
            m_WaitOn = null;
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
                    m_Done = true;
                    break;
                }
                if (m_Done) break;
                if (!moved)
                {
                    m_Stack.Pop();
                    if (m_Stack.Count == 0) m_Done = true;
                    continue;
                }
                object yielded = top.Current;
                IEnumerator nested = yielded as IEnumerator;
                if (nested != null)
                {
                    m_Stack.Push(nested);
                    continue;
                }
                m_ResumeFrame = Time.frameCount + 1;
                if (yielded is WaitForSeconds)
                {
                    m_Wait = Wait.Seconds;
                    m_ResumeTime = Time.time + ((WaitForSeconds)yielded).m_Seconds;
                }
                else if (yielded is WaitForEndOfFrame)
                {
                    m_Wait = Wait.EndOfFrame;
                }
                else if (yielded is YieldInstruction)
                {
                    YieldInstruction yi = (YieldInstruction)yielded;
                    if (!yi.IsWaiting()) continue;
                    m_Wait = Wait.Instruction;
                    m_WaitOn = yi;
                }
                else
                {
                    m_Wait = Wait.Frame;
                }
                return;
            }
        }
    }
}
