// Stand-in for DOTween (DG.Tweening): a plain working replacement with only the members that the
// game's scripts call. Each tween changes its target frame by frame, linearly, over its duration of
// game time, stepped by the frame loop of Host.cs, and calls its OnComplete at the end.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum RotateMode { Fast, LocalAxisAdd }

    public enum PathType { CatmullRom }

    public enum PathMode { Full3D }

    public class Tween
    {
        internal object target;
        internal float duration, elapsed;
        internal Action<float> apply;
        internal TweenCallback onComplete;

        public Tween OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }
    }

    public static class DOTween
    {
        internal static List<Tween> tweens = new List<Tween>();

        internal static Tween To(object target, float duration, Action<float> apply)
        {
            var tween = new Tween { target = target, duration = duration, apply = apply };
            tweens.Add(tween);
            return tween;
        }

        internal static void Step(float deltaTime)
        {
            foreach (Tween tween in tweens.ToList().Where(tweens.Contains))
            {
                tween.elapsed += deltaTime;
                bool done = tween.elapsed >= tween.duration - 1e-4f;
                tween.apply(done ? 1 : tween.elapsed / tween.duration);
                if (done && tweens.Remove(tween))
                {
                    tween.onComplete?.Invoke();
                }
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = target.position;
            return DOTween.To(target, duration, t => target.position = Vector3.Lerp(start, endValue, t));
        }

        /// <summary>
        /// LocalAxisAdd adds the angles to the local rotation; otherwise the rotation turns to them.
        /// </summary>
        public static Tween DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            if (mode == RotateMode.Fast)
            {
                return target.DORotateQuaternion(Quaternion.Euler(endValue), duration);
            }
            Quaternion start = target.localRotation;
            return DOTween.To(target, duration, t => target.localRotation = start * Quaternion.Euler(endValue * t));
        }

        public static Tween DORotateQuaternion(this Transform target, Quaternion endValue, float duration)
        {
            Quaternion start = target.rotation;
            return DOTween.To(target, duration, t => target.rotation = Quaternion.Slerp(start, endValue, t));
        }

        public static Tween DOLookAt(this Transform target, Vector3 towards, float duration) =>
            target.DORotateQuaternion(Quaternion.LookRotation(towards - target.position, Vector3.up), duration);

        /// <summary>
        /// A Catmull-Rom curve from the local position through each point, an equal share of the
        /// duration for each stretch.
        /// </summary>
        public static Tween DOLocalPath(this Transform target, Vector3[] path, float duration, PathType pathType, PathMode pathMode, int resolution)
        {
            Vector3[] p = path.Prepend(target.localPosition).ToArray();
            return DOTween.To(target, duration, t =>
            {
                int n = p.Length - 1, i = Math.Min((int)(t * n), n - 1);
                float u = t * n - i;
                Vector3 a = p[Math.Max(i - 1, 0)], b = p[i], c = p[i + 1], d = p[Math.Min(i + 2, n)];
                target.localPosition = 0.5f * (2 * b + (c - a) * u + (2 * a - 5 * b + 4 * c - d) * (u * u) + (3 * b - a - 3 * c + d) * (u * u * u));
            });
        }

        /// <summary>
        /// Stops the target's tweens without completing them.
        /// </summary>
        public static int DOKill(this Component target) => DOTween.tweens.RemoveAll(tween => tween.target == target);

        public static Tween DOAnchorPos(this RectTransform target, Vector2 endValue, float duration)
        {
            Vector2 start = target.anchoredPosition;
            return DOTween.To(target, duration, t => target.anchoredPosition = Vector2.Lerp(start, endValue, t));
        }

        public static Tween DOFade(this CanvasGroup target, float endValue, float duration)
        {
            float start = target.alpha;
            return DOTween.To(target, duration, t => target.alpha = start + (endValue - start) * t);
        }
    }
}
