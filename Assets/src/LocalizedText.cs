/*
 * Fills a Text component with the localized string for a key, optionally upper- or lower-cased,
 * and applies the per-language font and size. The text refreshes on enable, on each language
 * change, on inspector edits through OnValidate, and whenever localizationKeyOverride is assigned;
 * an assigned override takes precedence over the serialized key.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class LocalizedText : MonoBehaviour
{
    [System.Serializable]
    public struct FontSizeOverride
    {
        public Localization.Languages language;
        public int size;
    }

    public enum TextOperation
    {
        None,
        ToUpper,
        ToLower,
    }
   [SearchableEnum(typeof(Localization.Keys))]
   [SerializeField]
   private Localization.Keys localizationKey;
    public TextOperation textOperation;

    public LocalizedText.FontSizeOverride[] sizeOverrrides = new FontSizeOverride[0];
    
    private Text _text;
    Font originalFont;
    int originalSize = -1;
    private Localization.Keys? _localizationKeyOverride = null;
    public Localization.Keys activeLocalizationKey
    {
        get
        {
            return this.localizationKeyOverride.HasValue ? localizationKeyOverride.Value : this.localizationKey;
        }
    }
    public Localization.Keys? localizationKeyOverride
    {
        get
        {
            return this._localizationKeyOverride;
        }
        set
        {
            this._localizationKeyOverride = value;
            this.UpdateText();
        }
    }

    /// <summary>
    /// Looked up lazily because UpdateText can run from OnValidate or the override setter before
    /// any reference is cached.
    /// </summary>
    private Text text
    {
        get
        {
            if (!_text)
            {
                _text = GetComponent<Text>();
            }
            return _text;
        }
    }

    void Awake()
    {
        Localization.OnLanguageChanged += OnEnable;
    }

    void OnDestroy()
    {
        Localization.OnLanguageChanged -= OnEnable;
    }

    void OnEnable()
    {
        UpdateText();
    }

    void UpdateText()
    {
        // The first call records the authored font and size; -1 marks the size as not yet
        // recorded.
        if (!originalFont)
        {
            originalFont = text.font;
        }

        if (originalSize == -1)
        {
            originalSize = text.fontSize;
        }

        string stringToLocalize = Localization.GetString(activeLocalizationKey);

        // In play mode a missing string logs a warning and returns, leaving the previous text,
        // font and size untouched.
        if (string.IsNullOrEmpty(stringToLocalize))
        {
            if (Application.isPlaying)
            {
                GLog.LogWarning(GLogCategory.UI,"Null localization key", this);
                return;
            }
        }
        switch (textOperation)
        {
            case TextOperation.ToLower:
                stringToLocalize = stringToLocalize.ToLower();
                break;
            case TextOperation.ToUpper:
                stringToLocalize = stringToLocalize.ToUpper();
                break;
        }
        text.text = stringToLocalize;
        // Font replacement needs the LocalizationSetter singleton, so it only runs while playing;
        // editor previews keep the authored font.
        if (Application.isPlaying)
        {
            text.font = LocalizationSetter.GetReplacementFont(originalFont);            
        }
        // The first override for the current language wins; otherwise the recorded original size
        // is restored.
        for (int i = 0; i < sizeOverrrides.Length; i++)
        {
            if (sizeOverrrides[i].language == Localization.currentLanguage)
            {
                text.fontSize = sizeOverrrides[i].size;
                return;
            }
        }
        text.fontSize = originalSize;
    }

    void OnValidate()
    {
        UpdateText();
    }
}
