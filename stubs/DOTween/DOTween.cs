// Stand-in for DOTween (DG.Tweening, DG.Tweening.Core): a small tween engine driven by the engine
// stand-in's frame loop (StandIn.Player.OnFrame). A tween reads its start value when it starts (after
// its delay), sets the eased value of elapsed/duration each frame, reaches its end value after its
// duration and then runs its callbacks; loops, sequences, autokill and safe mode (a tween whose target
// was destroyed is dropped) as in DOTween. Only the members the game calls.
using System;
using System.Collections.Generic;
using StandIn;
using UnityEngine;
using Object = UnityEngine.Object;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening
{
    using DG.Tweening.Core;

    public delegate void TweenCallback();

    /// <summary>Unset means DOTween's default ease, OutQuad.</summary>
    public enum Ease { Unset, Linear, OutQuad, OutBack }

    public enum LoopType { Restart, Yoyo }

    public abstract class Tween
    {
        public TweenCallback onComplete, onKill, onStepComplete;
        internal object target;
        internal float duration, delay, delayElapsed, position;
        internal int loops = 1, completedLoops;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal bool autoKill = true, playing = true, active = true, started, complete;

        internal abstract void Startup();
        /// <summary>Sets the value at that eased share (0..1) of the tween.</summary>
        internal abstract void Apply(float t);

        /// <summary>The time that the tween takes, its loops included (its delay not).</summary>
        internal float FullDuration => loops < 0 ? float.PositiveInfinity : duration * loops;

        /// <summary>Moves to that time of the tween (delay excluded), running the callbacks it passes.</summary>
        internal void Goto(float time)
        {
            position = time;
            if (!started) { started = true; Startup(); }
            bool done = loops < 0 ? duration <= 0 : time >= duration * loops - 1e-5f;
            int loop = done ? Math.Max(loops, 1) - 1 : (int)(time / duration);
            float p = done ? 1 : time / duration - loop;
            while (completedLoops < loop && active)
            {
                completedLoops++;
                onStepComplete?.Invoke();
            }
            if (!active) return;
            Apply(Evaluate(loopType == LoopType.Yoyo && loop % 2 == 1 ? 1 - p : p));
            if (!done || complete) return;
            complete = true;
            onStepComplete?.Invoke();
            onComplete?.Invoke();
        }

        float Evaluate(float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.OutBack: { const float s = 1.70158f; t -= 1; return t * t * ((s + 1) * t + s) + 1; }
                default: return -t * (t - 2);
            }
        }

        internal void Update(float dt)
        {
            if (delayElapsed < delay)
            {
                delayElapsed += dt;
                if (delayElapsed < delay) return;
                dt = delayElapsed - delay;
            }
            Goto(position + dt);
            if (complete && autoKill) Kill(false);
        }

        internal void Kill(bool completeFirst)
        {
            if (!active) return;
            if (completeFirst && !complete && loops >= 0) Goto(FullDuration);
            if (!active) return;
            active = false;
            DOTween.tweens.Remove(this);
            onKill?.Invoke();
        }
    }

    public class Tweener : Tween
    {
        internal Action startup;
        internal Action<float> apply;
        internal override void Startup() => startup?.Invoke();
        internal override void Apply(float t) => apply(t);
    }

    /// <summary>A timeline of tweens and callbacks, each at its time; its tweens run only through it.</summary>
    public sealed class Sequence : Tween
    {
        readonly List<(float at, Tween tween, TweenCallback callback)> items = new List<(float, Tween, TweenCallback)>();
        float lastTime = -1;

        internal Sequence() { ease = Ease.Linear; }

        internal void Insert(float at, Tween tween, TweenCallback callback)
        {
            if (tween != null)
            {
                DOTween.tweens.Remove(tween);
                duration = Math.Max(duration, at + tween.delay + tween.FullDuration);
            }
            items.Add((at, tween, callback));
        }

        internal override void Startup() { }

        internal override void Apply(float t)
        {
            float time = t * duration;
            if (time < lastTime) lastTime = -1;
            foreach (var (at, tween, callback) in items.ToArray())
            {
                if (!active) return;
                if (tween != null) { if (time >= at + tween.delay) tween.Goto(time - at - tween.delay); }
                else if (time >= at && lastTime < at) callback?.Invoke();
            }
            lastTime = time;
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();

        static DOTween()
        {
            Player.OnFrame += Update;
            Player.OnReset += () =>
            {
                foreach (Tween t in tweens) t.active = false;
                tweens.Clear();
            };
        }

        static void Update()
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (!t.active || !t.playing || t.complete) continue;
                if (t.target is Object o && o == null) { t.active = false; tweens.Remove(t); continue; }
                try { t.Update(Time.deltaTime); }
                catch (Exception ex) { Debug.LogException(ex); }
            }
        }

        internal static Tweener Make(float duration, object target, Action startup, Action<float> apply)
        {
            var t = new Tweener { duration = duration, target = target, startup = startup, apply = apply };
            tweens.Add(t);
            return t;
        }

        internal static Tweener Make<T>(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp, object target)
        {
            T start = default;
            return Make(duration, target, () => start = getter(), f => setter(lerp(start, endValue, f)));
        }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration) =>
            Make(getter, setter, endValue, duration, Mathf.LerpUnclamped, null);

        /// <summary>Tweens a virtual value from startValue to endValue, handing each value to the setter.</summary>
        public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration) =>
            Make(() => startValue, setter, endValue, duration, Mathf.LerpUnclamped, null);

        public static Sequence Sequence()
        {
            var s = new Sequence();
            tweens.Add(s);
            return s;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops < -1 ? -1 : loops == 0 ? 1 : loops;
            t.loopType = loopType;
            return t;
        }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween { t.autoKill = autoKillOnCompletion; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T OnStepComplete<T>(this T t, TweenCallback action) where T : Tween { t.onStepComplete = action; return t; }
        public static Sequence Append(this Sequence s, Tween t) { s.Insert(s.duration, t, null); return s; }
        public static Sequence AppendCallback(this Sequence s, TweenCallback callback) { s.Insert(s.duration, null, callback); return s; }
    }

    public static class TweenExtensions
    {
        public static void Kill(this Tween t, bool complete = false) => t.Kill(complete);
        public static T Pause<T>(this T t) where T : Tween { t.playing = false; return t; }
        public static bool IsPlaying(this Tween t) => t.active && t.playing && !t.complete;
    }
}
