// Stand-in for DOTween's shortcuts: tweens on Transform, RectTransform and Image properties.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return To(target, duration, () => target.localScale, (from, v) => Vector3.LerpUnclamped(from, endValue, v), s => target.localScale = s);
        }

        public static Tweener DOScaleX(this Transform target, float endValue, float duration)
        {
            return To(target, duration, () => target.localScale.x, (from, v) => Mathf.LerpUnclamped(from, endValue, v), x => target.localScale = new Vector3(x, target.localScale.y, target.localScale.z));
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            return To(target, duration, () => target.localScale.y, (from, v) => Mathf.LerpUnclamped(from, endValue, v), y => target.localScale = new Vector3(target.localScale.x, y, target.localScale.z));
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return To(target, duration, () => target.localEulerAngles, (from, v) => Vector3.LerpUnclamped(from, EndAngles(from, endValue, mode), v), e => target.localRotation = Quaternion.Euler(e));
        }

        /// <summary>
        /// There is no RotateMode parameter, so this always turns each axis the short way;
        /// DOTween's DORotate takes a mode.
        /// </summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            return To(target, duration, () => target.eulerAngles, (from, v) => Vector3.LerpUnclamped(from, EndAngles(from, endValue, RotateMode.Fast), v), e => target.rotation = Quaternion.Euler(e));
        }

        public static Tweener DOLocalRotateQuaternion(this Transform target, Quaternion endValue, float duration)
        {
            return To(target, duration, () => target.localRotation, (from, v) => Quaternion.Slerp(from, endValue, v), q => target.localRotation = q);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return To(target, duration, () => target.localPosition, (from, v) => Vector3.LerpUnclamped(from, endValue, v), p => target.localPosition = p);
        }

        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration)
        {
            return To(target, duration, () => target.anchoredPosition.x, (from, v) => Mathf.LerpUnclamped(from, endValue, v), x => target.anchoredPosition = new Vector2(x, target.anchoredPosition.y));
        }

        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration)
        {
            return To(target, duration, () => target.anchoredPosition.y, (from, v) => Mathf.LerpUnclamped(from, endValue, v), y => target.anchoredPosition = new Vector2(target.anchoredPosition.x, y));
        }

        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            return To(target, duration, () => target.color.a, (from, v) => Mathf.LerpUnclamped(from, endValue, v), a => target.color = new Color(target.color.r, target.color.g, target.color.b, a));
        }

        /// <summary>A tween that reads its start value when it starts, then sets at(start, eased fraction) each step.</summary>
        static Tweener To<T>(object target, float duration, Func<T> get, Func<T, float, T> at, Action<T> set)
        {
            return TweenManager.To(target, duration, () =>
            {
                T from = get();
                return v => set(at(from, v));
            });
        }

        /// <summary>Fast turns each axis the short way; FastBeyond360 goes to the angles as given.</summary>
        static Vector3 EndAngles(Vector3 from, Vector3 endValue, RotateMode mode)
        {
            if (mode == RotateMode.FastBeyond360)
            {
                return endValue;
            }
            return new Vector3(from.x + Mathf.DeltaAngle(from.x, endValue.x), from.y + Mathf.DeltaAngle(from.y, endValue.y), from.z + Mathf.DeltaAngle(from.z, endValue.z));
        }
    }
}
