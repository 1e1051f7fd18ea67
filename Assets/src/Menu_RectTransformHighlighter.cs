/*
 * Shows a tutorial highlight over a given Transform by copying the enabled Image and Text graphics
 * under it into this canvas, once as static copies and once as pulsing copies. It then points an
 * arrow at their average position or runs a drag demo, and can pause the game. Highlight goes
 * through EnqueueModal; once instance is set, later requests wait in queuedHelpers, and Close runs
 * the next one in the still-open menu instead of closing. DoHighlight spreads its work over
 * several frames, and delayClose blocks Close for disableDelay seconds after each highlight.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

// this requirecomponent is here because there is an error with designing these screens in the editor
// because of the depth of visibility calculations.
[RequireComponent(typeof(Canvas))]
public class Menu_RectTransformHighlighter : Menu_QueuedModal
{
    /// <summary>
    /// Settings for one highlight. A duration above zero closes it after that many seconds if it is
    /// still current; dialoguePosition places the speech window, arrowPivot sets the arrow
    /// graphic's pivot, and dragStart and dragEnd are used only by Drag.
    /// </summary>
    public class HighlightDetails
    {
        public Transform rect;
        public float duration;
        public bool pauseGame;
        public bool directCopy;

        public float arrowAngle;

        public string text = string.Empty;
        public Vector2 dialoguePosition = new Vector2(0, 400);
        public Vector2 arrowPivot = new Vector2(1.75f, 0.5f);
        public HighlightType type;

        public RectTransform dragStart, dragEnd;

        public HighlightDetails(Transform rect)
        {
            this.rect = rect;
        }

        public event System.Action<Menu_RectTransformHighlighter> onInstanceShown;
        public event System.Action onInstanceClosed;

        public void FireShownEvent(Menu_RectTransformHighlighter highlighter)
        {
            if (onInstanceShown != null)
            {
                onInstanceShown(highlighter);
            }
        }

        public void FireClosedEvent()
        {
            if (onInstanceClosed != null)
            {
                onInstanceClosed();
            }
        }
    }

    /// <summary>
    /// Arrow leaves out the target's own graphic and highlights only its children, ArrowWithParent
    /// includes it, and Drag shows the drag demo instead of the arrow.
    /// </summary>
    public enum HighlightType
    {
        Arrow,
        ArrowWithParent,
        Drag
    }

    public RectTransform dimmerRect;
    public RectTransform highlightObjectsRoot;
    public RectTransform baseImages;
    public RectTransform pulseImages;
    public RectTransform speechWindow;

    public RectTransform arrowPivot;
    public Image arrowGraphics;

    public Text helperText;

    public DragTutorialControl dragControl;

    public float disableDelay = 0.5f;

    private static Menu_RectTransformHighlighter instance;
    bool gamePaused;
    /// <summary>
    /// Time scale restored on Close; it is stored as at least 1, so a time scale of 0.5 before
    /// pausing comes back as 1.0.
    /// </summary>
    float originalSpeed = 1.0f;
    /// <summary>
    /// Realtime before which Close does nothing.
    /// </summary>
    float delayClose;

    HighlightDetails currentHighlight;

    /// <summary>
    /// Pending DoHighlight calls; each Close runs one of them.
    /// </summary>
    static System.Collections.Generic.Queue<System.Action> queuedHelpers = new System.Collections.Generic.Queue<System.Action>();

    protected override void Awake()
    {
        base.Awake();
        // because this panel is just for helper stuff, we don't need to unload it when the user goes between
        // game server and main menu
        DontDestroyOnLoad(this.gameObject);
    }

    public override void Close()
    {
        // this is here to prevent immediate close from a click from the menu we just left
        if (Time.realtimeSinceStartup < delayClose)
            return;

        {
            // clear images
            for (int i = baseImages.childCount - 1; i >= 0; i--)
            {
                // Copies are destroyed from the last child index down.
                Destroy(baseImages.GetChild(i).gameObject);
            }

            for (int i = pulseImages.childCount - 1; i >= 0; i--)
            {
                Destroy(pulseImages.GetChild(i).gameObject);
            }

            // Only undoes a pause that this menu made.
            if (gamePaused)
            {
                Time.timeScale = originalSpeed;
            }

            if (queuedHelpers.Count > 0)
            {
                // The dequeued request is shown directly in this still-open menu.
                queuedHelpers.Dequeue().Invoke();
            }
            else
            {
                // onInstanceClosed fires only when no helper is waiting, so across a chain of
                // queued highlights it fires for the last one shown.
                if (currentHighlight != null)
                {
                    currentHighlight.FireClosedEvent();
                }

                base.Close();
            }
        }
    }

    public static void Highlight(HighlightDetails details)
    {
        EnqueueModal(delegate 
        {
            // A request that arrives while an instance exists is queued and shown from Close;
            // otherwise the menu is found or displayed and shows it at once.
            if (instance != null)
            {
                queuedHelpers.Enqueue(delegate { instance.DoHighlight(details); });
            }
            else
            {
                instance = Find<Menu_RectTransformHighlighter>();

                if (instance == null)
                {
                    instance = Display<Menu_RectTransformHighlighter>(false);
                }

                instance.DoHighlight(details);
            }
        });
    }

    void DoHighlight(HighlightDetails details)
    {
        currentHighlight = details;
        // Stays invisible until the copies are built and the text is set, two frames later.
        canvasGroup.alpha = 0.0f;

        // force an update because the client took too long
        ThreadedDelegate.ExecuteNextFrame(() => 
        {
            DelayInteractable(0.8f);

            // draw stuff first
            System.Collections.Generic.List<Graphic> graphics = new System.Collections.Generic.List<Graphic>();
            graphics.AddRange(details.rect.GetComponentsInChildren<Image>());
            graphics.AddRange(details.rect.GetComponentsInChildren<Text>());

            if (details.type == HighlightType.Arrow)
            {
                graphics.RemoveAll(i => i.gameObject == details.rect.gameObject);
            }
            else if (details.type == HighlightType.ArrowWithParent)
            {
                // ArrowWithParent keeps the target's graphic and is then turned into Arrow, so the
                // switch below draws the arrow; the change stays on details, so showing the same
                // details again drops the target's graphic.
                details.type = HighlightType.Arrow;
            }

            // no disabled graphics, they shouldn't be getting highlighted
            graphics.RemoveAll(t => !t.enabled);

            Vector3 center = Vector3.zero;
            foreach (Graphic i in graphics)
            {
                // Each graphic gets a new object that copies only the Image or Text settings set
                // below, not its other components.
                RectTransform dupe = new GameObject(i.name).AddComponent<RectTransform>();

                if (i is Image)
                {
                    Image source = i as Image;
                    Image sourceDupe = dupe.gameObject.AddComponent<Image>();

                    Button sourceButton = source.GetComponent<Button>();

                    sourceDupe.preserveAspect = source.preserveAspect;
                    sourceDupe.sprite = source.sprite;
                    sourceDupe.overrideSprite = source.overrideSprite;
                    sourceDupe.color = source.color;
                    // An Image on a Button takes the button's normal tint, so the copy matches how
                    // it looks at rest.
                    if (sourceButton)
                        sourceDupe.color = source.color * sourceButton.colors.normalColor;

                    sourceDupe.type = source.type;
                    sourceDupe.fillCenter = source.fillCenter;
                }

                if (i is Text)
                {
                    Text source = i as Text;
                    Text sourceDupe = dupe.gameObject.AddComponent<Text>();

                    sourceDupe.font = source.font;
                    sourceDupe.text = source.text;

                    sourceDupe.resizeTextForBestFit = source.resizeTextForBestFit;
                    sourceDupe.resizeTextMinSize = source.resizeTextMinSize;
                    sourceDupe.resizeTextMaxSize = source.resizeTextMaxSize;
                    sourceDupe.fontSize = source.fontSize;
                    sourceDupe.fontStyle = source.fontStyle;

                    sourceDupe.color = source.color;
                    sourceDupe.alignByGeometry = source.alignByGeometry;
                    sourceDupe.alignment = source.alignment;
                    sourceDupe.verticalOverflow = source.verticalOverflow;
                    sourceDupe.horizontalOverflow = source.horizontalOverflow;
                }

                // The pulse copy is cloned before the base copy is parented, and then both are
                // given the source's size and world center.
                RectTransform sourcePulse = RectTransform.Instantiate(dupe);

                dupe.SetParent(baseImages);
                dupe.localScale = Vector3.one;
                dupe.sizeDelta = i.rectTransform.GetSize();
                dupe.position = i.rectTransform.GetWorldCenter();
                dupe.MoveToCanvasPlane();

                center += dupe.position;

                sourcePulse.SetParent(pulseImages);
                sourcePulse.localScale = Vector3.one;
                sourcePulse.sizeDelta = i.rectTransform.GetSize();
                sourcePulse.position = i.rectTransform.GetWorldCenter();
                sourcePulse.MoveToCanvasPlane();
            }

            // Averages the copy positions for the arrow; with no graphics the divisor is 1 and
            // center stays at zero. Two copies at x 100 and 300 give x 200.
            center /= (graphics.Count <= 0 ? 1 : graphics.Count);

            speechWindow.anchoredPosition = details.dialoguePosition;

            // draw arrows
            switch (details.type)
            {
                case HighlightType.Arrow: // Draw highlight arrow over center element.
                    arrowPivot.gameObject.SetActive(true);
                    dragControl.EndDragUI();

                    arrowPivot.position = center;
                    arrowPivot.MoveToCanvasPlane();
                    arrowPivot.eulerAngles = new Vector3(0, 0, details.arrowAngle);

                    arrowGraphics.rectTransform.pivot = details.arrowPivot;
                    // make it wobble
                    foreach (Transform t in pulseImages)
                    {
                        // SetUpdate(true) runs these tweens on unscaled time, so they keep moving
                        // while a pause holds Time.timeScale at 0.
                        t.DOScale(1.25f, 1.0f).SetLoops(-1).SetEase(Ease.OutQuad).SetUpdate(true);
                    }

                    CanvasGroup pulseCanvasGroup = pulseImages.GetOrAdd<CanvasGroup>();
                    pulseCanvasGroup.alpha = 1.0f;
                    // The fading pulse layer lets clicks through to what lies beneath.
                    pulseCanvasGroup.blocksRaycasts = false;

                    pulseCanvasGroup.DOFade(0.0f, 1.0f).SetLoops(-1).SetEase(Ease.OutQuad).SetUpdate(true);
                    break;
                case HighlightType.Drag:
                    arrowPivot.gameObject.SetActive(false);
                    dragControl.DoDragUI(details.dragStart, details.dragEnd);
                    break;
            }

            ThreadedDelegate.ExecuteNextFrame(delegate 
            {
                helperText.text = details.text;

                // A duration of zero or less leaves the highlight open until something calls
                // Close.
                if (details.duration > 0)
                {
                    ThreadedDelegate.ExecuteDelayed(details.duration, delegate
                    {
                        // Checks that the highlight is still current, so a timer from an earlier
                        // request can't close a later one.
                        if (currentHighlight == details)
                            Close();
                    });
                }

                gamePaused = details.pauseGame;

                if (details.pauseGame)
                {
                    // Time scale drops to 0 one frame later, and alpha returns to 1 on a separate
                    // next-frame call.
                    originalSpeed = Mathf.Max(Time.timeScale, 1.0f);

                    ThreadedDelegate.ExecuteNextFrame(delegate
                    {
                        Time.timeScale = 0.0f;
                    });
                }

                ThreadedDelegate.ExecuteNextFrame(delegate
                {
                    canvasGroup.alpha = 1.0f;
                });
            });

            // delay disabling after Display(), because
            // the alpha doesn't set until `ThreadedDelegate.ExecuteNextFrame` above
            delayClose = Time.realtimeSinceStartup + disableDelay;

            // Shown listeners get this menu once the copies are built; the text, pause and alpha
            // still wait for a later frame.
            details.FireShownEvent(this);
        });
    }
}
