// Stand-in for the engine's per-frame update of its own media components (audio sources, particle systems,
// animators, legacy animations): the enabled ones are advanced once per player-loop frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    internal interface IMediaTicked
    {
        void Tick();
    }

    internal static class MediaTicker
    {
        static readonly List<Component> s_Active = new List<Component>();
        static bool s_Hooked;

        public static void Add(Component c)
        {
            if (!s_Hooked)
            {
                s_Hooked = true;
                PlayerLoop.engineUpdate += Tick;
            }
            if (!s_Active.Contains(c)) s_Active.Add(c);
        }

        public static void Remove(Component c) { s_Active.Remove(c); }

        static void Tick()
        {
            foreach (Component c in s_Active.ToArray())
            {
                if (c.m_Destroyed) { s_Active.Remove(c); continue; }
                try { ((IMediaTicked)c).Tick(); }
                catch (Exception e) { Debug.LogException(e, c); }
            }
        }
    }
}
