// Stand-in for DOTween (DG.Tweening, DG.Tweening.Core): tweens advanced each frame by a hidden
// MonoBehaviour, as the real library does; To (float, Color), DOScale, DOLocalMove, three eases,
// loops (-1 endless, Yoyo), SetAutoKill and Kill.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening
{
    using DG.Tweening.Core;

    public enum Ease { Linear, InOutQuad, OutQuint }

    public enum LoopType { Restart, Yoyo }

    public class Tween
    {
        internal Action begin;
        internal Action<float> apply;
        internal float duration, elapsed;
        internal bool killed, started;
        int loops = 1, loopsDone;
        bool yoyo, autoKill = true;
        /// <summary>
        /// New tweens default to Linear here, while DOTween's default ease is OutQuad.
        /// </summary>
        Ease ease = Ease.Linear;

        public Tween SetEase(Ease e) { ease = e; return this; }
        public Tween SetLoops(int loops, LoopType loopType) { this.loops = loops; yoyo = loopType == LoopType.Yoyo; return this; }
        public Tween SetAutoKill(bool autoKillOnCompletion) { autoKill = autoKillOnCompletion; return this; }

        /// <summary>
        /// The complete argument is ignored, so the tween simply stops where it is. In DOTween,
        /// complete true first sets the end value.
        /// </summary>
        public void Kill(bool complete = false)
        {
            killed = true;
        }

        // Moves the tween on; false once it is over.
        internal bool Advance(float dt)
        {
            if (killed) return false;
            if (!started)
            {
                started = true;
                begin();
            }
            elapsed += dt;
            while (elapsed >= duration)
            {
                if (loops >= 0 && loopsDone + 1 >= loops)
                {
                    apply(Eased(yoyo && loopsDone % 2 == 1 ? 0 : 1));
                    killed = autoKill;
                    return false;
                }
                elapsed -= duration;
                loopsDone++;
            }
            float p = elapsed / duration;
            apply(Eased(yoyo && loopsDone % 2 == 1 ? 1 - p : p));
            return true;
        }

        float Eased(float t)
        {
            switch (ease)
            {
                case Ease.InOutQuad: return t < 0.5f ? 2 * t * t : 1 - (2 - 2 * t) * (2 - 2 * t) / 2;
                case Ease.OutQuint: return 1 - (float)Math.Pow(1 - t, 5);
                default: return t;
            }
        }
    }

    // The hidden object that moves every tween each frame.
    class DOTweenComponent : MonoBehaviour
    {
        static DOTweenComponent instance;
        List<Tween> tweens = new List<Tween>();

        internal static Tween Add(Tween t)
        {
            if (instance == null)
            {
                var go = new GameObject("[DOTween]");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<DOTweenComponent>();
            }
            instance.tweens.Add(t);
            return t;
        }

        void Update()
        {
            foreach (var t in tweens.ToArray()) if (!t.Advance(Time.deltaTime)) tweens.Remove(t);
        }
    }

    public static class DOTween
    {
        public static Tween To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return To(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t);
        }

        public static Tween To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
        {
            return To(getter, setter, endValue, duration, (a, b, t) => new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t));
        }

        /// <summary>
        /// The Vector3 overload is internal here, unlike DOTween, where it is public.
        /// </summary>
        internal static Tween To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return To(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t);
        }

        // The start value is read when the tween starts; lerp moves it towards endValue.
        static Tween To<T>(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp)
        {
            T from = default;
            return DOTweenComponent.Add(new Tween { duration = duration, begin = () => from = getter(), apply = t => setter(lerp(from, endValue, t)) });
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.To(() => target.localScale, v => target.localScale = v, endValue, duration);
        }

        public static Tween DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.To(() => target.localPosition, v => target.localPosition = v, endValue, duration);
        }
    }
}
