// Stand-in for DOTween (DG.Tweening): the DO* shortcuts on Unity objects. Each tween has the object as
// its target, so DOTween.Kill(target) and DOKill find it.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.Kill(target, complete);
        }

        public static int DOComplete(this Component target)
        {
            return DOTween.Complete(target);
        }

        /// <summary>
        /// The snapping flag is ignored here and in the other shortcuts, unlike DOTween, which
        /// rounds the tweened values to whole numbers when it is set.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return DOTween.To(() => target.position, x => target.position = x, endValue, duration).SetTarget(target);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return DOTween.To(() => target.localPosition, x => target.localPosition = x, endValue, duration).SetTarget(target);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return DOTween.To(() => target.localPosition, x => target.localPosition = new Vector3(target.localPosition.x, x.y, target.localPosition.z), new Vector3(0f, endValue, 0f), duration).SetTarget(target);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.To(() => target.localScale, x => target.localScale = x, endValue, duration).SetTarget(target);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOScaleX(this Transform target, float endValue, float duration)
        {
            return DOTween.To(() => target.localScale.x, x => target.localScale = new Vector3(x, target.localScale.y, target.localScale.z), endValue, duration).SetTarget(target);
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Rotate(target, endValue, duration, mode, false);
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Rotate(target, endValue, duration, mode, true);
        }

        private static Tweener Rotate(Transform target, Vector3 endValue, float duration, RotateMode mode, bool local)
        {
            Quaternion start = Quaternion.identity;
            var tweener = (TweenerCore<float>)DOTween.To(p =>
            {
                Quaternion rotation;
                if (mode == RotateMode.WorldAxisAdd)
                {
                    rotation = Quaternion.Euler(endValue * p) * start;
                }
                else if (mode == RotateMode.LocalAxisAdd)
                {
                    rotation = start * Quaternion.Euler(endValue * p);
                }
                else
                {
                    // Fast and FastBeyond360 both blend Euler angles straight from start to end
                    // here, unlike DOTween, where Fast takes the shortest way round.
                    rotation = Quaternion.Euler(start.eulerAngles + (endValue - start.eulerAngles) * p);
                }
                if (local)
                {
                    target.localRotation = rotation;
                }
                else
                {
                    target.rotation = rotation;
                }
            }, 0f, 1f, duration);
            tweener.startup = () => start = local ? target.localRotation : target.rotation;
            return tweener.SetTarget(target);
        }

        /// <summary>
        /// Elasticity is ignored here, unlike DOTween, where it sets how far the scale swings past
        /// its start when it bounces back.
        /// </summary>
        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
        {
            Vector3 start = Vector3.zero;
            var tweener = (TweenerCore<float>)DOTween.To(p =>
            {
                float wave = p >= 1f ? 0f : Mathf.Sin(p * Mathf.PI * (vibrato + 1)) * (1f - p);
                target.localScale = start + punch * wave;
            }, 0f, 1f, duration);
            tweener.startup = () => start = target.localScale;
            return tweener.SetTarget(target);
        }

        public static Tweener DOShakePosition(this Transform target, float duration, float strength = 1f, int vibrato = 10, float randomness = 90f, bool snapping = false, bool fadeOut = true)
        {
            return target.DOShakePosition(duration, new Vector3(strength, strength, strength), vibrato, randomness, snapping, fadeOut);
        }

        public static Tweener DOShakePosition(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90f, bool snapping = false, bool fadeOut = true)
        {
            Vector3 start = Vector3.zero;
            var tweener = (TweenerCore<float>)DOTween.To(p => target.localPosition = start + Shake(strength, p, vibrato, fadeOut), 0f, 1f, duration);
            tweener.startup = () => start = target.localPosition;
            return tweener.SetTarget(target);
        }

        public static Tweener DOShakeRotation(this Transform target, float duration, float strength = 90f, int vibrato = 10, float randomness = 90f, bool fadeOut = true)
        {
            return target.DOShakeRotation(duration, new Vector3(strength, strength, strength), vibrato, randomness, fadeOut);
        }

        public static Tweener DOShakeRotation(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90f, bool fadeOut = true)
        {
            Quaternion start = Quaternion.identity;
            var tweener = (TweenerCore<float>)DOTween.To(p => target.localRotation = start * Quaternion.Euler(Shake(strength, p, vibrato, fadeOut)), 0f, 1f, duration);
            tweener.startup = () => start = target.localRotation;
            return tweener.SetTarget(target);
        }

        /// <summary>
        /// Randomness is ignored, so the shake is a fixed sine pattern here, unlike DOTween, which
        /// picks random shake directions.
        /// </summary>
        private static Vector3 Shake(Vector3 strength, float p, int vibrato, bool fadeOut)
        {
            if (p >= 1f)
            {
                return Vector3.zero;
            }
            float amount = fadeOut ? 1f - p : 1f;
            float phase = p * Mathf.PI * 2f * vibrato;
            return new Vector3(strength.x * Mathf.Sin(phase), strength.y * Mathf.Sin(phase * 1.3f), strength.z * Mathf.Cos(phase)) * amount;
        }

        /// <summary>
        /// The path type is ignored, so CatmullRom also moves in straight segments here, unlike
        /// DOTween, which curves through the points.
        /// </summary>
        public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear)
        {
            Vector3[] points = path;
            var tweener = (TweenerCore<float>)DOTween.To(p => target.position = PointOnPath(points, p), 0f, 1f, duration);
            return tweener.SetTarget(target);
        }

        private static Vector3 PointOnPath(Vector3[] points, float p)
        {
            float total = 0f;
            for (int i = 1; i < points.Length; i++)
            {
                total += (points[i] - points[i - 1]).magnitude;
            }
            float distance = Mathf.Clamp01(p) * total;
            for (int i = 1; i < points.Length; i++)
            {
                float segment = (points[i] - points[i - 1]).magnitude;
                if (distance <= segment && segment > 0f)
                {
                    return points[i - 1] + (points[i] - points[i - 1]) * (distance / segment);
                }
                distance -= segment;
            }
            return points[points.Length - 1];
        }

        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            return DOTween.To(() => target.anchoredPosition, x => target.anchoredPosition = x, endValue, duration).SetTarget(target);
        }

        public static Tweener DOSizeDelta(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            return DOTween.To(() => target.sizeDelta, x => target.sizeDelta = x, endValue, duration).SetTarget(target);
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return DOTween.To(() => target.alpha, x => target.alpha = x, endValue, duration).SetTarget(target);
        }

        public static Tweener DOFade(this AudioSource target, float endValue, float duration)
        {
            return DOTween.To(() => target.volume, x => target.volume = x, Mathf.Clamp01(endValue), duration).SetTarget(target);
        }

        public static Tweener DOColor(this Material target, Color endValue, string property, float duration)
        {
            return DOTween.To(() => target.GetColor(property), x => target.SetColor(property, x), endValue, duration).SetTarget(target);
        }

        public static Tweener DOFloat(this Material target, float endValue, string property, float duration)
        {
            return DOTween.To(() => target.GetFloat(property), x => target.SetFloat(property, x), endValue, duration).SetTarget(target);
        }

        public static Tweener DOVector(this Material target, Vector4 endValue, string property, float duration)
        {
            return DOTween.To(() => target.GetVector(property), x => target.SetVector(property, x), endValue, duration).SetTarget(target);
        }
    }
}
