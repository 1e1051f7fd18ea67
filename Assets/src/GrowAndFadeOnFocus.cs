/*
 * On select, spawns a copy of target (or of this object when none is set), scales the copy to
 * endScale and fades its Graphic out over duration after delay, then destroys the copy when the
 * scale tween completes.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

using DG.Tweening;


public class GrowAndFadeOnFocus : MonoBehaviour, ISelectHandler {

    public float delay = 0;

    public GameObject target;

    public float endScale = 2f;
    public float duration = 0.5f;
    public Ease ease = Ease.OutQuad;

    public void OnSelect(BaseEventData eventData) {
        if (target == null) {
            target = gameObject;
        }

        GameObject clone = this.AddChild(target);

        clone.transform.DOScale(endScale, duration).SetDelay(delay).SetEase(ease).OnComplete(() => {
            Object.Destroy(clone);
        });

        var graphic = clone.GetComponent<Graphic>();
        if (graphic) {
            // With both anchors at the center, sizeDelta equals the rect size, so the absolute old
            // sizeDelta is reapplied below as a fixed width and height.
            graphic.rectTransform.anchorMax = Vector2.one * 0.5f;
            graphic.rectTransform.anchorMin = Vector2.one * 0.5f;

            var size = new Vector2(Mathf.Abs(graphic.rectTransform.sizeDelta.x), Mathf.Abs(graphic.rectTransform.sizeDelta.y));

            graphic.DOFade(0, duration).SetEase(ease).SetDelay(delay);
            var layout = clone.GetOrAdd<LayoutElement>();
            if (layout) {
                // ignoreLayout keeps a parent layout group from moving or resizing the clone.
                layout.ignoreLayout = true;
            }

            graphic.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, size.x);
            graphic.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, size.y);
            graphic.rectTransform.position = target.transform.position;
        }

        var anim = clone.GetComponent<Animator>();
        if (anim) {
            // Removing any Animator copied with the target leaves the clone's scale and color to
            // the tweens.
            Object.Destroy(anim);
        }
    }
}
