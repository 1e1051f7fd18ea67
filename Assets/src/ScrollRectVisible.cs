/*
 * Hides ScrollRect content children far from the viewport by deactivating them whenever the scroll
 * position changes. It can first disable the content's LayoutGroup and the LayoutElements so that
 * inactive children don't shift the positions of the others.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Collections.Generic;

public class ScrollRectVisible : MonoBehaviour
{
    private ScrollRect scrollRect;
    private RectTransform rect;
    private LayoutGroup childLayout;
    private LayoutElement[] elements;
    private Vector2 previousPos;

    public bool horizontal = true;
    public bool vertical = true;
    public bool disableLayouts = true;

    [SerializeField]
    public List<Transform> ignoreObjects = new List<Transform>();

    // Use this for initialization
    private void Start()
    {
        scrollRect = GetComponent<ScrollRect>();
        rect = GetComponent<RectTransform>();
        childLayout = scrollRect.content.GetComponent<LayoutGroup>();
        previousPos = scrollRect.normalizedPosition;
    }

    // Update is called once per frame
    private void Update()
    {
        if (disableLayouts) {
            if (childLayout && childLayout.enabled) {
                childLayout.enabled = false;
            }
            // Runs once; GetComponentsInChildren finds only LayoutElements on objects active at
            // that first Update.
            if (elements == null) {
                elements = GetComponentsInChildren<LayoutElement>();
                for (int i = 0; i < elements.Length; i++) {
                    elements[i].enabled = false;
                }
            }
        }

        if (previousPos != scrollRect.normalizedPosition) {
            foreach (Transform t in scrollRect.content) {
                if (ignoreObjects.Contains(t)) {
                    continue;
                }
                Vector3 pos = rect.InverseTransformPoint(t.position);
                // Position is relative to the scroll rect's pivot, and the test allows a full
                // width or height on either side, so a 300-wide view keeps children with |x| under
                // 300; passing on either enabled axis is enough.
                bool visible = (horizontal && Mathf.Abs(pos.x) < rect.rect.width) || (vertical && Mathf.Abs(pos.y) < rect.rect.height);
                if (visible != t.gameObject.activeSelf) {
                    t.gameObject.SetActive(visible);
                }
            }
            previousPos = scrollRect.normalizedPosition;
        }
    }
}
