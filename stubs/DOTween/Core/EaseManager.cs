// Stand-in for DOTween (DG.Tweening.Core): computes the eased position (Penner's equations).
using System;
using UnityEngine;

namespace DG.Tweening.Core
{
    public static class EaseManager
    {
        /// <summary>
        /// The back overshoot is fixed at 1.70158 here, and the elastic eases use a fixed period of
        /// 0.3, unlike DOTween, where SetEase can pass the overshoot, amplitude or period to use.
        /// </summary>
        private const float Overshoot = 1.70158f;
        private const float HalfPi = (float)(Math.PI / 2);

        public static float Evaluate(Ease ease, AnimationCurve curve, float t)
        {
            switch (ease)
            {
                case Ease.INTERNAL_Custom:
                    return curve != null ? curve.Evaluate(t) : t;
                case Ease.INTERNAL_Zero:
                    return 1f;
                case Ease.Linear:
                // Every flash ease gives plain linear t in this stub, unlike DOTween, whose flash
                // eases make the value blink back and forth.
                case Ease.Flash:
                case Ease.InFlash:
                case Ease.OutFlash:
                case Ease.InOutFlash:
                    return t;
                case Ease.InSine:
                    return 1f - Mathf.Cos(t * HalfPi);
                case Ease.OutSine:
                    return Mathf.Sin(t * HalfPi);
                case Ease.InOutSine:
                    return -0.5f * (Mathf.Cos(Mathf.PI * t) - 1f);
                case Ease.InQuad:
                    return t * t;
                case Ease.InOutQuad:
                    return t < 0.5f ? 2f * t * t : -0.5f * ((2f * t - 1f) * (2f * t - 3f) - 1f);
                case Ease.InCubic:
                    return t * t * t;
                case Ease.OutCubic:
                    return 1f + Pow(t - 1f, 3);
                case Ease.InOutCubic:
                    return t < 0.5f ? 4f * t * t * t : 1f + 4f * Pow(t - 1f, 3);
                case Ease.InQuart:
                    return Pow(t, 4);
                case Ease.OutQuart:
                    return 1f - Pow(t - 1f, 4);
                case Ease.InOutQuart:
                    return t < 0.5f ? 8f * Pow(t, 4) : 1f - 8f * Pow(t - 1f, 4);
                case Ease.InQuint:
                    return Pow(t, 5);
                case Ease.OutQuint:
                    return 1f + Pow(t - 1f, 5);
                case Ease.InOutQuint:
                    return t < 0.5f ? 16f * Pow(t, 5) : 1f + 16f * Pow(t - 1f, 5);
                case Ease.InExpo:
                    return t <= 0f ? 0f : Mathf.Pow(2f, 10f * (t - 1f));
                case Ease.OutExpo:
                    return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
                case Ease.InOutExpo:
                    if (t <= 0f || t >= 1f) return t <= 0f ? 0f : 1f;
                    return t < 0.5f ? 0.5f * Mathf.Pow(2f, 20f * t - 10f) : 1f - 0.5f * Mathf.Pow(2f, -20f * t + 10f);
                case Ease.InCirc:
                    return 1f - Mathf.Sqrt(1f - t * t);
                case Ease.OutCirc:
                    return Mathf.Sqrt(1f - (t - 1f) * (t - 1f));
                case Ease.InOutCirc:
                    return t < 0.5f ? 0.5f * (1f - Mathf.Sqrt(1f - 4f * t * t)) : 0.5f * (Mathf.Sqrt(1f - (2f * t - 2f) * (2f * t - 2f)) + 1f);
                case Ease.InElastic:
                    if (t <= 0f || t >= 1f) return t <= 0f ? 0f : 1f;
                    return -Mathf.Pow(2f, 10f * (t - 1f)) * Mathf.Sin((t - 1.075f) * (2f * Mathf.PI) / 0.3f);
                case Ease.OutElastic:
                    if (t <= 0f || t >= 1f) return t <= 0f ? 0f : 1f;
                    return Mathf.Pow(2f, -10f * t) * Mathf.Sin((t - 0.075f) * (2f * Mathf.PI) / 0.3f) + 1f;
                case Ease.InOutElastic:
                    if (t <= 0f || t >= 1f) return t <= 0f ? 0f : 1f;
                    return t < 0.5f
                        ? 0.5f * Evaluate(Ease.InElastic, null, 2f * t)
                        : 0.5f + 0.5f * Evaluate(Ease.OutElastic, null, 2f * t - 1f);
                case Ease.InBack:
                    return t * t * ((Overshoot + 1f) * t - Overshoot);
                case Ease.OutBack:
                    return (t - 1f) * (t - 1f) * ((Overshoot + 1f) * (t - 1f) + Overshoot) + 1f;
                case Ease.InOutBack:
                    return t < 0.5f
                        ? 0.5f * Evaluate(Ease.InBack, null, 2f * t)
                        : 0.5f + 0.5f * Evaluate(Ease.OutBack, null, 2f * t - 1f);
                case Ease.InBounce:
                    return 1f - Evaluate(Ease.OutBounce, null, 1f - t);
                case Ease.OutBounce:
                    if (t < 1f / 2.75f) return 7.5625f * t * t;
                    if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
                    if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
                    t -= 2.625f / 2.75f;
                    return 7.5625f * t * t + 0.984375f;
                case Ease.InOutBounce:
                    return t < 0.5f
                        ? 0.5f * Evaluate(Ease.InBounce, null, 2f * t)
                        : 0.5f + 0.5f * Evaluate(Ease.OutBounce, null, 2f * t - 1f);
                default:
                    return -t * (t - 2f);
            }
        }

        private static float Pow(float value, int power)
        {
            float result = 1f;
            for (int i = 0; i < power; i++)
            {
                result *= value;
            }
            return result;
        }
    }
}
