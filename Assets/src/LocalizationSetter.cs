/*
 * Picks the game language from the device's system language, applies it through Localization,
 * cycles through languages on request and supplies per-language fonts. Awake runs
 * DetermineLanguage, which may overwrite the language field, then SetLanguage, which stores the
 * result and initializes Localization. Every static method goes through the singleton Instance, so
 * the component must exist in the scene.
 */
using System;
using UnityEngine;

public class LocalizationSetter : SingletonMonoBehaviour<LocalizationSetter>
{
    public Localization.Languages language;
    public LanguageAssignments[] languageAssignments;
    public FontReplacement[] fontReplacements;

    [Serializable]
    public struct FontReplacement
    {
        public Localization.Languages language;
        public Font font;
    }

    [Serializable]
    public struct LanguageAssignments
    {
        public string comment;
        public SystemLanguage[] systemLanguages;
        public Localization.Languages assignedLanguage;
    }

    void Awake()
    {
        DetermineLanguage();
        SetLanguage(language);
    }

    public static void DetermineLanguage()
    {
        SystemLanguage deviceLanguage = Application.systemLanguage;
        GLog.LogFormat(GLogCategory.BOOTSTRAP, "Set system language: {0}", deviceLanguage);
        // The break leaves only the inner loop, so later assignments are still checked and the
        // last one listing the device language wins; if none lists it, the inspector value stays.
        for (int i = 0; i < Instance.languageAssignments.Length; i++)
        {
            for (int j = 0; j < Instance.languageAssignments[i].systemLanguages.Length; j++)
            {
                if (Instance.languageAssignments[i].systemLanguages[j] == deviceLanguage)
                {
                    GLog.LogFormat(GLogCategory.BOOTSTRAP, "Setting language override: {0}", Instance.languageAssignments[i].assignedLanguage);
                    Instance.language = Instance.languageAssignments[i].assignedLanguage;
                    break;
                }
            }
        }
    }

    public static void SetLanguage(Localization.Languages language)
    {
        Instance.language = language;
        Localization.InitializeLanguage(language);
    }

    public static void SetNextLanguage()
    {
        // Works on the enum's numeric values: the current language's value and the value of the
        // last entry in values. For example, with values 0, 1, 2 and current 2, 3 exceeds 2 and
        // the cycle wraps to 0.
        var languages = TorlaNex.RocketBoy.Utilities.EnumData<Localization.Languages>.values;
        int currentLanguageIndex = 0;
        int totalLanguages = 0;
        foreach (var itemLanguage in languages)
        {
            if (itemLanguage == Instance.language)
            {
                currentLanguageIndex = (int)itemLanguage;
            }
            totalLanguages = (int)itemLanguage;
        }

        if (currentLanguageIndex + 1 > totalLanguages)
        {
            currentLanguageIndex = 0;
        }
        else
        {
            currentLanguageIndex++;
        }
        SetLanguage((Localization.Languages)currentLanguageIndex);
    }
    
    public static Font GetReplacementFont(Font originalFont)
    {
        // Syncs the field with Localization's current language first, so the lookup follows
        // changes made outside SetLanguage; the first matching replacement is returned.
        Instance.language = Localization.currentLanguage;
        if (Instance.fontReplacements != null && Instance.fontReplacements.Length > 0)
        {
            for (int i = 0; i < Instance.fontReplacements.Length; i++)
            {
                if (Instance.fontReplacements[i].language == Instance.language)
                {
                    return Instance.fontReplacements[i].font;
                }
            }
        }

        return originalFont;
    }
}
