// Stand-in for DOTween (DG.Tweening): the DO* shortcuts on Unity UI graphics.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensionsUI
    {
        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            return DOTween.To(() => target.color, x => target.color = x, endValue, duration).SetTarget(target);
        }

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return DOTween.To(() => target.color.a, x => target.color = new Color(target.color.r, target.color.g, target.color.b, x), endValue, duration).SetTarget(target);
        }

        public static Tweener DOFillAmount(this Image target, float endValue, float duration)
        {
            return DOTween.To(() => target.fillAmount, x => target.fillAmount = x, Mathf.Clamp01(endValue), duration).SetTarget(target);
        }

        /// <summary>
        /// The rich-text flag is ignored here, unlike DOTween, which keeps rich-text tags whole
        /// while the text is typed out.
        /// </summary>
        public static Tweener DOText(this Text target, string endValue, float duration, bool richTextEnabled = true)
        {
            string start = string.Empty;
            var tweener = (TweenerCore<float>)DOTween.To(p =>
            {
                int length = Mathf.RoundToInt(endValue.Length * Mathf.Clamp01(p));
                target.text = p >= 1f ? endValue : endValue.Substring(0, length) + (length < start.Length ? start.Substring(length) : string.Empty);
            }, 0f, 1f, duration);
            tweener.startup = () => start = target.text;
            return tweener.SetTarget(target);
        }
    }
}
