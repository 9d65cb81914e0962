// Stand-in for DOTween's extension methods: the Transform shortcuts (DOMove, DOPath, DOKill,
// DOComplete), the chained settings (SetEase, SetDelay, SetLoops, SetOptions, SetLookAt,
// OnComplete).
using System;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        /// <summary>
        /// Moves the transform's world position from where it is when the tween starts to endValue.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            var t = new ValueTweener<Vector3>(() => target.position, v => target.position = v, endValue,
                (a, b, k) => a + (b - a) * k,
                v => new Vector3(MathF.Round(v.x), MathF.Round(v.y), MathF.Round(v.z)));
            DOTween.Register(t, target, duration);
            return t;
        }

        /// <summary>
        /// Moves the transform from where it is when the tween starts through the waypoints.
        /// Only linear paths exist here, so resolution (used by curved paths) is ignored.
        /// </summary>
        public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10)
        {
            var t = new PathTweener(target, path);
            DOTween.Register(t, target, duration);
            return t;
        }

        /// <summary>
        /// Kills the tweens of this target; with complete they first jump to their end and fire
        /// OnComplete. Returns how many tweens were killed.
        /// </summary>
        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.KillTarget(target, complete);
        }

        /// <summary>
        /// Sends the tweens of this target to their end, fires their OnComplete and kills them.
        /// Returns how many tweens were completed.
        /// </summary>
        public static int DOComplete(this Component target)
        {
            return DOTween.CompleteTarget(target);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        /// <summary>Waits delay seconds before the tween reads its start values and plays.</summary>
        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        /// <summary>Plays the tween loops times; -1 loops forever (it never completes by itself).</summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        /// <summary>With snapping, every value set is rounded to whole numbers.</summary>
        public static Tweener SetOptions(this Tweener t, bool snapping)
        {
            t.snapping = snapping;
            return t;
        }

        /// <summary>
        /// Makes a path tween turn its transform to face along the path: towards the point
        /// lookAhead (a fraction of the whole path) further on, or with a look-ahead of zero or
        /// less along the current segment. No effect on other tweens.
        /// </summary>
        public static Tweener SetLookAt(this Tweener t, float lookAhead)
        {
            if (t is PathTweener path)
            {
                path.lookAt = true;
                path.lookAhead = lookAhead;
            }
            return t;
        }
    }
}
