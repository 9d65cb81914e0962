// Stand-in for the engine's player loop: runs frames (Start, Update, Invoke timers, coroutines, LateUpdate, OnWillRenderObject,
// end-of-frame coroutines, pending Destroys, time advance), paces them to Application.targetFrameRate, and quits.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace UnityEngine
{
    public static partial class PlayerLoop
    {
        sealed class InvokeTimer
        {
            public MonoBehaviour owner;
            public string method;
            public float at;
            public float rate;
            public bool cancelled;
        }

        struct PendingDestroy
        {
            public Object target;
            public float at;
        }

        internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<MonoBehaviour> s_PendingStart = new List<MonoBehaviour>();
        static readonly List<InvokeTimer> s_Invokes = new List<InvokeTimer>();
        static readonly List<PendingDestroy> s_Destroys = new List<PendingDestroy>();
        static bool s_InFrame;
        static bool s_QuitRequested;
        static float s_LastFrameRealtime = -1f;

        // Called once per frame after the scripts' Update, before Invoke timers and coroutines: engine
        // components that advance on their own (animations, players) hook in here.
        internal static event Action engineUpdate;

        // ---- running ----

        // Runs frames until Application.Quit() is called or keepRunning returns false, then quits.
        public static void Run(Func<bool> keepRunning = null)
        {
            Application.isPlaying = true;
            Stopwatch clock = Stopwatch.StartNew();
            while (!s_QuitRequested && (keepRunning == null || keepRunning()))
            {
                double frameStart = clock.Elapsed.TotalSeconds;
                RunFrame();
                // A targetFrameRate of zero or less paces frames at 30 per second here, whereas in
                // Unity a value of -1 means the platform default, which leaves desktop frame rates
                // uncapped.
                int fps = Application.targetFrameRate > 0 ? Application.targetFrameRate : 30;
                double left = 1.0 / fps - (clock.Elapsed.TotalSeconds - frameStart);
                if (left > 0) Thread.Sleep(TimeSpan.FromSeconds(left));
            }
            Quit();
        }

        // One frame whose length is the real time since the previous frame (capped by Time.maximumDeltaTime).
        public static void RunFrame()
        {
            float now = Time.realtimeSinceStartup;
            float dt = s_LastFrameRealtime < 0f ? 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30) : now - s_LastFrameRealtime;
            RunFrame(Math.Min(dt, Time.maximumDeltaTime));
        }

        // One frame of the given (unscaled) length, for tests and fixed stepping.
        public static void RunFrame(float deltaTime)
        {
            if (s_InFrame) throw new InvalidOperationException("PlayerLoop.RunFrame called from inside a frame.");
            s_InFrame = true;
            try
            {
                s_LastFrameRealtime = Time.realtimeSinceStartup;
                Time.Advance(deltaTime);
                RunStarts();
                RunScripts("Update");
                if (engineUpdate != null) Guard(engineUpdate);
                RunInvokes();
                RunCoroutines();
                RunScripts("LateUpdate");
                RunWillRender();
                RunEndOfFrame();
                RunDestroys();
                MonoBehaviour.s_All.RemoveAll(mb => mb.m_Destroyed);
            }
            finally
            {
                s_InFrame = false;
            }
        }

        // Sends OnApplicationQuit to all live scripts, then destroys every object (OnDisable/OnDestroy).
        public static void Quit()
        {
            s_QuitRequested = true;
            foreach (MonoBehaviour mb in MonoBehaviour.s_All.ToArray())
            {
                if (!mb.m_Destroyed && mb.m_Awoken) mb.CallMessage("OnApplicationQuit");
            }
            DestroyAll();
            Application.isPlaying = false;
        }

        static void DestroyAll()
        {
            foreach (GameObject go in GameObject.GetRootObjects())
            {
                try { go.DestroyNow(); }
                catch (Exception e) { Debug.LogException(e); }
            }
            GameObject.s_All.Clear();
            MonoBehaviour.s_All.Clear();
            s_Coroutines.Clear();
            s_PendingStart.Clear();
            s_Invokes.Clear();
            s_Destroys.Clear();
        }

        internal static void RequestQuit() { s_QuitRequested = true; }

        // ---- phases ----

        internal static void QueueStart(MonoBehaviour mb)
        {
            if (!mb.m_Started && !s_PendingStart.Contains(mb)) s_PendingStart.Add(mb);
        }

        static void RunStarts()
        {
            int i = 0;
            while (i < s_PendingStart.Count)
            {
                MonoBehaviour mb = s_PendingStart[i];
                if (mb.m_Destroyed || mb.m_Started) { s_PendingStart.RemoveAt(i); continue; }
                if (!mb.isActiveAndEnabled) { i++; continue; }
                s_PendingStart.RemoveAt(i);
                mb.RunStart();
            }
        }

        static void RunScripts(string message)
        {
            foreach (MonoBehaviour mb in MonoBehaviour.s_All.ToArray())
            {
                if (!mb.m_Started || !mb.isActiveAndEnabled) continue;
                if (mb.HasMessage(message)) mb.CallMessage(message);
            }
        }

        // Rendering: scripts beside a visible renderer on a layer an enabled camera draws get OnWillRenderObject.
        static void RunWillRender()
        {
            foreach (MonoBehaviour mb in MonoBehaviour.s_All.ToArray())
            {
                if (!mb.m_Started || !mb.isActiveAndEnabled || !mb.HasMessage("OnWillRenderObject")) continue;
                Renderer r = mb.GetComponent<Renderer>();
                int mask = 1 << mb.gameObject.layer;
                // Only the renderer's isVisible and the camera's culling mask are checked here,
                // whereas Unity also requires the renderer's bounds to lie in the camera's view.
                if (r != null && r.isVisible && Array.Exists(Camera.allCameras, c => (c.cullingMask & mask) != 0)) mb.CallMessage("OnWillRenderObject");
            }
        }

        static void RunCoroutines()
        {
            // Each coroutine resumes at most once per frame; passes repeat so that one waiting on a
            // coroutine that finished in this pass resumes in the same frame.
            Coroutine[] snapshot = s_Coroutines.ToArray();
            HashSet<Coroutine> stepped = new HashSet<Coroutine>();
            bool progressed = true;
            while (progressed)
            {
                progressed = false;
                foreach (Coroutine co in snapshot)
                {
                    if (stepped.Contains(co) || !co.IsReady()) continue;
                    stepped.Add(co);
                    co.Step();
                    progressed = true;
                }
            }
            s_Coroutines.RemoveAll(co => co.m_Done);
        }

        static void RunEndOfFrame()
        {
            List<Coroutine> due = s_Coroutines.FindAll(co => !co.m_Done && co.m_Wait == Coroutine.Wait.EndOfFrame);
            foreach (Coroutine co in due)
            {
                if (!co.m_Done) co.Step();
            }
            s_Coroutines.RemoveAll(co => co.m_Done);
        }

        internal static void AddCoroutine(Coroutine co) { s_Coroutines.Add(co); }

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float rate)
        {
            s_Invokes.Add(new InvokeTimer { owner = owner, method = method, at = Time.time + Math.Max(0f, delay), rate = rate });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            foreach (InvokeTimer t in s_Invokes)
            {
                if (t.owner == owner && (method == null || t.method == method)) t.cancelled = true;
            }
        }

        static void RunInvokes()
        {
            foreach (InvokeTimer t in s_Invokes.ToArray())
            {
                if (t.cancelled) continue;
                if (t.owner.m_Destroyed) { t.cancelled = true; continue; }
                if (Time.time < t.at) continue;
                if (t.rate > 0f) t.at += t.rate;
                else t.cancelled = true;
                // When no parameterless method exists, a one-parameter method that accepts null is
                // found here and called with null, whereas Unity's Invoke only calls parameterless
                // methods.
                if (!t.owner.InvokeMessage(t.method, null))
                {
                    Debug.LogError("Trying to Invoke method: " + t.owner.GetType().Name + "." + t.method + " couldn't be called.");
                }
            }
            s_Invokes.RemoveAll(t => t.cancelled);
        }

        internal static void ScheduleDestroy(Object target, float delay)
        {
            s_Destroys.Add(new PendingDestroy { target = target, at = Time.time + Math.Max(0f, delay) });
        }

        static void RunDestroys()
        {
            List<PendingDestroy> due = s_Destroys.FindAll(d => d.at <= Time.time);
            s_Destroys.RemoveAll(d => d.at <= Time.time);
            foreach (PendingDestroy d in due)
            {
                if (d.target.m_Destroyed) continue;
                try { d.target.DestroyNow(); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }

        static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e) { Debug.LogException(e); }
        }
    }
}
