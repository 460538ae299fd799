// Small working replacement for DOTween (DG.Tweening): tweens advance with the engine loop, move their values over
// time with the ease set on them, and fire OnUpdate and OnComplete; DOJump arcs, loops, timeScale-independent
// updates, Pause/Play/Kill and PauseAll/PlayAll, as the scripts call them. A tween whose target object is destroyed
// is dropped, and an exception in a callback kills that tween only (DOTween's safe mode).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
    public enum Ease { Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic, InQuart, OutQuart, InOutQuart, InBack, OutBack, InOutBack }
    public enum LoopType { Restart, Yoyo, Incremental }
    public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }

    public abstract class Tween
    {
        internal float duration, elapsed;
        internal Ease ease = Ease.OutQuad;
        internal int loops = 1, completedLoops;
        internal LoopType loopType;
        internal bool independent, playing = true, started, killed, completed;
        internal TweenCallback onComplete, onUpdate;
        internal UnityEngine.Object target;
        internal bool hasTarget;

        protected Tween() { DOTween.Add(this); }
        internal abstract void Startup();
        internal abstract void Apply(float eased);

        public Tween OnComplete(TweenCallback action) { onComplete = action; return this; }
        public Tween OnUpdate(TweenCallback action) { onUpdate = action; return this; }
        public Tween SetEase(Ease e) { ease = e; return this; }
        public Tween SetLoops(int n, LoopType t = LoopType.Restart) { loops = n; loopType = t; return this; }
        public Tween SetUpdate(bool isIndependentUpdate) { independent = isIndependentUpdate; return this; }
        public void Kill(bool complete = false)
        {
            if (killed) return;
            if (complete && !completed) { if (!started) Start(); Apply(Ease01(1)); Finish(); }
            killed = true;
        }
        public Tween Pause() { playing = false; return this; }
        public Tween Play() { playing = true; return this; }

        void Start() { started = true; Startup(); }
        void Finish()
        {
            completed = true; killed = true;
            var c = onComplete; c?.Invoke();
        }
        float Ease01(float t) => DOTween.Evaluate(ease, t);

        internal void Tick(float dt, float udt)
        {
            if (killed || !playing) return;
            if (hasTarget && target == null) { killed = true; return; }
            float step = independent ? udt : dt;
            try
            {
                if (!started) Start();
                elapsed += step;
                if (duration <= 0 || elapsed >= duration)
                {
                    completedLoops++;
                    if (loops < 0 || completedLoops < loops)
                    {
                        elapsed = duration > 0 ? elapsed % duration : 0;
                        Apply(Ease01(LoopPos(1)));
                        if (loopType == LoopType.Yoyo) yoyoBack = !yoyoBack;
                        onUpdate?.Invoke();
                        return;
                    }
                    Apply(Ease01(LoopPos(1)));
                    onUpdate?.Invoke();
                    Finish();
                    return;
                }
                Apply(Ease01(LoopPos(elapsed / duration)));
                onUpdate?.Invoke();
            }
            catch (Exception e)
            {
                killed = true;
                Debug.LogException(e);
            }
        }
        bool yoyoBack;
        float LoopPos(float t) => yoyoBack ? 1 - t : t;
    }

    public class Tweener : Tween
    {
        readonly Action startup; readonly Action<float> apply;
        internal Tweener(Action startup, Action<float> apply, float duration) { this.startup = startup; this.apply = apply; this.duration = duration; }
        internal override void Startup() => startup?.Invoke();
        internal override void Apply(float t) => apply(t);
        public new Tweener OnComplete(TweenCallback action) { base.OnComplete(action); return this; }
        public new Tweener OnUpdate(TweenCallback action) { base.OnUpdate(action); return this; }
        public new Tweener SetEase(Ease e) { base.SetEase(e); return this; }
        public new Tweener SetLoops(int n, LoopType t = LoopType.Restart) { base.SetLoops(n, t); return this; }
        public new Tweener SetUpdate(bool b) { base.SetUpdate(b); return this; }
    }

    /// <summary>Here a Sequence is what DOJump returns: a single timed tween of its own.</summary>
    public class Sequence : Tween
    {
        readonly Action startup; readonly Action<float> apply;
        internal Sequence(Action startup, Action<float> apply, float duration) { this.startup = startup; this.apply = apply; this.duration = duration; ease = Ease.Linear; }
        internal override void Startup() => startup?.Invoke();
        internal override void Apply(float t) => apply(t);
        public new Sequence OnComplete(TweenCallback action) { base.OnComplete(action); return this; }
        public new Sequence OnUpdate(TweenCallback action) { base.OnUpdate(action); return this; }
        public new Sequence SetEase(Ease e) { base.SetEase(e); return this; }
        public new Sequence Pause() { base.Pause(); return this; }
        public new Sequence Play() { base.Play(); return this; }
    }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static DOTween()
        {
            EngineHost.tweenTick += (dt, udt) =>
            {
                foreach (var t in tweens.ToList()) t.Tick(dt, udt);
                tweens.RemoveAll(t => t.killed);
            };
            EngineHost.resetHooks += () => tweens.Clear();
        }
        internal static void Add(Tween t) => tweens.Add(t);

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            float from = 0;
            return new Tweener(() => from = getter(), t => setter(from + (endValue - from) * t), duration);
        }
        public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            int from = 0;
            return new Tweener(() => from = getter(), t => setter((int)Math.Round(from + (endValue - from) * t)), duration);
        }
        public static int PauseAll() { int n = 0; foreach (var t in tweens) if (!t.killed && t.playing) { t.playing = false; n++; } return n; }
        public static int PlayAll() { int n = 0; foreach (var t in tweens) if (!t.killed && !t.playing) { t.playing = true; n++; } return n; }

        internal static float Evaluate(Ease e, float t)
        {
            const float s = 1.70158f;
            switch (e)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return 1 - (float)Math.Cos(t * Math.PI / 2);
                case Ease.OutSine: return (float)Math.Sin(t * Math.PI / 2);
                case Ease.InOutSine: return -((float)Math.Cos(Math.PI * t) - 1) / 2;
                case Ease.InQuad: return t * t;
                case Ease.InOutQuad: return t < 0.5f ? 2 * t * t : 1 - (float)Math.Pow(-2 * t + 2, 2) / 2;
                case Ease.InCubic: return t * t * t;
                case Ease.OutCubic: return 1 - (float)Math.Pow(1 - t, 3);
                case Ease.InOutCubic: return t < 0.5f ? 4 * t * t * t : 1 - (float)Math.Pow(-2 * t + 2, 3) / 2;
                case Ease.InQuart: return t * t * t * t;
                case Ease.OutQuart: return 1 - (float)Math.Pow(1 - t, 4);
                case Ease.InOutQuart: return t < 0.5f ? 8 * t * t * t * t : 1 - (float)Math.Pow(-2 * t + 2, 4) / 2;
                case Ease.InBack: return (s + 1) * t * t * t - s * t * t;
                case Ease.OutBack: return 1 + (s + 1) * (float)Math.Pow(t - 1, 3) + s * (float)Math.Pow(t - 1, 2);
                case Ease.InOutBack: return t < 0.5f ? (float)(Math.Pow(2 * t, 2) * ((s * 1.525f + 1) * 2 * t - s * 1.525f)) / 2 : (float)(Math.Pow(2 * t - 2, 2) * ((s * 1.525f + 1) * (t * 2 - 2) + s * 1.525f) + 2) / 2;
                default: return 1 - (1 - t) * (1 - t); // OutQuad, DOTween's default
            }
        }

        internal static T On<T>(T tween, UnityEngine.Object target) where T : Tween { tween.target = target; tween.hasTarget = true; return tween; }
    }

    public static class ShortcutExtensions
    {
        static Tweener V3(Transform t, Func<Vector3> get, Action<Vector3> set, Vector3 end, float d)
        {
            Vector3 from = default;
            return DOTween.On(new Tweener(() => from = get(), k => set(Vector3.LerpUnclamped(from, end, k)), d), t);
        }
        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration, bool snapping = false) => V3(t, () => t.position, v => t.position = v, endValue, duration);
        public static Tweener DOMoveX(this Transform t, float endValue, float duration, bool snapping = false)
        { float from = 0; return DOTween.On(new Tweener(() => from = t.position.x, k => { var p = t.position; p.x = from + (endValue - from) * k; t.position = p; }, duration), t); }
        public static Tweener DOMoveY(this Transform t, float endValue, float duration, bool snapping = false)
        { float from = 0; return DOTween.On(new Tweener(() => from = t.position.y, k => { var p = t.position; p.y = from + (endValue - from) * k; t.position = p; }, duration), t); }
        public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration, bool snapping = false) => V3(t, () => t.localPosition, v => t.localPosition = v, endValue, duration);
        public static Tweener DOLocalMoveX(this Transform t, float endValue, float duration, bool snapping = false)
        { float from = 0; return DOTween.On(new Tweener(() => from = t.localPosition.x, k => { var p = t.localPosition; p.x = from + (endValue - from) * k; t.localPosition = p; }, duration), t); }
        public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration, bool snapping = false)
        { float from = 0; return DOTween.On(new Tweener(() => from = t.localPosition.y, k => { var p = t.localPosition; p.y = from + (endValue - from) * k; t.localPosition = p; }, duration), t); }
        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration) => V3(t, () => t.localScale, v => t.localScale = v, endValue, duration);
        public static Tweener DOScale(this Transform t, float endValue, float duration) => t.DOScale(new Vector3(endValue, endValue, endValue), duration);
        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) => V3(t, () => t.eulerAngles, v => t.eulerAngles = v, endValue, duration);
        public static Tweener DOLocalRotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) => V3(t, () => t.localEulerAngles, v => t.localEulerAngles = v, endValue, duration);
        public static Tweener DOPunchRotation(this Transform t, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1)
        { Quaternion from = default; return DOTween.On(new Tweener(() => from = t.localRotation, k => t.localRotation = k >= 1 ? from : from * Quaternion.Euler(punch * (float)Math.Sin(k * Math.PI * vibrato) * (1 - k)), duration) { ease = Ease.Linear }, t); }
        public static Tweener DOShakeScale(this Transform t, float duration, float strength = 1, int vibrato = 10, float randomness = 90, bool fadeOut = true)
        { Vector3 from = default; return DOTween.On(new Tweener(() => from = t.localScale, k => t.localScale = k >= 1 ? from : from * (1 + strength * 0.1f * (float)Math.Sin(k * Math.PI * vibrato) * (1 - k)), duration) { ease = Ease.Linear }, t); }
        public static Sequence DOJump(this Transform t, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
        {
            Vector3 from = default;
            numJumps = Math.Max(1, numJumps);
            return DOTween.On(new Sequence(() => from = t.position, k =>
            {
                var p = Vector3.LerpUnclamped(from, endValue, k);
                float f = k * numJumps; f -= (float)Math.Floor(f); if (k >= 1) f = 0;
                p.y += jumpPower * 4 * f * (1 - f);
                t.position = p;
            }, duration), t);
        }
        public static Tweener DOColor(this Material m, Color endValue, float duration) => m.DOColor(endValue, "_Color", duration);
        public static Tweener DOColor(this Material m, Color endValue, string property, float duration)
        { Color from = default; return DOTween.On(new Tweener(() => from = m.color, k => m.color = Color.Lerp(from, endValue, k), duration), m); }
        public static Tweener DOFade(this AudioSource a, float endValue, float duration)
        { float from = 0; return DOTween.On(new Tweener(() => from = a.volume, k => a.volume = from + (endValue - from) * k, duration), a); }
    }

    public static class DOTweenModuleUI
    {
        public static Tweener DOFade(this Graphic g, float endValue, float duration)
        { float from = 0; return DOTween.On(new Tweener(() => from = g.color.a, k => { var c = g.color; c.a = from + (endValue - from) * k; g.color = c; }, duration), g); }
    }
    public static class DOTweenModuleSprite
    {
        public static Tweener DOFade(this SpriteRenderer s, float endValue, float duration)
        { float from = 0; return DOTween.On(new Tweener(() => from = s.color.a, k => { var c = s.color; c.a = from + (endValue - from) * k; s.color = c; }, duration), s); }
        public static Tweener DOColor(this SpriteRenderer s, Color endValue, float duration)
        { Color from = default; return DOTween.On(new Tweener(() => from = s.color, k => s.color = Color.Lerp(from, endValue, k), duration), s); }
    }
}
