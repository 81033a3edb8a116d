// Stand-in for DOTween (DG.Tweening): a small working tween engine for the Transform shortcuts the
// scripts use. A hidden object kept across scenes advances every tween once a frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Only five of DOTween's eases exist here.
    /// </summary>
    public enum Ease { Linear, OutQuad, OutElastic, OutBounce, InOutCirc }

    public enum LoopType { Restart, Yoyo }

    public enum RotateMode { Fast, FastBeyond360 }

    public delegate void TweenCallback();

    public class Tweener
    {
        internal Transform target;
        internal Action<float> apply;
        internal float duration;
        internal float elapsed;
        internal int loops = 1;
        internal int loopsDone;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal bool unscaled;
        internal TweenCallback onComplete;

        public Tweener SetEase(Ease ease)
        {
            this.ease = ease;
            return this;
        }

        /// <summary>-1 repeats forever.</summary>
        public Tweener SetLoops(int loops, LoopType loopType = LoopType.Restart)
        {
            this.loops = loops;
            this.loopType = loopType;
            return this;
        }

        /// <summary>True runs on unscaled time, so the tween goes on while the game is paused.</summary>
        public Tweener SetUpdate(bool isIndependentUpdate)
        {
            unscaled = isIndependentUpdate;
            return this;
        }

        public Tweener OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }

        /// <summary>Returns false once the tween is over.</summary>
        internal bool Advance()
        {
            if (target == null) return false;
            elapsed += unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
            while (elapsed >= duration)
            {
                loopsDone++;
                if (loops >= 0 && loopsDone >= Math.Max(loops, 1))
                {
                    apply(loopType == LoopType.Yoyo && loopsDone % 2 == 0 ? 0 : 1);
                    onComplete?.Invoke();
                    return false;
                }
                elapsed -= duration;
                if (duration <= 0) return true;
            }
            float p = elapsed / duration;
            if (loopType == LoopType.Yoyo && loopsDone % 2 == 1) p = 1 - p;
            apply(Eased(p));
            return true;
        }

        float Eased(float p)
        {
            switch (ease)
            {
                case Ease.Linear:
                    return p;
                case Ease.OutElastic:
                    return p <= 0 || p >= 1 ? p : (float)(Math.Pow(2, -10 * p) * Math.Sin((p - 0.075) * 2 * Math.PI / 0.3) + 1);
                case Ease.OutBounce:
                    if (p < 1 / 2.75f) return 7.5625f * p * p;
                    if (p < 2 / 2.75f) return 7.5625f * (p -= 1.5f / 2.75f) * p + 0.75f;
                    if (p < 2.5f / 2.75f) return 7.5625f * (p -= 2.25f / 2.75f) * p + 0.9375f;
                    return 7.5625f * (p -= 2.625f / 2.75f) * p + 0.984375f;
                case Ease.InOutCirc:
                    return p < 0.5f ? (1 - (float)Math.Sqrt(1 - 4 * p * p)) / 2 : ((float)Math.Sqrt(1 - (2 - 2 * p) * (2 - 2 * p)) + 1) / 2;
                default:
                    return -p * (p - 2);
            }
        }
    }

    /// <summary>The hidden driver of all tweens.</summary>
    public class DOTweenComponent : MonoBehaviour
    {
        static readonly List<Tweener> tweens = new List<Tweener>();
        static DOTweenComponent driver;

        internal static Tweener Add(Transform target, float duration, Action<float> apply)
        {
            if (driver == null)
            {
                GameObject go = new GameObject("[DOTween]");
                DontDestroyOnLoad(go);
                driver = go.AddComponent<DOTweenComponent>();
            }
            Tweener t = new Tweener { target = target, duration = duration, apply = apply };
            tweens.Add(t);
            return t;
        }

        void Update()
        {
            foreach (Tweener t in tweens.ToArray())
            {
                bool alive;
                try
                {
                    alive = t.Advance();
                }
                catch (Exception e)
                {
                    Debug.Log("[error] tween: " + e.GetType().Name + ": " + e.Message);
                    alive = false;
                }
                if (!alive) tweens.Remove(t);
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration)
        {
            Vector3 start = t.position;
            return DOTweenComponent.Add(t, duration, p => t.position = Vector3.Lerp(start, endValue, p));
        }

        public static Tweener DOMoveX(this Transform t, float endValue, float duration)
        {
            float start = t.position.x;
            return DOTweenComponent.Add(t, duration, p => t.position = new Vector3(start + (endValue - start) * p, t.position.y, t.position.z));
        }

        public static Tweener DOMoveY(this Transform t, float endValue, float duration)
        {
            float start = t.position.y;
            return DOTweenComponent.Add(t, duration, p => t.position = new Vector3(t.position.x, start + (endValue - start) * p, t.position.z));
        }

        public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration)
        {
            float start = t.localPosition.y;
            return DOTweenComponent.Add(t, duration, p => t.localPosition = new Vector3(t.localPosition.x, start + (endValue - start) * p, t.localPosition.z));
        }

        public static Tweener DOScale(this Transform t, float endValue, float duration)
        {
            Vector3 start = t.localScale;
            return DOTweenComponent.Add(t, duration, p => t.localScale = Vector3.Lerp(start, new Vector3(endValue, endValue, endValue), p));
        }

        /// <summary>Turns through the angles between, so -360 is one full turn.</summary>
        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            // The mode is ignored and the Euler angles are lerped, so even Fast turns through
            // every angle in between. DOTween's Fast mode takes the shortest way, and only
            // FastBeyond360 goes past a full turn.
            Vector3 start = t.rotation.eulerAngles;
            return DOTweenComponent.Add(t, duration, p => t.rotation = Quaternion.Euler(Vector3.Lerp(start, endValue, p)));
        }
    }
}
