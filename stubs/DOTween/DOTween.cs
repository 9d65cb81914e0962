// Stand-in for DOTween's entry points (DG.Tweening.DOTween, its enums and delegate types) and for
// its update driver: every live tween is kept in one list and stepped by Time.deltaTime from the
// Update of a hidden DontDestroyOnLoad GameObject, created with the first tween.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        Linear,
        OutQuad,
    }

    public enum LoopType
    {
        /// <summary>Each loop starts again from the start value.</summary>
        Restart,
        /// <summary>Every second loop runs backwards.</summary>
        Yoyo,
        /// <summary>Each loop continues from where the previous one ended.</summary>
        Incremental,
    }

    public enum PathType
    {
        /// <summary>Straight segments between the waypoints.</summary>
        Linear,
    }

    public enum PathMode
    {
        /// <summary>Look-at rotations turn freely in 3D, with world up as up.</summary>
        Full3D,
    }

    public static class DOTween
    {
        /// <summary>Ease of a tween that never had SetEase called.</summary>
        public static Ease defaultEaseType = Ease.OutQuad;

        private static readonly List<Tween> _tweens = new List<Tween>();
        private static DOTweenComponent _driver;

        /// <summary>
        /// Tweens a float from startValue to endValue, handing every value to setter.
        /// </summary>
        public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration)
        {
            float current = startValue;
            return To(() => current, v => { current = v; setter(v); }, endValue, duration);
        }

        /// <summary>
        /// Tweens a float from the getter's value when the tween starts (after any delay) to
        /// endValue.
        /// </summary>
        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            var t = new ValueTweener<float>(getter, setter, endValue,
                (a, b, k) => a + (b - a) * k, v => MathF.Round(v));
            Register(t, null, duration);
            return t;
        }

        internal static void Register(Tween t, object target, float duration)
        {
            t.target = target;
            t.duration = duration;
            t.ease = defaultEaseType;
            _tweens.Add(t);
            if (_driver == null)
            {
                var go = new GameObject("[DOTween]");
                go.hideFlags = HideFlags.HideInHierarchy;
                UnityEngine.Object.DontDestroyOnLoad(go);
                _driver = go.AddComponent<DOTweenComponent>();
            }
        }

        /// <summary>
        /// Kills (after completing them, with complete) every live tween whose target is target.
        /// Returns how many were affected.
        /// </summary>
        internal static int KillTarget(object target, bool complete)
        {
            int count = 0;
            foreach (Tween t in Live(target))
            {
                t.Kill(complete);
                count++;
            }
            return count;
        }

        /// <summary>
        /// Completes every live tween whose target is target. Returns how many were affected.
        /// </summary>
        internal static int CompleteTarget(object target)
        {
            int count = 0;
            foreach (Tween t in Live(target))
            {
                t.Complete();
                count++;
            }
            return count;
        }

        private static List<Tween> Live(object target)
        {
            var list = new List<Tween>();
            foreach (Tween t in _tweens)
            {
                if (!t.killed && ReferenceEquals(t.target, target))
                    list.Add(t);
            }
            return list;
        }

        /// <summary>
        /// Steps every tween that was live at the start of the frame. Tweens made during the step
        /// start on the next frame.
        /// </summary>
        internal static void Step(float deltaTime)
        {
            Tween[] snapshot = _tweens.ToArray();
            foreach (Tween t in snapshot)
            {
                if (t.killed)
                    continue;
                try
                {
                    t.Step(deltaTime);
                }
                catch (Exception e)
                {
                    // A failing setter or callback ends its own tween only.
                    t.killed = true;
                    Debug.LogException(e);
                }
            }
            _tweens.RemoveAll(t => t.killed);
        }
    }

    /// <summary>
    /// The hidden component whose Update drives all tweens.
    /// </summary>
    public sealed class DOTweenComponent : MonoBehaviour
    {
        private void Update()
        {
            DOTween.Step(Time.deltaTime);
        }
    }
}
