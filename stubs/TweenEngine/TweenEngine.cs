// Small replacement for the Universal Tween Engine (C# port, Java-style names): only the members the game calls.
using System;
using System.Collections.Generic;

namespace TweenEngine
{
    public interface TweenAccessor
    {
        // Writes the current values of tweenType into returnValues and returns how many (1..3).
        int getValues(object target, int tweenType, float[] returnValues);
        void setValues(object target, int tweenType, float[] newValues);
    }

    public interface TweenCallback
    {
        const int COMPLETE = 8;
        void onEvent(int type, BaseTween source);
    }

    /// <summary>Maps the elapsed fraction of a tween (0..1) to its progress.</summary>
    public delegate float TweenEquation(float t);

    /// <summary>Robert Penner's easing equations, with the engine's default constants.</summary>
    public static class TweenEquations
    {
        public static readonly TweenEquation easeNone = t => t;
        public static readonly TweenEquation easeInBack = t => t * t * (2.70158f * t - 1.70158f);
        public static readonly TweenEquation easeOutBack = t => (t -= 1) * t * (2.70158f * t + 1.70158f) + 1;
        public static readonly TweenEquation easeOutBounce = t =>
            t < 1 / 2.75f ? 7.5625f * t * t
            : t < 2 / 2.75f ? 7.5625f * (t -= 1.5f / 2.75f) * t + 0.75f
            : t < 2.5f / 2.75f ? 7.5625f * (t -= 2.25f / 2.75f) * t + 0.9375f
            : 7.5625f * (t -= 2.625f / 2.75f) * t + 0.984375f;
        public static readonly TweenEquation easeOutCubic = t => (t -= 1) * t * t + 1;
        // Period 0.3, amplitude 1.
        public static readonly TweenEquation easeOutElastic = t => MathF.Pow(2, -10 * t) * MathF.Sin((t - 0.075f) * 2 * MathF.PI / 0.3f) + 1;
        // Period 0.45, amplitude 1.
        public static readonly TweenEquation easeInOutElastic = t => (t = 2 * t - 1) < 0
            ? -0.5f * MathF.Pow(2, 10 * t) * MathF.Sin((t - 0.1125f) * 2 * MathF.PI / 0.45f)
            : 0.5f * MathF.Pow(2, -10 * t) * MathF.Sin((t - 0.1125f) * 2 * MathF.PI / 0.45f) + 1;
        public static readonly TweenEquation easeInSine = t => 1 - MathF.Cos(t * MathF.PI / 2);
    }

    /// <summary>
    /// What tweens and timelines share: a delay, repeats and a completion callback. Time is
    /// measured from the start; Seek moves the object to a time and renders it.
    /// </summary>
    public abstract class BaseTween
    {
        internal float delay, repeatDelay, clock, last = -1;
        internal int repeatCount;
        internal bool yoyo, dead;
        internal TweenCallback callback;

        internal abstract float Duration { get; }
        internal abstract void Render(float local);
        internal abstract bool Holds(object target);

        internal float Full => delay + Duration * (repeatCount + 1) + repeatDelay * repeatCount;

        /// <summary>
        /// Renders time t (since start) and returns true once the end is reached. Nothing is
        /// written before the delay is over, nor again once the end has been rendered, so an
        /// object waiting in a sequence or finished in it leaves the target to the others.
        /// </summary>
        internal bool Seek(float t)
        {
            float full = Full;
            bool done = t >= full, wasDone = last >= full;
            last = t;
            if (t >= delay && !(done && wasDone))
            {
                // At the end the last iteration is rendered at exactly its duration, so the
                // target lands exactly on its end values.
                float local = Duration;
                int iteration = repeatCount;
                if (!done)
                {
                    float step = Duration + repeatDelay, u = t - delay;
                    iteration = (int)(u / step);
                    local = MathF.Min(u - iteration * step, Duration);
                }
                Render(yoyo && iteration % 2 == 1 ? Duration - local : local);
            }
            if (done && !wasDone)
                callback?.onEvent(TweenCallback.COMPLETE, this);
            return done;
        }
    }

    public abstract class BaseTween<T> : BaseTween where T : BaseTween<T>
    {
        /// <summary>Adds to the delay before the object begins.</summary>
        public T Delay(float delay) { this.delay += delay; return (T)this; }
        /// <summary>Plays count more times, waiting delay between plays.</summary>
        public T repeat(int count, float delay) { repeatCount = count; repeatDelay = delay; yoyo = false; return (T)this; }
        /// <summary>As repeat, but every second play runs backwards.</summary>
        public T repeatYoyo(int count, float delay) { repeat(count, delay); yoyo = true; return (T)this; }
        public T start(TweenManager manager) { manager.tweens.Add(this); return (T)this; }
        /// <summary>Called with COMPLETE when the object ends; it may be set after start.</summary>
        public T setCallback(TweenCallback callback) { this.callback = callback; return (T)this; }
    }

    public sealed class Tween : BaseTween<Tween>
    {
        static readonly Dictionary<Type, TweenAccessor> accessors = new Dictionary<Type, TweenAccessor>();

        readonly object targetObject;
        readonly int type;
        readonly float duration;
        readonly TweenAccessor accessor;
        readonly float[] targets = new float[3], startValues = new float[3], endValues = new float[3], values = new float[3];
        readonly List<float[]> waypoints = new List<float[]>();
        float[][] paths;
        bool relative;
        int count;
        TweenEquation equation;

