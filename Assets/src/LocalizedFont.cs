/*
 * Swaps a Text component's font and size to match the current language, re-running on enable and
 * on every language change.
 */
using InfoEventArgs = System.Collections.Generic.Dictionary<byte, object>;

using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

[RequireComponent(typeof(Text))]
public class LocalizedFont : MonoBehaviour
{
    public LocalizedText.FontSizeOverride[] sizeOverrrides;

    Text text;
    Font originalFont;
    int originalSize;

    /// <summary>
    /// Original font and size are cached once, so each language change starts from them rather than
    /// from a previous replacement.
    /// </summary>
    void Awake()
    {
        Localization.OnLanguageChanged += OnEnable;

        text = GetComponent<Text>();
        originalFont = text.font;
        originalSize = text.fontSize;
    }

    void OnDestroy()
    {
        Localization.OnLanguageChanged -= OnEnable;
    }

    private void OnEnable()
    {
        text.font = LocalizationSetter.GetReplacementFont(originalFont);
        // The first matching override wins; with none, the original size is restored.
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
}
