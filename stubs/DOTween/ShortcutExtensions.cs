// Stand-in for DOTween's shortcuts: tweens on Transform, RectTransform and Image properties.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return TweenManager.To(target, duration, () =>
            {
                Vector3 from = target.localScale;
                return v => target.localScale = Vector3.LerpUnclamped(from, endValue, v);
            });
        }

        public static Tweener DOScaleX(this Transform target, float endValue, float duration)
        {
            return TweenManager.To(target, duration, () =>
            {
                float from = target.localScale.x;
                return v =>
                {
                    Vector3 s = target.localScale;
                    s.x = Lerp(from, endValue, v);
                    target.localScale = s;
                };
            });
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            return TweenManager.To(target, duration, () =>
            {
                float from = target.localScale.y;
                return v =>
                {
                    Vector3 s = target.localScale;
                    s.y = Lerp(from, endValue, v);
                    target.localScale = s;
                };
            });
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return TweenManager.To(target, duration, () =>
            {
                Vector3 from = target.localEulerAngles;
                Vector3 to = EndAngles(from, endValue, mode);
                return v => target.localRotation = Quaternion.Euler(Vector3.LerpUnclamped(from, to, v));
            });
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return TweenManager.To(target, duration, () =>
            {
                Vector3 from = target.eulerAngles;
                Vector3 to = EndAngles(from, endValue, mode);
                return v => target.rotation = Quaternion.Euler(Vector3.LerpUnclamped(from, to, v));
            });
        }

        public static Tweener DOLocalRotateQuaternion(this Transform target, Quaternion endValue, float duration)
        {
            return TweenManager.To(target, duration, () =>
            {
                Quaternion from = target.localRotation;
                return v => target.localRotation = Quaternion.Slerp(from, endValue, v);
            });
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return TweenManager.To(target, duration, () =>
            {
                Vector3 from = target.localPosition;
                return v => target.localPosition = Vector3.LerpUnclamped(from, endValue, v);
            });
        }

        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration, bool snapping = false)
        {
            return TweenManager.To(target, duration, () =>
            {
                float from = target.anchoredPosition.x;
                return v =>
                {
                    Vector2 p = target.anchoredPosition;
                    p.x = Lerp(from, endValue, v);
                    target.anchoredPosition = p;
                };
            });
        }

        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration, bool snapping = false)
        {
            return TweenManager.To(target, duration, () =>
            {
                float from = target.anchoredPosition.y;
                return v =>
                {
                    Vector2 p = target.anchoredPosition;
                    p.y = Lerp(from, endValue, v);
                    target.anchoredPosition = p;
                };
            });
        }

        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            return TweenManager.To(target, duration, () =>
            {
                float from = target.color.a;
                return v =>
                {
                    Color c = target.color;
                    c.a = Lerp(from, endValue, v);
                    target.color = c;
                };
            });
        }

        static float Lerp(float from, float to, float v)
        {
            return from + (to - from) * v;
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
