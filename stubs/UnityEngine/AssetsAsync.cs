// Stand-in for UnityEngine.AsyncOperation (the base of scene loads, bundle requests and asset unloading) and
// AssetBundleRequest: operations advance once per frame on the player loop; a coroutine that yields one
// resumes when it is done.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class AsyncOperation : YieldInstruction
    {
        static readonly List<AsyncOperation> s_Pending = new List<AsyncOperation>();
        static bool s_Hooked;

        internal bool m_IsDone;
        internal float m_Progress;

        public bool isDone { get { return m_IsDone; } }
        public float progress { get { return m_Progress; } }

        // Scene loads stop at 0.9 while this is false (see SceneManager.LoadSceneAsync).
        public virtual bool allowSceneActivation { get; set; } = true;

        internal override bool IsWaiting() { return !m_IsDone; }

        // Operations of one queue (scene loads) run one after another; others run side by side.
        internal virtual bool sequential { get { return false; } }

        // One frame of work; returns true once the operation is finished.
        internal virtual bool Step() { return true; }

        internal void Finish()
        {
            if (m_IsDone) return;
            m_Progress = 1f;
            m_IsDone = true;
        }

        // Starts advancing the operation from the next player-loop frame.
        internal static void Start(AsyncOperation op)
        {
            if (!s_Hooked)
            {
                s_Hooked = true;
                PlayerLoop.engineUpdate += Tick;
            }
            s_Pending.Add(op);
        }

        static void Tick()
        {
            bool sequentialBusy = false;
            foreach (AsyncOperation op in s_Pending.ToArray())
            {
                if (op.sequential)
                {
                    if (sequentialBusy) continue;
                    sequentialBusy = true;
                }
                bool done;
                try { done = op.Step(); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    done = true;
                }
                if (done)
                {
                    s_Pending.Remove(op);
                    op.Finish();
                }
            }
        }
    }

    public partial class AssetBundleRequest : AsyncOperation
    {
        readonly Func<Object[]> m_Load;
        Object[] m_Assets;

        internal AssetBundleRequest(Func<Object[]> load) { m_Load = load; }

        // The first asset found (null if none), available once the request is done.
        public Object asset { get { return m_Assets != null && m_Assets.Length > 0 ? m_Assets[0] : null; } }

        internal override bool Step()
        {
            m_Assets = m_Load();
            return true;
        }
    }
}
