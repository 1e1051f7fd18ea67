/*
 * Tweens target's scale to toScale when selected, and back to the scale captured on enable when
 * deselected, killing any running tween on target first so the two never overlap.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;

public class ScaleOnFocus : MonoBehaviour, ISelectHandler, IDeselectHandler {

    public Transform target;

    private Vector3 defaultScale;

    public Ease selectEase = Ease.OutQuad;
    public Ease deselectEase = Ease.OutQuad;

    public float selectDuration = 0.25f;
    public float deselectDuration = 0.25f;
    public Vector3 toScale = Vector3.one * 1.25f;

    void OnEnable() {
        if (target == null) {
            target = transform;
        }
        // Saves the target's own scale, so deselecting restores that
        // value onto target.
        defaultScale = target.localScale;
    }

    public void OnSelect(BaseEventData eventData) {
        // Stops a half-finished deselect tween before scaling up.
        DOTween.Kill(target);
        target.DOScale(toScale, selectDuration).SetEase(selectEase);
    }

    public void OnDeselect(BaseEventData eventData) {
        DOTween.Kill(target);
        target.DOScale(defaultScale, deselectDuration).SetEase(deselectEase);
    }
}
