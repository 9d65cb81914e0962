// Stand-in for DOTween's tween objects (DG.Tweening.Tween and Tweener): timing, delay, loops,
// easing, completion and killing, plus the two kinds the code makes: a value tween between a
// getter/setter pair and a linear path tween that can turn its transform along the path.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    public abstract class Tween
    {
        internal object target;
        internal float duration;
        internal float delay;
        internal Ease ease;
        internal int loops = 1;
        internal LoopType loopType;
        internal TweenCallback onComplete;
        internal bool killed;

        private float _elapsed;
        private bool _started;

        /// <summary>Reads the start values; called once, when the delay has passed.</summary>
        internal abstract void Startup();

        /// <summary>Applies the eased position k (0..1) of loop number loop.</summary>
        internal abstract void Apply(float k, int loop);

        internal void Step(float deltaTime)
        {
            _elapsed += deltaTime;
            if (_elapsed < delay)
                return;
            if (TargetGone())
            {
                killed = true;
                return;
            }
            if (!_started)
            {
                _started = true;
                Startup();
            }

            float position = _elapsed - delay;
            if (duration <= 0)
            {
                Finish(true);
                return;
            }
            int loop = (int)(position / duration);
            if (loops >= 0 && loop >= Math.Max(loops, 1))
            {
                Finish(true);
                return;
            }
            ApplyLoop((position - loop * duration) / duration, loop);
        }

        /// <summary>
        /// Jumps to the end value, fires OnComplete and kills the tween. An endless loop ends at
        /// the end of the loop it is in. Does nothing on a tween already killed or completed.
        /// </summary>
        public void Complete()
        {
            if (killed)
                return;
            if (TargetGone())
            {
                killed = true;
                return;
            }
            if (!_started)
            {
                _started = true;
                Startup();
            }
            Finish(true);
        }

        /// <summary>
        /// Stops the tween where it is; with complete it first does what Complete does.
        /// </summary>
        public void Kill(bool complete = false)
        {
            if (complete)
                Complete();
            killed = true;
        }

        private void Finish(bool callback)
        {
            int last = loops >= 0 ? Math.Max(loops, 1) - 1 : (duration > 0 ? (int)((_elapsed - delay) / duration) : 0);
            killed = true;
            ApplyLoop(1f, last);
            if (callback && onComplete != null)
                onComplete();
        }

        private void ApplyLoop(float t, int loop)
        {
            if (loopType == LoopType.Yoyo && loop % 2 == 1)
                t = 1f - t;
            Apply(Evaluate(ease, t), loopType == LoopType.Incremental ? loop : 0);
        }

        private bool TargetGone()
        {
            // A destroyed engine object compares equal to null through its own operator.
            return target is UnityEngine.Object o && o == null;
        }

        private static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.OutQuad:
                    return -t * (t - 2f);
                default:
                    return t;
            }
        }
    }

    public abstract class Tweener : Tween
    {
        internal bool snapping;
    }

    /// <summary>
    /// Tweens a value from the getter's value at startup to an end value.
    /// </summary>
    internal sealed class ValueTweener<T> : Tweener
    {
        private readonly DOGetter<T> _getter;
        private readonly DOSetter<T> _setter;
        private readonly T _end;
        private readonly Func<T, T, float, T> _lerp;
        private readonly Func<T, T> _round;
        private T _start;

        public ValueTweener(DOGetter<T> getter, DOSetter<T> setter, T end, Func<T, T, float, T> lerpUnclamped, Func<T, T> round)
        {
            _getter = getter;
            _setter = setter;
            _end = end;
            _lerp = lerpUnclamped;
            _round = round;
        }

        internal override void Startup()
        {
            _start = _getter();
        }

        internal override void Apply(float k, int loop)
        {
            // An incremental loop n runs from start + n * (end - start).
            T value = _lerp(_start, _end, loop + k);
            _setter(snapping ? _round(value) : value);
        }
    }

    /// <summary>
    /// Moves a transform along straight segments from its position at startup through the
    /// waypoints, at constant speed. With a look-ahead it also turns the transform to face along
    /// the path.
    /// </summary>
    internal sealed class PathTweener : Tweener
    {
        /// <summary>Smallest look-ahead: face along the current segment.</summary>
        private const float MIN_LOOK_AHEAD = 0.0001f;

        private readonly Transform _transform;
        private readonly Vector3[] _waypoints;
        private Vector3[] _points;
        private float[] _distances;
        private float _length;

        internal bool lookAt;
        internal float lookAhead;

        public PathTweener(Transform transform, Vector3[] waypoints)
        {
            _transform = transform;
            _waypoints = waypoints ?? new Vector3[0];
        }

        internal override void Startup()
        {
            _points = new Vector3[_waypoints.Length + 1];
            _points[0] = _transform.position;
            Array.Copy(_waypoints, 0, _points, 1, _waypoints.Length);
            _distances = new float[_points.Length];
            for (int i = 1; i < _points.Length; i++)
                _distances[i] = _distances[i - 1] + (_points[i] - _points[i - 1]).magnitude;
            _length = _distances[_points.Length - 1];
        }

        internal override void Apply(float k, int loop)
        {
            k = Math.Clamp(k, 0f, 1f);
            Vector3 position = PointAt(k * _length);
            _transform.position = position;
            if (!lookAt)
                return;

            Vector3 direction = Vector3.zero;
            if (lookAhead > MIN_LOOK_AHEAD)
                direction = PointAt(Math.Min(k + lookAhead, 1f) * _length) - position;
            if (direction.sqrMagnitude < 1e-10f)
                direction = SegmentDirection(k * _length);
            if (direction.sqrMagnitude >= 1e-10f)
                _transform.rotation = Quaternion.LookRotation(direction, Vector3.up);
        }

        private Vector3 PointAt(float distance)
        {
            for (int i = 1; i < _points.Length; i++)
            {
                if (distance <= _distances[i])
                {
                    float segment = _distances[i] - _distances[i - 1];
                    float f = segment > 0 ? (distance - _distances[i - 1]) / segment : 1f;
                    return _points[i - 1] + (_points[i] - _points[i - 1]) * f;
                }
            }
            return _points[_points.Length - 1];
        }

        /// <summary>
        /// Direction of the segment at distance; at a waypoint or the end, the segment that leads
        /// into it; zero-length segments are skipped.
        /// </summary>
        private Vector3 SegmentDirection(float distance)
        {
            Vector3 last = Vector3.zero;
            for (int i = 1; i < _points.Length; i++)
            {
                Vector3 d = _points[i] - _points[i - 1];
                if (d.sqrMagnitude < 1e-10f)
                    continue;
                last = d;
                if (distance <= _distances[i])
                    break;
            }
            return last;
        }
    }
}