        Tween(object target, int tweenType, float duration)
        {
            targetObject = target;
            type = tweenType;
            this.duration = duration;
            // The accessor registered for the target's class or the nearest base class.
            var t = target.GetType();
            while (!accessors.TryGetValue(t, out accessor))
                t = t.BaseType;
        }

        public static Tween to(object target, int tweenType, float duration) => new Tween(target, tweenType, duration);

        public static void registerAccessor(Type someClass, TweenAccessor defaultAccessor) => accessors[someClass] = defaultAccessor;

        /// <summary>Paths here are sized to their waypoints, so no limit needs keeping.</summary>
        public static void setWaypointsLimit(int limit) { }

        /// <summary>
        /// End values. Values not given end at 0, so a single value on a two-value type also
        /// sends the second one to 0.
        /// </summary>
        public Tween target(float targetValue) => target(targetValue, 0);

        public Tween target(float targetValue1, float targetValue2)
        {
            targets[0] = targetValue1;
            targets[1] = targetValue2;
            relative = false;
            return this;
        }

        /// <summary>End value = start value + the given value; values not given stay put.</summary>
        public Tween targetRelative(float targetValue)
        {
            targets[0] = targetValue;
            targets[1] = 0;
            relative = true;
            return this;
        }

        /// <summary>A point the tween passes through on a Catmull-Rom path to its end.</summary>
        public Tween waypoint(float targetValue1, float targetValue2)
        {
            waypoints.Add(new[] { targetValue1, targetValue2 });
            return this;
        }

        public Tween ease(TweenEquation easeEquation) { equation = easeEquation; return this; }

        internal override float Duration => duration;

        internal override bool Holds(object target) => targetObject == target;

        internal override void Render(float local)
        {
            // The start values are read when the tween first renders, that is when it begins.
            if (count == 0)
            {
                count = accessor.getValues(targetObject, type, startValues);
                for (int i = 0; i < count; i++)
                    endValues[i] = relative ? startValues[i] + targets[i] : targets[i];
                if (waypoints.Count > 0)
                {
                    paths = new float[count][];
                    for (int i = 0; i < count; i++)
                    {
                        paths[i] = new float[waypoints.Count + 2];
                        paths[i][0] = startValues[i];
                        for (int w = 0; w < waypoints.Count; w++)
                            paths[i][w + 1] = waypoints[w][i];
                        paths[i][waypoints.Count + 1] = endValues[i];
                    }
                }
            }
            float p = equation(local / duration);
            for (int i = 0; i < count; i++)
                values[i] = local >= duration ? endValues[i]
                    : local <= 0 ? startValues[i]
                    : paths != null ? CatmullRom(p, paths[i])
                    : startValues[i] + (endValues[i] - startValues[i]) * p;
            accessor.setValues(targetObject, type, values);
        }

        static float CatmullRom(float t, float[] points)
        {
            int n = points.Length, s = Math.Clamp((int)(t * (n - 1)), 0, n - 2);
            t = t * (n - 1) - s;
            float a = points[Math.Max(s - 1, 0)], b = points[s], c = points[s + 1], d = points[Math.Min(s + 2, n - 1)];
            return b + 0.5f * t * (c - a + t * (2 * a - 5 * b + 4 * c - d + t * (3 * (b - c) + d - a)));
        }
    }

    /// <summary>
    /// Tweens played one after another (sequence) or together (parallel). begin... opens a
    /// nested timeline that takes the following pushes until its end(); a timeline may be
    /// started with some still open.
    /// </summary>
    public sealed class Timeline : BaseTween<Timeline>
    {
        readonly List<BaseTween> children = new List<BaseTween>();
        readonly bool sequence;
        readonly Timeline parent;
        Timeline current;

        Timeline(bool sequence, Timeline parent)
        {
            this.sequence = sequence;
            this.parent = parent;
            current = this;
        }

        public static Timeline createSequence() => new Timeline(true, null);
        public static Timeline createParallel() => new Timeline(false, null);
        public Timeline beginSequence() => begin(true);
        public Timeline beginParallel() => begin(false);

        Timeline begin(bool sequence)
        {
            var child = new Timeline(sequence, current);
            current.children.Add(child);
            current = child;
            return this;
        }

        public Timeline push(Tween tween) { current.children.Add(tween); return this; }
        public Timeline end() { current = current.parent; return this; }

        internal override float Duration
        {
            get
            {
                float d = 0;
                foreach (var c in children)
                    d = sequence ? d + c.Full : MathF.Max(d, c.Full);
                return d;
            }
        }

        internal override bool Holds(object target) => children.Exists(c => c.Holds(target));

        internal override void Render(float local)
        {
            float offset = 0;
            foreach (var c in children)
            {
                c.Seek(local - offset);
                if (sequence)
                    offset += c.Full;
            }
        }
    }

    public sealed class TweenManager
    {
        internal readonly List<BaseTween> tweens = new List<BaseTween>();

        /// <summary>
        /// Advances every started tween and timeline and drops the finished and killed ones.
        /// Callbacks may start or kill tweens meanwhile: new ones first move on the next update.
        /// </summary>
        public void update(float delta)
        {
            foreach (var t in tweens.ToArray())
                if (!t.dead && t.Seek(t.clock += delta))
                    t.dead = true;
            tweens.RemoveAll(t => t.dead);
        }

        /// <summary>Stops every tween of the target, and every timeline holding one, where it is.</summary>
        public void killTarget(object target)
        {
            foreach (var t in tweens)
                if (t.Holds(target))
                    t.dead = true;
        }
    }
}
