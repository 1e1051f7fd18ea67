/*
 * Modal popup with a title, a message and up to two buttons. Awake animates it in by growing it
 * from a tenth of its size and fading its background in. Close reverses both animations and calls
 * the base Close only when the fade ends. ShowPopup opens a popup of the requested subtype, fills
 * in its texts, adds the caller's callbacks, and hides any button that has no label.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class Menu_GenericPopupModal : Menu
{
    public Button acceptButton;
    public Button cancelButton;
    public Text title;
    public Text message;
    public Image background;
    public Transform easeTransform;
    public float easeSpeed = 1;
    public Ease easeType = Ease.OutQuart;

    public event Action OnAcceptDialog;

    protected override void Awake()
    {
        base.Awake();
        
        // The scale set in the editor is saved before shrinking and becomes the tween target.
        Vector3 scale = easeTransform.localScale;
        
        easeTransform.localScale = Vector3.one * 0.1f;
        
        Color c = background.color;
        
        background.color = new Color(c.r, c.g, c.b, 0);
        
        DOTween.To(()=>background.color, x=>background.color = x, c, easeSpeed).SetEase(Ease.Linear);
        
        easeTransform.DOScale(scale, easeSpeed).SetEase(easeType);

        // The popup survives scene loads.
        DontDestroyOnLoad(mGameObject);
    }

    protected override void Start()
    {
        base.Start();
        
        // Both buttons always close the popup; callbacks that ShowPopup adds run as well on the
        // same click.
        acceptButton.onClick.AddListener(Close);
        cancelButton.onClick.AddListener(Close);
        
        Canvas canvas = GetComponent<Canvas>();
        
        // The canvas stays hidden for 0.1 seconds after Start and is then shown.
        canvas.enabled = false;
        
        ThreadedDelegate.ExecuteDelayed(0.1f,()=>canvas.enabled = true);
    }

    public override void Close()
    {
        easeTransform.DOScale(Vector3.zero, easeSpeed).SetEase(Ease.InBack);
        // Because base.Close waits for OnComplete, the popup stays in place until the background
        // has fully faded.
        DOTween.To(()=>background.color, x=>background.color = x, new Color(background.color.r, background.color.g, background.color.b, 0), easeSpeed).SetEase(Ease.Linear).OnComplete(base.Close);
        
    }

    /// <summary>
    /// Raises the OnAcceptDialog event, which is separate from the onAccept callback that ShowPopup
    /// wires to the button.
    /// </summary>
    public void OnAcceptClick()
    {
        if (OnAcceptDialog != null)
        {
            OnAcceptDialog();
        }
    }

    public static void ShowPopup<T>(string title, string message, string okMessage, Action onAccept = null) where T:Menu_GenericPopupModal
    {
        // Passing a null cancel label hides the cancel button.
        ShowPopup<T>(title, message, okMessage, onAccept, null);
    }

    public static void ShowPopup<T>(string title, string message, string okMessage, Action onAccept, string cancelMessage, Action onCancel = null) where T : Menu_GenericPopupModal
    {
        Menu_GenericPopupModal modal = Display<T>(false);
        
        modal.title.text = title;
        modal.message.text = message;
        
        // A null or empty okMessage hides the accept button, and onAccept is then ignored.
        if(!string.IsNullOrEmpty(okMessage))
        {
            modal.acceptButton.GetComponentInChildren<Text>().text = okMessage;
        
            if (onAccept != null)
            {
                modal.acceptButton.onClick.AddListener(() => onAccept());
            }
        }
        else
        {
            modal.acceptButton.gameObject.SetActive(false);
        }
        
        if(!string.IsNullOrEmpty(cancelMessage))
        {
            modal.cancelButton.GetComponentInChildren<Text>().text = cancelMessage;
            
            if (onCancel != null)
            {
                modal.cancelButton.onClick.AddListener(() => onCancel());
            }
        }
        else
        {
            modal.cancelButton.gameObject.SetActive(false);
        }
    }
}
