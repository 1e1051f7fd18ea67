/*
 * Reads one language's text file from Unity resources into a dictionary keyed by an int hash of
 * each normalized key, then answers lookups by raw hash, by key string, by format string or by
 * Keys member. Touching any member first runs the static constructor, which loads English. Each
 * later InitializeLanguage call empties and refills the same dictionary, updates currentLanguage
 * and raises OnLanguageChanged. The loader and the string lookups share ReformatKey and Hash, so a
 * key written in the file and the same key passed at runtime reach one entry. The properties and
 * the Keys enum carry fixed integers that are looked up directly, with no hashing at run time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// Localization utility class. Uses keys hashed from the string to bypass any need for consistent positioning of localization entries.
/// This way, we can append to the end of an old localization file while keeping all the original entries in the file.
public static class Localization
{
    /// <summary>
    /// Maps the hash of a reformatted key to its text. Nothing stores the key strings themselves.
    /// The numeric constants in the accessors and in Keys are the Hash of their key names.
    /// </summary>
    public static Dictionary<int, string> localizedStrings;
    /// <summary>
    /// Raised synchronously at the end of a successful load. An exception thrown by a listener
    /// leaves InitializeLanguage, but only after the table and currentLanguage have already been
    /// updated.
    /// </summary>
    public static Action OnLanguageChanged;
    /// <summary>
    /// Changes only after a resource was found and parsed. A failed load leaves the previous
    /// language in place.
    /// </summary>
    public static Languages currentLanguage;

    /// <summary>
    /// Runs once, the first time any member of the class is touched, so English is always loaded
    /// before the first lookup. No listener can be attached yet at that point, so this first load
    /// raises no change event.
    /// </summary>
    static Localization()
    {
        // InitializeLanguage never replaces this instance. It only clears and refills it, so the
        // dictionary has to exist before the first load below.
        localizedStrings = new Dictionary<int, string>();
        // If the English resource is absent, the load returns early. The table then stays empty
        // and currentLanguage keeps its default of zero, which no member of Languages names. Every
        // lookup falls back to its key text, number or member name until a later load succeeds.
        InitializeLanguage(Languages.English);
    }

    /// <summary>
    /// Replaces the whole table with the named language's file. Lines that fail to parse are logged
    /// and skipped, and the load still counts as done.
    /// </summary>
    public static void InitializeLanguage(Languages language)
    {
        // The resource path uses the enum member's name, not its number. For example,
        // Languages.English loads "Localization/English".
        TextAsset asset = Resources.Load<TextAsset>("Localization/" + language.ToString());
        // The return happens before the table is cleared, so a missing file keeps the text already
        // loaded.
        if (asset == null)
        {
            // The format call turns the enum into its member name, so the message reads, for
            // example, "Unable to load language German".
            Debug.LogErrorFormat("Unable to load language {0}", language);
            // Returning here also skips the change event, so listeners hear only about loads that
            // actually replaced the table.
            return;
        }

        // Splitting on '\n' alone leaves a trailing '\r' on each line of a CRLF file. Line 45
        // strips it from values.
        string[] lines = asset.text.Split('\n');
        // Clearing only after the asset has loaded is what keeps the old table usable when the
        // load fails.
        localizedStrings.Clear();
        // Entries are added strictly in file order. Reordering lines in a file can therefore
        // change which of two entries with clashing hashes survives.
        for (int i = 0; i < lines.Length; i++)
        {
            // Each line is parsed inside its own try, so one bad line never stops the lines after
            // it from loading.
            try
            {
                // Skips truly empty lines only. A line holding just "\r" is not empty and goes on
                // to parsing.
                if (string.IsNullOrEmpty(lines[i]))
                {
                    // A file that ends in '\n' yields a final empty element from Split, and this
                    // skip absorbs it without logging anything.
                    continue;
                }
                // Only parts[0] is used. Any further '=' characters belong to the text and are
                // recovered on line 44.
                string[] parts = lines[i].Split('=');
                // A line with no '=' leaves parts[0] equal to the whole line, so the Remove below
                // asks for one more character than the line holds and throws; the catch logs it. A
                // line holding only "\r" fails the same way. Only the key side is normalized. For
                // " ITEM-A =x" the key is "ITEM_A" and the value is "x", while "A= b" keeps the
                // leading space and yields " b".
                string key = ReformatKey(parts[0]);
                // Cuts the untrimmed key text and one separator off the raw line, so the value keeps
                // any later '=' signs. For example, "A=B=C" gives key "A", Remove(0, 2) and value "B=C".
                string value = lines[i].Remove(0, parts[0].Length + 1);
                // Drops the '\r' left by CRLF line endings, and any stray '\n'.
                value = value.Trim('\r', '\n');
                // Add throws if the hash is already present. The catch below logs that, so the
                // first line with a given key wins and later duplicates are dropped.
                localizedStrings.Add(Hash(key), value);
            }
            catch (Exception ex)
            {
                // The line index is zero-based, one less than the line number shown in a text
                // editor.
                Debug.LogError(string.Format("Error parsing {0} line {1}: {2}", language, i, lines[i]));
                // The line text is logged first and the exception after it. The log therefore
                // shows both the content and the kind of failure, such as an ArgumentException for
                // a repeated hash or an ArgumentOutOfRangeException for a line without '='.
                Debug.LogException(ex);
            }
        }

        // Set only after parsing, so listeners reading currentLanguage see the new value.
        currentLanguage = language;
        // Invoking a delegate field that has no subscribers would throw a NullReferenceException.
        // With no listeners, the load simply ends here.
        if (OnLanguageChanged != null)
        {
            // Listeners run in subscription order on the calling thread before InitializeLanguage
            // returns, so any text a listener re-reads already comes from the new table.
            OnLanguageChanged();
        }
    }

    /// <summary>
    /// Looks up a precomputed hash directly, with no reformatting. On a miss it returns the number
    /// as text, for example "1011183037", not a key name.
    /// </summary>
    public static string GetString(int key)
    {
        // Integer keys skip ReformatKey and Hash. A caller must pass a number produced the way the
        // loader's keys are, and any other number simply misses.
        if (!localizedStrings.ContainsKey(key))
        {
            // The fallback is the decimal text of the key, so a negative hash shows with its sign,
            // for example "-1027604777".
            return key.ToString();
        }
        // Each hit costs two dictionary probes, one for ContainsKey and one for the indexer.
        return localizedStrings[key];
    }

    /// <summary>
    /// Empty or null keys give an empty string. A miss returns the caller's key unchanged, not the
    /// reformatted one, so "a-b" comes back as "a-b".
    /// </summary>
    public static string GetString(string key)
    {
        // This is checked before reformatting, because calling Replace on a null string would
        // throw.
        if (string.IsNullOrEmpty(key))
        {
            // An empty or null request shows as blank text rather than as any visible placeholder.
            return string.Empty;
        }
        // Must use the same ReformatKey as the loader, or keys written with '-' or surrounding
        // spaces would never match.
        int hash = Hash(ReformatKey(key));
        // Lookups are case-sensitive because Hash works on raw character codes. "generic-ok"
        // reformats to "generic_ok", whose hash differs from that of "GENERIC_OK", so it misses.
        if (!localizedStrings.ContainsKey(hash))
        {
            // The caller's original spelling is returned, including any surrounding spaces that
            // ReformatKey trimmed only for the lookup.
            return key;
        }
        // The value comes back exactly as the loader stored it, so spaces that followed '=' in the
        // file appear in the result.
        return localizedStrings[hash];
    }

    /// <summary>
    /// Builds the key from a format string first, then looks it up. On a miss it returns the
    /// reformatted key, unlike GetString(string).
    /// </summary>
    public static string GetStringFormat(string format, params object[] args)
    {
        // The format is checked first because string.Format throws ArgumentNullException on a null
        // format.
        if (string.IsNullOrEmpty(format))
        {
            // The args are not examined on this path, whatever they hold.
            return string.Empty;
        }
        // Formatting happens before reformatting, so '-' inside the arguments also becomes '_'.
        // For example, "ITEM-{0}" with 3 gives "ITEM_3".
        string key = ReformatKey(string.Format(format, args));
        // The key hashed here has been formatted and then reformatted. Format "ABILITY_DESC_{0}"
        // with -1 gives "ABILITY_DESC_-1", then "ABILITY_DESC__1", which matches the
        // double-underscore member of Keys. string.Format throws FormatException when a
        // placeholder index exceeds the args, and nothing in this method catches it.
        int hash = Hash(key);
        // A miss returns the built key, so the caller sees exactly which normalized key was tried.
        if (!localizedStrings.ContainsKey(hash))
        {
            // With the example above, a miss shows "ABILITY_DESC__1" rather than the format
            // string.
            return key;
        }
        // The args shape only the key. The stored value is returned as loaded, and any
        // placeholders inside it are left for the caller to fill.
        return localizedStrings[hash];
    }

    /// <summary>
    /// The enum value is used as the hash. On a miss it returns the member name, for example
    /// "GENERIC_OK", rather than the number.
    /// </summary>
    public static string GetString(Keys key)
    {
        // The cast reads the member's stored integer, so the lookup is only as good as that
        // constant. If it disagrees with the hash of the file's key, this member falls back to its
        // name every time.
        int hash = (int)key;
        // This check repeats the one inside GetString(int), but it is what lets a miss return the
        // member name instead of the number.
        if (!localizedStrings.ContainsKey(hash))
        {
            // For a value that names no member, such as one made by casting an arbitrary int, enum
            // formatting yields digits instead of a name.
            return key.ToString();
        }
        // Routing the hit through GetString(int) repeats the ContainsKey test, so a hit costs
        // three dictionary probes in all.
        return GetString(hash);
    }

    /// <summary>
    /// The string hash the key constants were made with (h = 31 * h + c), the same on every runtime.
    /// </summary>
    private static int Hash(string key)
    {
        // Changing the seed or the multiplier changes every hash. The fixed constants in the
        // properties and in Keys would then no longer match any loaded entry.
        int hash = 0;
        // Characters are taken one UTF-16 code unit at a time, so a character outside the Basic
        // Multilingual Plane contributes two steps.
        for (int i = 0; i < key.Length; i++)
        {
            // For "AB": h starts at 0, becomes 31*0+65 = 65, then 31*65+66 = 2081. unchecked makes
            // long keys wrap past int.MaxValue instead of throwing in a build compiled with
            // overflow checking. Because the last character is added unscaled, names that differ
            // only in their final character get hashes exactly that many codes apart.
            hash = unchecked(31 * hash + key[i]);
        }
        // Wrapping makes about half of all results negative, which is why so many constants below
        // are negative.
        return hash;
    }

    /// <summary>
    /// Normalizes keys the same way on load and on lookup. "A-B " and "A_B" therefore hash alike
    /// and share one entry.
    /// </summary>
    private static string ReformatKey(string key)
    {
        // Replace runs before Trim, and Trim removes only whitespace at the ends. Inner spaces
        // stay part of the key, so "A B" and "A_B" hash differently, and a '-' at either end
        // becomes a kept '_'.
        return key.Replace('-', '_').Trim();
    }

    /// <summary>
    /// Each accessor passes a fixed hash. A missing entry shows up on screen as that number, since
    /// GetString(int) is the fallback used here.
    /// </summary>
    public static string ABILITY_BONUS_2 { get { return GetString(1011183037); } }
    /// <summary>
    /// ABILITY_BONUS_2 and ABILITY_BONUS_6 differ only in their last character, which Hash adds
    /// without scaling. Their constants are therefore four apart: 1011183037 + 4 = 1011183041.
    /// </summary>
    public static string ABILITY_BONUS_6 { get { return GetString(1011183041); } }
    /// <summary>
    /// Two-digit suffixes make a longer string, so their constants form a separate run. Within it,
    /// a step in the tens digit moves the hash by 31: from _67 to _81 adds 31*2 + (1 - 7) = 56,
    /// giving 1281903310.
    /// </summary>
    public static string ABILITY_BONUS_67 { get { return GetString(1281903254); } }
    public static string ABILITY_BONUS_81 { get { return GetString(1281903310); } }
    public static string ABILITY_BONUS_9 { get { return GetString(1011183044); } }
    /// <summary>
    /// _93 sits 33 above _81 (1281903310 + 33 = 1281903343), since the tens digit rises by one and
    /// the units by two: 31 + 2.
    /// </summary>
    public static string ABILITY_BONUS_93 { get { return GetString(1281903343); } }
    /// <summary>
    /// The double underscore is what ReformatKey makes of a file key ending in "-1". This constant
    /// sits 1361 above ABILITY_DESC_34, since '_' and '1' against '3' and '4' give 31*44 - 3.
    /// </summary>
    public static string ABILITY_DESC__1 { get { return GetString(-1790975509); } }
    /// <summary>
    /// Each getter calls GetString on every read, so reading a property after a language change
    /// gives the new text. A string a caller copied earlier keeps the old text until it is read
    /// again. Single-digit members step by one: _0 is -1027604777, _1 is -1027604776.
    /// </summary>
    public static string ABILITY_DESC_0 { get { return GetString(-1027604777); } }
    public static string ABILITY_DESC_1 { get { return GetString(-1027604776); } }
    public static string ABILITY_DESC_2 { get { return GetString(-1027604775); } }
    /// <summary>
    /// From _34 to _39 the constants rise by one each. _40 then rises by 31 - 9 = 22 over _39, to
    /// -1790976843, because the tens digit goes up while the units drop from 9 to 0.
    /// </summary>
    public static string ABILITY_DESC_34 { get { return GetString(-1790976870); } }
    public static string ABILITY_DESC_35 { get { return GetString(-1790976869); } }
    public static string ABILITY_DESC_36 { get { return GetString(-1790976868); } }
    public static string ABILITY_DESC_37 { get { return GetString(-1790976867); } }
    public static string ABILITY_DESC_38 { get { return GetString(-1790976866); } }
    public static string ABILITY_DESC_39 { get { return GetString(-1790976865); } }
    /// <summary>
    /// The members are sorted by name, so _4 comes after _39. Their order here has no effect on
    /// lookup, which goes through the dictionary by number.
    /// </summary>
    public static string ABILITY_DESC_4 { get { return GetString(-1027604773); } }
    public static string ABILITY_DESC_40 { get { return GetString(-1790976843); } }
    public static string ABILITY_DESC_41 { get { return GetString(-1790976842); } }
    public static string ABILITY_DESC_42 { get { return GetString(-1790976841); } }
    public static string ABILITY_DESC_43 { get { return GetString(-1790976840); } }
    public static string ABILITY_DESC_5 { get { return GetString(-1027604772); } }
    /// <summary>
    /// _55 is 33 above _43 (-1790976840 + 33 = -1790976807): the tens digit adds 31 and the units
    /// add 2.
    /// </summary>
    public static string ABILITY_DESC_55 { get { return GetString(-1790976807); } }
    public static string ABILITY_DESC_56 { get { return GetString(-1790976806); } }
    public static string ABILITY_DESC_6 { get { return GetString(-1027604771); } }
    /// <summary>
    /// _60 is 25 above _56, from 31 for the tens digit minus 6 for the units.
    /// </summary>
    public static string ABILITY_DESC_60 { get { return GetString(-1790976781); } }
    public static string ABILITY_DESC_66 { get { return GetString(-1790976775); } }
    public static string ABILITY_DESC_67 { get { return GetString(-1790976774); } }
    public static string ABILITY_DESC_7 { get { return GetString(-1027604770); } }
    public static string ABILITY_DESC_8 { get { return GetString(-1027604769); } }
    /// <summary>
    /// _80 is 55 above _67: 31*2 for the tens digit and -7 for the units.
    /// </summary>
    public static string ABILITY_DESC_80 { get { return GetString(-1790976719); } }
    public static string ABILITY_DESC_81 { get { return GetString(-1790976718); } }
    public static string ABILITY_DESC_83 { get { return GetString(-1790976716); } }
    public static string ABILITY_DESC_9 { get { return GetString(-1027604768); } }
    /// <summary>
    /// _93 is exactly 31 above _83, since only the tens digit changes.
    /// </summary>
    public static string ABILITY_DESC_93 { get { return GetString(-1790976685); } }
    /// <summary>
    /// The NAME run mirrors the DESC run. The gap between the "_1" suffix here and _34 is again
    /// 1361, because both strings have the same length and only their last two characters differ.
    /// </summary>
    public static string ABILITY_NAME__1 { get { return GetString(-1625871439); } }
    /// <summary>
    /// Single-digit and two-digit names with one prefix sit far apart, because the extra character
    /// multiplies the whole prefix hash by 31 once more and wraps. _0 here is -745184175, _34 is
    /// -1625872800.
    /// </summary>
    public static string ABILITY_NAME_0 { get { return GetString(-745184175); } }
    public static string ABILITY_NAME_1 { get { return GetString(-745184174); } }
    public static string ABILITY_NAME_2 { get { return GetString(-745184173); } }
    public static string ABILITY_NAME_34 { get { return GetString(-1625872800); } }
    public static string ABILITY_NAME_35 { get { return GetString(-1625872799); } }
    public static string ABILITY_NAME_36 { get { return GetString(-1625872798); } }
    public static string ABILITY_NAME_37 { get { return GetString(-1625872797); } }
    public static string ABILITY_NAME_38 { get { return GetString(-1625872796); } }
    public static string ABILITY_NAME_39 { get { return GetString(-1625872795); } }
    public static string ABILITY_NAME_4 { get { return GetString(-745184171); } }
    /// <summary>
    /// _40 is 22 above _39 (-1625872795 + 22 = -1625872773), the same tens-over-units step seen in
    /// every two-digit run.
    /// </summary>
    public static string ABILITY_NAME_40 { get { return GetString(-1625872773); } }
    public static string ABILITY_NAME_41 { get { return GetString(-1625872772); } }
    public static string ABILITY_NAME_42 { get { return GetString(-1625872771); } }
    public static string ABILITY_NAME_43 { get { return GetString(-1625872770); } }
    public static string ABILITY_NAME_5 { get { return GetString(-745184170); } }
    public static string ABILITY_NAME_55 { get { return GetString(-1625872737); } }
    public static string ABILITY_NAME_56 { get { return GetString(-1625872736); } }
    public static string ABILITY_NAME_6 { get { return GetString(-745184169); } }
    public static string ABILITY_NAME_60 { get { return GetString(-1625872711); } }
    public static string ABILITY_NAME_66 { get { return GetString(-1625872705); } }
    public static string ABILITY_NAME_67 { get { return GetString(-1625872704); } }
    public static string ABILITY_NAME_7 { get { return GetString(-745184168); } }
    public static string ABILITY_NAME_8 { get { return GetString(-745184167); } }
    public static string ABILITY_NAME_80 { get { return GetString(-1625872649); } }
    public static string ABILITY_NAME_81 { get { return GetString(-1625872648); } }
    public static string ABILITY_NAME_83 { get { return GetString(-1625872646); } }
    public static string ABILITY_NAME_9 { get { return GetString(-745184166); } }
    public static string ABILITY_NAME_93 { get { return GetString(-1625872615); } }
    /// <summary>
    /// These four names differ in length and in characters well before the end. Hash spreads such
    /// names across the whole int range, so their constants show no pattern.
    /// </summary>
    public static string ACCOUNT_ERROR { get { return GetString(-801712842); } }
    public static string ACCOUNT_ERROR_VERSION_CONFLICT { get { return GetString(-96808094); } }
    public static string ACCOUNT_ERROR_VERSION_CONFLICT_OVERWRITE { get { return GetString(-1718908210); } }
    public static string ACCOUNT_ERROR_VERSION_CONFLICT_USE { get { return GetString(-265630966); } }
    /// <summary>
    /// _0 to _9 run from 646102322 to 646102331, one per digit. A missing entry shows that number
    /// on screen.
    /// </summary>
    public static string ACHIEVEMENT_DESC_0 { get { return GetString(646102322); } }
    public static string ACHIEVEMENT_DESC_1 { get { return GetString(646102323); } }
    /// <summary>
    /// The two-digit run starts here at -1445664419. _10 to _19 step by one.
    /// </summary>
    public static string ACHIEVEMENT_DESC_10 { get { return GetString(-1445664419); } }
    public static string ACHIEVEMENT_DESC_11 { get { return GetString(-1445664418); } }
    public static string ACHIEVEMENT_DESC_12 { get { return GetString(-1445664417); } }
    public static string ACHIEVEMENT_DESC_13 { get { return GetString(-1445664416); } }
    public static string ACHIEVEMENT_DESC_14 { get { return GetString(-1445664415); } }
    public static string ACHIEVEMENT_DESC_15 { get { return GetString(-1445664414); } }
    public static string ACHIEVEMENT_DESC_16 { get { return GetString(-1445664413); } }
    public static string ACHIEVEMENT_DESC_17 { get { return GetString(-1445664412); } }
    public static string ACHIEVEMENT_DESC_18 { get { return GetString(-1445664411); } }
    public static string ACHIEVEMENT_DESC_19 { get { return GetString(-1445664410); } }
    public static string ACHIEVEMENT_DESC_2 { get { return GetString(646102324); } }
    /// <summary>
    /// _20 is 22 above _19 (-1445664410 + 22 = -1445664388).
    /// </summary>
    public static string ACHIEVEMENT_DESC_20 { get { return GetString(-1445664388); } }
    public static string ACHIEVEMENT_DESC_21 { get { return GetString(-1445664387); } }
    public static string ACHIEVEMENT_DESC_22 { get { return GetString(-1445664386); } }
    public static string ACHIEVEMENT_DESC_23 { get { return GetString(-1445664385); } }
    public static string ACHIEVEMENT_DESC_24 { get { return GetString(-1445664384); } }
    public static string ACHIEVEMENT_DESC_25 { get { return GetString(-1445664383); } }
    public static string ACHIEVEMENT_DESC_26 { get { return GetString(-1445664382); } }
    public static string ACHIEVEMENT_DESC_27 { get { return GetString(-1445664381); } }
    public static string ACHIEVEMENT_DESC_28 { get { return GetString(-1445664380); } }
    public static string ACHIEVEMENT_DESC_29 { get { return GetString(-1445664379); } }
    /// <summary>
    /// _3 resumes the single-digit run at 646102325, one above _2, although it is listed after _29.
    /// </summary>
    public static string ACHIEVEMENT_DESC_3 { get { return GetString(646102325); } }
    public static string ACHIEVEMENT_DESC_4 { get { return GetString(646102326); } }
    public static string ACHIEVEMENT_DESC_5 { get { return GetString(646102327); } }
    public static string ACHIEVEMENT_DESC_6 { get { return GetString(646102328); } }
    public static string ACHIEVEMENT_DESC_7 { get { return GetString(646102329); } }
    public static string ACHIEVEMENT_DESC_8 { get { return GetString(646102330); } }
    public static string ACHIEVEMENT_DESC_9 { get { return GetString(646102331); } }
    /// <summary>
    /// The NAME run has the same shape as DESC: 928522924 for _0, rising by one to 928522933 for
    /// _9.
    /// </summary>
    public static string ACHIEVEMENT_NAME_0 { get { return GetString(928522924); } }
    public static string ACHIEVEMENT_NAME_1 { get { return GetString(928522925); } }
    /// <summary>
    /// _10 starts the two-digit run at -1280560349. _20 later sits 22 above _19.
    /// </summary>
    public static string ACHIEVEMENT_NAME_10 { get { return GetString(-1280560349); } }
    public static string ACHIEVEMENT_NAME_11 { get { return GetString(-1280560348); } }
    public static string ACHIEVEMENT_NAME_12 { get { return GetString(-1280560347); } }
    public static string ACHIEVEMENT_NAME_13 { get { return GetString(-1280560346); } }
    public static string ACHIEVEMENT_NAME_14 { get { return GetString(-1280560345); } }
    public static string ACHIEVEMENT_NAME_15 { get { return GetString(-1280560344); } }
    public static string ACHIEVEMENT_NAME_16 { get { return GetString(-1280560343); } }
    public static string ACHIEVEMENT_NAME_17 { get { return GetString(-1280560342); } }
    public static string ACHIEVEMENT_NAME_18 { get { return GetString(-1280560341); } }
    public static string ACHIEVEMENT_NAME_19 { get { return GetString(-1280560340); } }
    public static string ACHIEVEMENT_NAME_2 { get { return GetString(928522926); } }
    /// <summary>
    /// -1280560340 + 22 = -1280560318, the usual step from a 9 to a 0 as the tens digit rises.
    /// </summary>
    public static string ACHIEVEMENT_NAME_20 { get { return GetString(-1280560318); } }
    public static string ACHIEVEMENT_NAME_21 { get { return GetString(-1280560317); } }
    public static string ACHIEVEMENT_NAME_22 { get { return GetString(-1280560316); } }
    public static string ACHIEVEMENT_NAME_23 { get { return GetString(-1280560315); } }
    public static string ACHIEVEMENT_NAME_24 { get { return GetString(-1280560314); } }
    public static string ACHIEVEMENT_NAME_25 { get { return GetString(-1280560313); } }
    public static string ACHIEVEMENT_NAME_26 { get { return GetString(-1280560312); } }
    public static string ACHIEVEMENT_NAME_27 { get { return GetString(-1280560311); } }
    public static string ACHIEVEMENT_NAME_28 { get { return GetString(-1280560310); } }
    public static string ACHIEVEMENT_NAME_29 { get { return GetString(-1280560309); } }
    public static string ACHIEVEMENT_NAME_3 { get { return GetString(928522927); } }
    public static string ACHIEVEMENT_NAME_4 { get { return GetString(928522928); } }
    public static string ACHIEVEMENT_NAME_5 { get { return GetString(928522929); } }
    public static string ACHIEVEMENT_NAME_6 { get { return GetString(928522930); } }
    public static string ACHIEVEMENT_NAME_7 { get { return GetString(928522931); } }
    public static string ACHIEVEMENT_NAME_8 { get { return GetString(928522932); } }
    public static string ACHIEVEMENT_NAME_9 { get { return GetString(928522933); } }
    /// <summary>
    /// DESC and NAME of the same skin are 293882 apart, from comparing "NAME" with "DESC" character
    /// by character: 31^3*10 + 31^2*(-4) + 31*(-6) + 2.
    /// </summary>
    public static string CHARACTER_0_SKIN_0_DESC { get { return GetString(2136172029); } }
    public static string CHARACTER_0_SKIN_0_NAME { get { return GetString(2136465911); } }
    /// <summary>
    /// The skin digit has five characters after it, so raising it by one adds 31^5 = 28629151. Here
    /// 2136172029 + 28629151 overflows and wraps to -2130166116.
    /// </summary>
    public static string CHARACTER_0_SKIN_1_DESC { get { return GetString(-2130166116); } }
    public static string CHARACTER_0_SKIN_1_NAME { get { return GetString(-2129872234); } }
    public static string CHARACTER_0_SKIN_2_DESC { get { return GetString(-2101536965); } }
    public static string CHARACTER_0_SKIN_2_NAME { get { return GetString(-2101243083); } }
    /// <summary>
    /// The same 28629151 step stays inside the int range for character 1: 1842769022 becomes
    /// 1871398173 with no wrap.
    /// </summary>
    public static string CHARACTER_1_SKIN_0_DESC { get { return GetString(1842769022); } }
    public static string CHARACTER_1_SKIN_0_NAME { get { return GetString(1843062904); } }
    public static string CHARACTER_1_SKIN_1_DESC { get { return GetString(1871398173); } }
    public static string CHARACTER_1_SKIN_1_NAME { get { return GetString(1871692055); } }
    public static string CHARACTER_1_SKIN_2_DESC { get { return GetString(1900027324); } }
    public static string CHARACTER_1_SKIN_2_NAME { get { return GetString(1900321206); } }
    /// <summary>
    /// Properties exist only for the character numbers listed here. A skin of any other number has
    /// no property and has to be read through GetString(string) or GetStringFormat.
    /// </summary>
    public static string CHARACTER_10_SKIN_0_DESC { get { return GetString(188216344); } }
    public static string CHARACTER_10_SKIN_0_NAME { get { return GetString(188510226); } }
    public static string CHARACTER_10_SKIN_1_DESC { get { return GetString(216845495); } }
    public static string CHARACTER_10_SKIN_1_NAME { get { return GetString(217139377); } }
    public static string CHARACTER_10_SKIN_2_DESC { get { return GetString(245474646); } }
    public static string CHARACTER_10_SKIN_2_NAME { get { return GetString(245768528); } }
    /// <summary>
    /// Character 12 follows the same pattern: the NAME constant is 293882 above the DESC one
    /// (-398589670 + 293882 = -398295788).
    /// </summary>
    public static string CHARACTER_12_SKIN_0_DESC { get { return GetString(-398589670); } }
    public static string CHARACTER_12_SKIN_0_NAME { get { return GetString(-398295788); } }
    public static string CHARACTER_12_SKIN_1_DESC { get { return GetString(-369960519); } }
    public static string CHARACTER_12_SKIN_1_NAME { get { return GetString(-369666637); } }
    public static string CHARACTER_12_SKIN_2_DESC { get { return GetString(-341331368); } }
    public static string CHARACTER_12_SKIN_2_NAME { get { return GetString(-341037486); } }
    /// <summary>
    /// Raising the skin digit for character 17 again adds 28629151: -1865604705 becomes
    /// -1836975554.
    /// </summary>
    public static string CHARACTER_17_SKIN_0_DESC { get { return GetString(-1865604705); } }
    public static string CHARACTER_17_SKIN_0_NAME { get { return GetString(-1865310823); } }
    public static string CHARACTER_17_SKIN_1_DESC { get { return GetString(-1836975554); } }
    public static string CHARACTER_17_SKIN_1_NAME { get { return GetString(-1836681672); } }
    public static string CHARACTER_17_SKIN_2_DESC { get { return GetString(-1808346403); } }
    public static string CHARACTER_17_SKIN_2_NAME { get { return GetString(-1808052521); } }
    /// <summary>
    /// A digit with twelve characters after it moves the hash by the same wrapped amount,
    /// -293403007, wherever it sits. CHARACTER_1_SKIN_0_DESC to CHARACTER_2_SKIN_0_DESC and
    /// DIFFICULTY_0_DESCRIPTION to DIFFICULTY_1_DESCRIPTION both show it.
    /// </summary>
    public static string CHARACTER_2_SKIN_0_DESC { get { return GetString(1549366015); } }
    public static string CHARACTER_2_SKIN_0_NAME { get { return GetString(1549659897); } }
    public static string CHARACTER_2_SKIN_1_DESC { get { return GetString(1577995166); } }
    public static string CHARACTER_2_SKIN_1_NAME { get { return GetString(1578289048); } }
    public static string CHARACTER_2_SKIN_2_DESC { get { return GetString(1606624317); } }
    public static string CHARACTER_2_SKIN_2_NAME { get { return GetString(1606918199); } }
    /// <summary>
    /// _0, _1 and _2 step by one from 201881059. _7 sits seven above _0, at 201881066.
    /// </summary>
    public static string CHARACTER_BIO_0 { get { return GetString(201881059); } }
    public static string CHARACTER_BIO_1 { get { return GetString(201881060); } }
    /// <summary>
    /// _10, _12 and _17 are 2 and 7 apart, the differences of their units digits.
    /// </summary>
    public static string CHARACTER_BIO_10 { get { return GetString(1963345612); } }
    public static string CHARACTER_BIO_12 { get { return GetString(1963345614); } }
    public static string CHARACTER_BIO_17 { get { return GetString(1963345619); } }
    public static string CHARACTER_BIO_2 { get { return GetString(201881061); } }
    public static string CHARACTER_BIO_7 { get { return GetString(201881066); } }
    /// <summary>
    /// BIO_LONG uses the same digits as BIO, but the longer prefix gives unrelated bases. _7 is
    /// still seven above _0: -1751499430 + 7 = -1751499423.
    /// </summary>
    public static string CHARACTER_BIO_LONG_0 { get { return GetString(-1751499430); } }
    public static string CHARACTER_BIO_LONG_1 { get { return GetString(-1751499429); } }
    public static string CHARACTER_BIO_LONG_10 { get { return GetString(1538092597); } }
    public static string CHARACTER_BIO_LONG_12 { get { return GetString(1538092599); } }
    public static string CHARACTER_BIO_LONG_17 { get { return GetString(1538092604); } }
    public static string CHARACTER_BIO_LONG_7 { get { return GetString(-1751499423); } }
    /// <summary>
    /// _17 to _20 adds 31 - 7 = 24, and _20 to _35 adds 31 + 5 = 36, giving -950098677.
    /// </summary>
    public static string CHARACTER_INTRO_TEXT_0 { get { return GetString(107898983); } }
    public static string CHARACTER_INTRO_TEXT_1 { get { return GetString(107898984); } }
    public static string CHARACTER_INTRO_TEXT_17 { get { return GetString(-950098737); } }
    public static string CHARACTER_INTRO_TEXT_20 { get { return GetString(-950098713); } }
    public static string CHARACTER_INTRO_TEXT_35 { get { return GetString(-950098677); } }
    public static string CHARACTER_INTRO_TEXT_36 { get { return GetString(-950098676); } }
    public static string CHARACTER_INTRO_TEXT_37 { get { return GetString(-950098675); } }
    /// <summary>
    /// Single digits step by one from -1995543182. The two-digit run starts at _10.
    /// </summary>
    public static string CHARACTER_NAME_0 { get { return GetString(-1995543182); } }
    public static string CHARACTER_NAME_1 { get { return GetString(-1995543181); } }
    public static string CHARACTER_NAME_10 { get { return GetString(-1732296419); } }
    /// <summary>
    /// _100 has three digits, so it follows neither run and lands at 2133385907.
    /// </summary>
    public static string CHARACTER_NAME_100 { get { return GetString(2133385907); } }
    public static string CHARACTER_NAME_11 { get { return GetString(-1732296418); } }
    public static string CHARACTER_NAME_12 { get { return GetString(-1732296417); } }
    public static string CHARACTER_NAME_13 { get { return GetString(-1732296416); } }
    public static string CHARACTER_NAME_14 { get { return GetString(-1732296415); } }
    public static string CHARACTER_NAME_15 { get { return GetString(-1732296414); } }
    public static string CHARACTER_NAME_16 { get { return GetString(-1732296413); } }
    public static string CHARACTER_NAME_17 { get { return GetString(-1732296412); } }
    public static string CHARACTER_NAME_18 { get { return GetString(-1732296411); } }
    public static string CHARACTER_NAME_19 { get { return GetString(-1732296410); } }
    public static string CHARACTER_NAME_2 { get { return GetString(-1995543180); } }
    /// <summary>
    /// _20, _30 and _40 each sit 22 above the member ending in 9 before them.
    /// </summary>
    public static string CHARACTER_NAME_20 { get { return GetString(-1732296388); } }
    public static string CHARACTER_NAME_21 { get { return GetString(-1732296387); } }
    public static string CHARACTER_NAME_22 { get { return GetString(-1732296386); } }
    public static string CHARACTER_NAME_23 { get { return GetString(-1732296385); } }
    public static string CHARACTER_NAME_24 { get { return GetString(-1732296384); } }
    public static string CHARACTER_NAME_25 { get { return GetString(-1732296383); } }
    public static string CHARACTER_NAME_26 { get { return GetString(-1732296382); } }
    public static string CHARACTER_NAME_27 { get { return GetString(-1732296381); } }
    public static string CHARACTER_NAME_28 { get { return GetString(-1732296380); } }
    public static string CHARACTER_NAME_29 { get { return GetString(-1732296379); } }
    public static string CHARACTER_NAME_3 { get { return GetString(-1995543179); } }
    public static string CHARACTER_NAME_30 { get { return GetString(-1732296357); } }
    public static string CHARACTER_NAME_31 { get { return GetString(-1732296356); } }
    public static string CHARACTER_NAME_32 { get { return GetString(-1732296355); } }
    public static string CHARACTER_NAME_33 { get { return GetString(-1732296354); } }
    public static string CHARACTER_NAME_34 { get { return GetString(-1732296353); } }
    public static string CHARACTER_NAME_35 { get { return GetString(-1732296352); } }
    public static string CHARACTER_NAME_36 { get { return GetString(-1732296351); } }
    public static string CHARACTER_NAME_37 { get { return GetString(-1732296350); } }
    public static string CHARACTER_NAME_38 { get { return GetString(-1732296349); } }
    public static string CHARACTER_NAME_39 { get { return GetString(-1732296348); } }
    public static string CHARACTER_NAME_4 { get { return GetString(-1995543178); } }
    public static string CHARACTER_NAME_40 { get { return GetString(-1732296326); } }
    public static string CHARACTER_NAME_5 { get { return GetString(-1995543177); } }
    public static string CHARACTER_NAME_6 { get { return GetString(-1995543176); } }
    public static string CHARACTER_NAME_7 { get { return GetString(-1995543175); } }
    public static string CHARACTER_NAME_8 { get { return GetString(-1995543174); } }
    public static string CHARACTER_NAME_9 { get { return GetString(-1995543173); } }
    /// <summary>
    /// _99 is 164 above _40 (31*5 for the tens digit plus 9 for the units), giving -1732296162.
    /// </summary>
    public static string CHARACTER_NAME_99 { get { return GetString(-1732296162); } }
    /// <summary>
    /// A new property needs a constant equal to Hash of its reformatted name. A wrong constant does
    /// not fail when the code is built; it only shows the number on screen at run time.
    /// </summary>
    public static string COMBAT_TEXT_CRITICAL { get { return GetString(-353474458); } }
    public static string COMBAT_TEXT_EVADE { get { return GetString(648115914); } }
    public static string COMBAT_TEXT_EXECUTE { get { return GetString(130076078); } }
    public static string COMBAT_TEXT_FREEZE { get { return GetString(-1358187234); } }
    public static string COMBAT_TEXT_RESIST { get { return GetString(-1026222479); } }
    public static string COMBAT_TEXT_REVIVE_COUNTDOWN { get { return GetString(-31542930); } }
    public static string COMBAT_TEXT_REVIVE_PLAYER { get { return GetString(458639524); } }
    public static string COMBAT_TEXT_SHIELD { get { return GetString(-995124752); } }
    public static string COMBAT_TEXT_STUN { get { return GetString(298417409); } }
    /// <summary>
    /// The SYNERGY names differ in length and spelling near the end, so their constants fall far
    /// apart and cannot be derived from one another.
    /// </summary>
    public static string COMBAT_TEXT_SYNERGY_ACTIVATED { get { return GetString(-1317294190); } }
    public static string COMBAT_TEXT_SYNERGY_FAILED { get { return GetString(969041404); } }
    public static string COMBAT_TEXT_SYNERGY_SUCCESS { get { return GetString(-805067260); } }
    /// <summary>
    /// Panel and line digits form a small grid. The line digit moves the hash by 1 and the panel
    /// digit, with two characters after it, by 961: PANEL_1_1 is -739774438 and PANEL_2_1 is
    /// -739773477.
    /// </summary>
    public static string COMIC_TUTORIAL_INTRO_PAGE_1_PANEL_1_1 { get { return GetString(-739774438); } }
    public static string COMIC_TUTORIAL_INTRO_PAGE_1_PANEL_1_2 { get { return GetString(-739774437); } }
    public static string COMIC_TUTORIAL_INTRO_PAGE_1_PANEL_2_1 { get { return GetString(-739773477); } }
    public static string COMIC_TUTORIAL_INTRO_PAGE_1_PANEL_2_2 { get { return GetString(-739773476); } }
    public static string COMIC_TUTORIAL_INTRO_PAGE_1_PANEL_2_3 { get { return GetString(-739773475); } }
    public static string COMIC_TUTORIAL_INTRO_PAGE_1_PANEL_3_1 { get { return GetString(-739772516); } }
    public static string COMIC_TUTORIAL_INTRO_PAGE_1_PANEL_3_2 { get { return GetString(-739772515); } }
    public static string COMIC_TUTORIAL_INTRO_PAGE_1_PANEL_3_3 { get { return GetString(-739772514); } }
    /// <summary>
    /// PANEL_4 has no line suffix, so its name is two characters shorter and its constant unrelated
    /// to the grid above.
    /// </summary>
    public static string COMIC_TUTORIAL_INTRO_PAGE_1_PANEL_4 { get { return GetString(-1243226517); } }
    public static string COMIC_TUTORIAL_INTRO_PAGE_2_PANEL_1 { get { return GetString(1244286313); } }
    /// <summary>
    /// OUTRO keys are separate entries from INTRO keys. Sharing page and panel numbers links
    /// nothing between them.
    /// </summary>
    public static string COMIC_TUTORIAL_OUTRO_PAGE_1_PANEL_1_1 { get { return GetString(1396246107); } }
    public static string COMIC_TUTORIAL_OUTRO_PAGE_1_PANEL_1_2 { get { return GetString(1396246108); } }
    /// <summary>
    /// Page 2 of the outro keeps the 961 step per panel: -400705252, -400704291, -400703330,
    /// -400702369 for panels 1 to 4.
    /// </summary>
    public static string COMIC_TUTORIAL_OUTRO_PAGE_2_PANEL_1_1 { get { return GetString(-400705252); } }
    public static string COMIC_TUTORIAL_OUTRO_PAGE_2_PANEL_1_2 { get { return GetString(-400705251); } }
    public static string COMIC_TUTORIAL_OUTRO_PAGE_2_PANEL_1_3 { get { return GetString(-400705250); } }
    public static string COMIC_TUTORIAL_OUTRO_PAGE_2_PANEL_2_1 { get { return GetString(-400704291); } }
    public static string COMIC_TUTORIAL_OUTRO_PAGE_2_PANEL_2_2 { get { return GetString(-400704290); } }
    public static string COMIC_TUTORIAL_OUTRO_PAGE_2_PANEL_3_1 { get { return GetString(-400703330); } }
    public static string COMIC_TUTORIAL_OUTRO_PAGE_2_PANEL_3_2 { get { return GetString(-400703329); } }
    public static string COMIC_TUTORIAL_OUTRO_PAGE_2_PANEL_4_1 { get { return GetString(-400702369); } }
    /// <summary>
    /// Each currency's DESC, LONGNAME, SHORTNAME and SYMBOL are separate entries. Nothing ties a
    /// symbol to its names except the shared text of their keys.
    /// </summary>
    public static string CURRENCY_HARD_DESC { get { return GetString(-1122399561); } }
    public static string CURRENCY_HARD_LONGNAME { get { return GetString(1932764205); } }
    public static string CURRENCY_HARD_SHORTNAME { get { return GetString(1912439937); } }
    public static string CURRENCY_HARD_SYMBOL { get { return GetString(-141456322); } }
    /// <summary>
    /// PREMIUMSOFT is read as one word in the key, so a file line must spell it without a separator
    /// for these constants to match.
    /// </summary>
    public static string CURRENCY_PREMIUMSOFT_DESC { get { return GetString(1574078365); } }
    public static string CURRENCY_PREMIUMSOFT_LONGNAME { get { return GetString(-474497517); } }
    public static string CURRENCY_PREMIUMSOFT_SHORTNAME { get { return GetString(301770587); } }
    public static string CURRENCY_PREMIUMSOFT_SYMBOL { get { return GetString(1308551076); } }
    public static string CURRENCY_SOFT_DESC { get { return GetString(1792902872); } }
    public static string CURRENCY_SOFT_LONGNAME { get { return GetString(1751820238); } }
    public static string CURRENCY_SOFT_SHORTNAME { get { return GetString(598144256); } }
    public static string CURRENCY_SOFT_SYMBOL { get { return GetString(1145504799); } }
    /// <summary>
    /// A property with no file entry shows 575874237 here. Every language file needs this key for
    /// the text to appear.
    /// </summary>
    public static string CURRENCY_WATCH_AD_VIDEO { get { return GetString(575874237); } }
    /// <summary>
    /// The _0 and _1 pairs step by one: 337113668 and 337113669. Names containing "HOLO" and
    /// "HOLOGRAHAM" are different keys that hash unrelatedly, so each spelling needs its own file
    /// line.
    /// </summary>
    public static string DIALOG_TUTORIAL_ABILITIES_DASH_0 { get { return GetString(337113668); } }
    public static string DIALOG_TUTORIAL_ABILITIES_DASH_1 { get { return GetString(337113669); } }
    public static string DIALOG_TUTORIAL_ABILITIES_EMMA_0 { get { return GetString(376639598); } }
    public static string DIALOG_TUTORIAL_ABILITIES_HOLOGRAHAM_0 { get { return GetString(2006940602); } }
    public static string DIALOG_TUTORIAL_ABILITIES_XENO_0 { get { return GetString(913248544); } }
    public static string DIALOG_TUTORIAL_ASSIST_DASH_0 { get { return GetString(-1142541553); } }
    public static string DIALOG_TUTORIAL_ASSIST_HOLO_0 { get { return GetString(-1015297465); } }
    /// <summary>
    /// COMPLETE_DASH_0 and COMPLETE_HOLOGRAHAM_0 share only the prefix, so their constants bear no
    /// fixed relation.
    /// </summary>
    public static string DIALOG_TUTORIAL_COMPLETE_DASH_0 { get { return GetString(-443864897); } }
    public static string DIALOG_TUTORIAL_COMPLETE_HOLOGRAHAM_0 { get { return GetString(569420277); } }
    public static string DIALOG_TUTORIAL_DEFEATALL_HOLO_0 { get { return GetString(-106630538); } }
    public static string DIALOG_TUTORIAL_DEFEATALL_XENO_0 { get { return GetString(342260250); } }
    public static string DIALOG_TUTORIAL_EMMA_XENO_DOWN { get { return GetString(1025731994); } }
    public static string DIALOG_TUTORIAL_FIRE_DASH_0 { get { return GetString(-1961770974); } }
    public static string DIALOG_TUTORIAL_FIRE_DASH_1 { get { return GetString(-1961770973); } }
    public static string DIALOG_TUTORIAL_FIRE_HOLOGRAHAM_0 { get { return GetString(1290988312); } }
    /// <summary>
    /// INTRO pairs again step by one: 1629109152 and 1629109153, then 616845334 and 616845335.
    /// </summary>
    public static string DIALOG_TUTORIAL_INTRO_DASH_0 { get { return GetString(1629109152); } }
    public static string DIALOG_TUTORIAL_INTRO_DASH_1 { get { return GetString(1629109153); } }
    public static string DIALOG_TUTORIAL_INTRO_HOLOGRAHAM_0 { get { return GetString(616845334); } }
    public static string DIALOG_TUTORIAL_INTRO_HOLOGRAHAM_1 { get { return GetString(616845335); } }
    public static string DIALOG_TUTORIAL_SCRAPRS_START_HOLOGRAHAM_0 { get { return GetString(-1281774707); } }
    public static string DIALOG_TUTORIAL_SYNERGY_DASH_0 { get { return GetString(1826827781); } }
    public static string DIALOG_TUTORIAL_SYNERGY_EMMA_0 { get { return GetString(1866353711); } }
    public static string DIALOG_TUTORIAL_SYNERGY_HOLO_0 { get { return GetString(1954071869); } }
    public static string DIALOG_TUTORIAL_TARGETING_DASH_0 { get { return GetString(-111137605); } }
    public static string DIALOG_TUTORIAL_TARGETING_HOLOGRAHAM_0 { get { return GetString(123322609); } }
    /// <summary>
    /// _0 to _2 step by one from -468980564. Each DESCRIPTION key runs twelve more steps of Hash,
    /// which scatters it far from its short partner.
    /// </summary>
    public static string DIFFICULTY_0 { get { return GetString(-468980564); } }
    public static string DIFFICULTY_0_DESCRIPTION { get { return GetString(705151177); } }
    public static string DIFFICULTY_1 { get { return GetString(-468980563); } }
    public static string DIFFICULTY_1_DESCRIPTION { get { return GetString(411748170); } }
    public static string DIFFICULTY_2 { get { return GetString(-468980562); } }
    public static string DIFFICULTY_2_DESCRIPTION { get { return GetString(118345163); } }
    /// <summary>
    /// The text of this key comes only from the file. With no entry, 299799380 is shown rather than
    /// any blank.
    /// </summary>
    public static string EMPTY_SPACE { get { return GetString(299799380); } }
    /// <summary>
    /// _2, _4 and _8 sit 1, 3 and 7 above _1 (1935809496), the differences of their final digits.
    /// _16 starts a two-digit run.
    /// </summary>
    public static string EQUIPMENTSLOTTYPE_1 { get { return GetString(1935809496); } }
    public static string EQUIPMENTSLOTTYPE_16 { get { return GetString(-119447714); } }
    public static string EQUIPMENTSLOTTYPE_2 { get { return GetString(1935809497); } }
    public static string EQUIPMENTSLOTTYPE_4 { get { return GetString(1935809499); } }
    public static string EQUIPMENTSLOTTYPE_8 { get { return GetString(1935809503); } }
    /// <summary>
    /// Error strings are looked up like any other entry. If a file lacks one, the user sees a
    /// signed number such as -2057238319 for ERROR_ERROR.
    /// </summary>
    public static string ERROR_DISCONNECTED_FROM_SERVER { get { return GetString(1883676651); } }
    public static string ERROR_ERROR { get { return GetString(-2057238319); } }
    public static string ERROR_INSUFFICIENT_FUNDS { get { return GetString(864956073); } }
    public static string ERROR_UNIT_ALREADY_HIRED { get { return GetString(1325292869); } }
    public static string ERROR_VERSION_OUT_OF_DATE { get { return GetString(-1783953625); } }
    /// <summary>
    /// Names of equal length with a shared prefix land close together. GENERIC_AURA, GENERIC_COST
    /// and GENERIC_FREE all fall near 2083 million, since only their last four characters differ.
    /// </summary>
    public static string GENERIC_AURA { get { return GetString(2083582699); } }
    public static string GENERIC_CANCEL { get { return GetString(906886658); } }
    public static string GENERIC_CONTINUE { get { return GetString(-804309457); } }
    public static string GENERIC_COST { get { return GetString(2083636565); } }
    /// <summary>
    /// GENERIC_EQUIP, GENERIC_FUNDS and GENERIC_LEVEL also share a length, and their constants
    /// cluster between 170 and 177 million.
    /// </summary>
    public static string GENERIC_EQUIP { get { return GetString(170132360); } }
    public static string GENERIC_EQUIPPED { get { return GetString(351806567); } }
    public static string GENERIC_EQUIPPED_ON { get { return GetString(949329079); } }
    public static string GENERIC_EXPERIENCE { get { return GetString(-311943950); } }
    public static string GENERIC_EXPERIENCE_SHORT { get { return GetString(374804175); } }
    public static string GENERIC_FREE { get { return GetString(2083728372); } }
    public static string GENERIC_FUNDS { get { return GetString(171168166); } }
    public static string GENERIC_INTERACTION { get { return GetString(-878609558); } }
    public static string GENERIC_INTERACTION_BROKEN { get { return GetString(1472406090); } }
    public static string GENERIC_INTERACTION_TAP { get { return GetString(-563205842); } }
    public static string GENERIC_LEVEL { get { return GetString(176240348); } }
    public static string GENERIC_LEVEL_PREVIEW { get { return GetString(2015277381); } }
    public static string GENERIC_LEVEL_SHORT { get { return GetString(317428025); } }
    public static string GENERIC_LEVEL_UP { get { return GetString(1926265566); } }
    public static string GENERIC_LOADING { get { return GetString(2130117268); } }
    /// <summary>
    /// This property and GetString(Keys.GENERIC_OK) read the same entry. On a miss the enum path
    /// shows "GENERIC_OK", while this property shows "797698404".
    /// </summary>
    public static string GENERIC_OK { get { return GetString(797698404); } }
    public static string GENERIC_PURCHASE { get { return GetString(1506217609); } }
    public static string GENERIC_PURCHASED { get { return GetString(-551894309); } }
    public static string GENERIC_READY { get { return GetString(181761275); } }
    public static string GENERIC_SELECT { get { return GetString(1368589444); } }
    public static string GENERIC_TAP_TO_CONTINUE { get { return GetString(1676144807); } }
    public static string GENERIC_UNEQUIP { get { return GetString(1503179407); } }
    public static string GENERIC_UPGRADE { get { return GetString(1562295156); } }
    /// <summary>
    /// Codes 0 to 5 step by one from 1583498044. A code outside that range has no property.
    /// </summary>
    public static string IAP_ERROR_CODE_0 { get { return GetString(1583498044); } }
    public static string IAP_ERROR_CODE_1 { get { return GetString(1583498045); } }
    public static string IAP_ERROR_CODE_2 { get { return GetString(1583498046); } }
    public static string IAP_ERROR_CODE_3 { get { return GetString(1583498047); } }
    public static string IAP_ERROR_CODE_4 { get { return GetString(1583498048); } }
    public static string IAP_ERROR_CODE_5 { get { return GetString(1583498049); } }
    /// <summary>
    /// _100 and _500 are 3844 apart (273246318 + 3844 = 273250162), which is 4 * 961, the hundreds
    /// digit rising by four.
    /// </summary>
    public static string IAP_HARDCURRENCYPACK_100 { get { return GetString(273246318); } }
    /// <summary>
    /// Four-digit packs step by 31^3 per thousands digit: _1100 to _2400 adds 29791 + 3*961 =
    /// 32674, giving -119265051.
    /// </summary>
    public static string IAP_HARDCURRENCYPACK_1100 { get { return GetString(-119297725); } }
    public static string IAP_HARDCURRENCYPACK_15000 { get { return GetString(596857033); } }
    public static string IAP_HARDCURRENCYPACK_2400 { get { return GetString(-119265051); } }
    public static string IAP_HARDCURRENCYPACK_500 { get { return GetString(273250162); } }
    public static string IAP_HARDCURRENCYPACK_5200 { get { return GetString(-119177600); } }
    public static string IAP_HARDCURRENCYPACK_8400 { get { return GetString(-119086305); } }
    /// <summary>
    /// The DESC packs keep the same gaps: _100 to _500 is again 3844, from 893095654 to 893099498.
    /// </summary>
    public static string IAP_HARDCURRENCYPACK_DESC_100 { get { return GetString(893095654); } }
    public static string IAP_HARDCURRENCYPACK_DESC_1100 { get { return GetString(1916162507); } }
    public static string IAP_HARDCURRENCYPACK_DESC_15000 { get { return GetString(-728385215); } }
    public static string IAP_HARDCURRENCYPACK_DESC_2400 { get { return GetString(1916195181); } }
    public static string IAP_HARDCURRENCYPACK_DESC_500 { get { return GetString(893099498); } }
    public static string IAP_HARDCURRENCYPACK_DESC_5200 { get { return GetString(1916282632); } }
    public static string IAP_HARDCURRENCYPACK_DESC_8400 { get { return GetString(1916373927); } }
    /// <summary>
    /// _0 to _4 step by one from 1692446506.
    /// </summary>
    public static string ITEMCLASSIFICATION_0 { get { return GetString(1692446506); } }
    public static string ITEMCLASSIFICATION_1 { get { return GetString(1692446507); } }
    public static string ITEMCLASSIFICATION_2 { get { return GetString(1692446508); } }
    public static string ITEMCLASSIFICATION_3 { get { return GetString(1692446509); } }
    public static string ITEMCLASSIFICATION_4 { get { return GetString(1692446510); } }
    /// <summary>
    /// TIER0 to TIER9 run from 1502958989 to 1502958998. TIER10 is one character longer and lands
    /// at -652911518.
    /// </summary>
    public static string ITEMRARITY_TIER0 { get { return GetString(1502958989); } }
    public static string ITEMRARITY_TIER1 { get { return GetString(1502958990); } }
    public static string ITEMRARITY_TIER10 { get { return GetString(-652911518); } }
    public static string ITEMRARITY_TIER2 { get { return GetString(1502958991); } }
    public static string ITEMRARITY_TIER3 { get { return GetString(1502958992); } }
    public static string ITEMRARITY_TIER4 { get { return GetString(1502958993); } }
    public static string ITEMRARITY_TIER5 { get { return GetString(1502958994); } }
    public static string ITEMRARITY_TIER6 { get { return GetString(1502958995); } }
    public static string ITEMRARITY_TIER7 { get { return GetString(1502958996); } }
    public static string ITEMRARITY_TIER8 { get { return GetString(1502958997); } }
    public static string ITEMRARITY_TIER9 { get { return GetString(1502958998); } }
    /// <summary>
    /// BOSS1 to BOSS3 and SWITCH1 to SWITCH4 each step by one, since only the final digit changes.
    /// </summary>
    public static string JUNGLE_OBJECTIVE_BOSS1 { get { return GetString(-1393647556); } }
    public static string JUNGLE_OBJECTIVE_BOSS2 { get { return GetString(-1393647555); } }
    public static string JUNGLE_OBJECTIVE_BOSS3 { get { return GetString(-1393647554); } }
    public static string JUNGLE_OBJECTIVE_SWITCH1 { get { return GetString(-1137964203); } }
    public static string JUNGLE_OBJECTIVE_SWITCH2 { get { return GetString(-1137964202); } }
    public static string JUNGLE_OBJECTIVE_SWITCH3 { get { return GetString(-1137964201); } }
    public static string JUNGLE_OBJECTIVE_SWITCH4 { get { return GetString(-1137964200); } }
    /// <summary>
    /// These keys label languages for display. InitializeLanguage never reads them, and they are
    /// separate from the Languages enum, which names only English and German.
    /// </summary>
    public static string LANGUAGE_ENGLISH { get { return GetString(714045545); } }
    public static string LANGUAGE_FRENCH { get { return GetString(-2022910879); } }
    public static string LANGUAGE_GERMAN { get { return GetString(-2005901235); } }
    public static string LANGUAGE_JAPANESE { get { return GetString(-1915281224); } }
    public static string LANGUAGE_KOREAN { get { return GetString(-1882157109); } }
    public static string LANGUAGE_PORTUGESE { get { return GetString(-543954563); } }
    public static string LANGUAGE_RUSSIAN { get { return GetString(-421614196); } }
    public static string LANGUAGE_SIMPLIFIEDCHINESE { get { return GetString(1354576206); } }
    public static string LANGUAGE_SPANISH { get { return GetString(305971949); } }
    public static string LANGUAGE_TRADITIONAL { get { return GetString(-1079288032); } }
    /// <summary>
    /// The file line must spell the key exactly as LANUGAGE_ITALIAN for this constant to match,
    /// because Hash compares every character.
    /// </summary>
    public static string LANUGAGE_ITALIAN { get { return GetString(-1484506667); } }
    /// <summary>
    /// LAVA_OBJECTIVE_SWITCH1 and SWITCH2 step by one: -1102545224 and -1102545223.
    /// </summary>
    public static string LAVA_OBJECTIVE_BOSS_MAGMASAUR { get { return GetString(826985989); } }
    public static string LAVA_OBJECTIVE_SWITCH1 { get { return GetString(-1102545224); } }
    public static string LAVA_OBJECTIVE_SWITCH2 { get { return GetString(-1102545223); } }
    /// <summary>
    /// Each leaderboard name is a fixed key. A leaderboard of another kind needs its own file entry
    /// and property, or a GetString(string) call.
    /// </summary>
    public static string LEADERBOARD_NAME_KILL_BOSSES { get { return GetString(1998667210); } }
    public static string LEADERBOARD_NAME_LOOT_COLLECTED { get { return GetString(-1837052252); } }
    public static string LEADERBOARD_NAME_MISSIONS_COMPLETED { get { return GetString(127631269); } }
    public static string LEADERBOARD_NAME_UNIT_KILLS_41 { get { return GetString(-332132336); } }
    /// <summary>
    /// GAMEPLAY0 and GAMEPLAY1 step by one: 1875781738 and 1875781739.
    /// </summary>
    public static string LOADINGTIP_GAMEPLAY0 { get { return GetString(1875781738); } }
    public static string LOADINGTIP_GAMEPLAY1 { get { return GetString(1875781739); } }
    public static string LOCAL_REAL_CURRENCY_SHORTNAME { get { return GetString(-1973335674); } }
    /// <summary>
    /// _ITEM_0 and _ITEM_1 step by one. Their DESC keys differ by 31^5 = 28629151, because five
    /// characters follow the changed digit: -25780252 + 28629151 = 2848899.
    /// </summary>
    public static string LOOTTABLE_0_ITEM_0 { get { return GetString(-1381722356); } }
    public static string LOOTTABLE_0_ITEM_0_DESC { get { return GetString(-25780252); } }
    public static string LOOTTABLE_0_ITEM_1 { get { return GetString(-1381722355); } }
    public static string LOOTTABLE_0_ITEM_1_DESC { get { return GetString(2848899); } }
    /// <summary>
    /// The CHAT keys differ in length and spelling, so none of their constants can be derived from
    /// another.
    /// </summary>
    public static string MENU_CHAT_FRIEND_REQUESTED_SUBTEXT { get { return GetString(-2006215646); } }
    public static string MENU_CHAT_GROUP_INVITE_SUBTEXT { get { return GetString(2039519646); } }
    public static string MENU_CHAT_ONLINE_COUNT { get { return GetString(-1048828246); } }
    public static string MENU_CHAT_REQUEST_SENT_DESC { get { return GetString(1433986753); } }
    public static string MENU_CHAT_REQUEST_SENT_TITLE { get { return GetString(1518813192); } }
    public static string MENU_CHAT_ROOM_GLOBAL { get { return GetString(248603648); } }
    public static string MENU_CHAT_ROOM_GROUP { get { return GetString(2086408802); } }
    /// <summary>
    /// Purchase confirmations for hard and soft currency are separate keys, 521307623 and
    /// 1808268744, so each needs its own file line.
    /// </summary>
    public static string MENU_CONFIRM_PURCHASE_DESC { get { return GetString(1019432144); } }
    public static string MENU_CONFIRM_PURCHASE_HARD_BUTTON { get { return GetString(521307623); } }
    public static string MENU_CONFIRM_PURCHASE_SOFT_BUTTON { get { return GetString(1808268744); } }
    public static string MENU_CONFIRM_PURCHASE_TITLE { get { return GetString(1552522201); } }
    /// <summary>
    /// DAY_X is still a fixed key. Any day number has to be put into the returned text by the
    /// caller, because these properties apply no formatting.
    /// </summary>
    public static string MENU_DAILY_REWARD_DAY_X { get { return GetString(-1694379349); } }
    public static string MENU_DAILY_REWARD_HEADER { get { return GetString(-868683017); } }
    public static string MENU_DAILY_REWARD_LOOT_ITEM { get { return GetString(-127407712); } }
    /// <summary>
    /// LINE_1 and LINE_2 step by one: -716529714 and -716529713.
    /// </summary>
    public static string MENU_DAILY_REWARD_TEXT_LINE_1 { get { return GetString(-716529714); } }
    public static string MENU_DAILY_REWARD_TEXT_LINE_2 { get { return GetString(-716529713); } }
    /// <summary>
    /// CHAR_INFO keys with suffixes of different lengths get scattered constants.
    /// </summary>
    public static string MENU_EQUIP_CHAR_INFO_BASIC_ATTACK { get { return GetString(-1901918512); } }
    public static string MENU_EQUIP_CHAR_INFO_BONUS_EFFECT { get { return GetString(1694852360); } }
    public static string MENU_EQUIP_CHAR_INFO_SYNERGY { get { return GetString(-2089659536); } }
    public static string MENU_EQUIP_EQUIP_HEADER { get { return GetString(-331256757); } }
    public static string MENU_EQUIP_EQUIP_SKIN_HEADER { get { return GetString(-2106224495); } }
    public static string MENU_EQUIP_HOLOGRAM_DIALOG { get { return GetString(659591191); } }
    public static string MENU_EQUIP_LEVEL_CLASS_LOCK { get { return GetString(1379373724); } }
    public static string MENU_EQUIP_LEVEL_REQUIREMENT_LOCK { get { return GetString(613352241); } }
    public static string MENU_EQUIP_NO_PARTY_AURA { get { return GetString(372550571); } }
    public static string MENU_EQUIP_NO_PARTY_AURA_IN_INVENTORY { get { return GetString(-1979838794); } }
    public static string MENU_EQUIP_PARTY_AURA_HEADER { get { return GetString(-319333471); } }
    public static string MENU_EQUIP_PARTY_SET_AURA { get { return GetString(735461256); } }
    public static string MENU_EQUIP_SELL_ITEM_INFO { get { return GetString(234235036); } }
    public static string MENU_EQUIP_SELL_ITEM_PRICE { get { return GetString(-1322062085); } }
    public static string MENU_EQUIP_TAP_FOR_MORE_INFO { get { return GetString(-2058941897); } }
    /// <summary>
    /// HEADQUARTERS keys share a long prefix, yet differing suffix lengths spread their constants
    /// over the whole int range.
    /// </summary>
    public static string MENU_HEADQUARTERS_BIO_HEADER { get { return GetString(-1158708996); } }
    public static string MENU_HEADQUARTERS_CONFIRM { get { return GetString(1775106664); } }
    public static string MENU_HEADQUARTERS_CONFIRM_TAP { get { return GetString(-2077820628); } }
    public static string MENU_HEADQUARTERS_EMPTY_ITEM_SLOT { get { return GetString(-614134048); } }
    public static string MENU_HEADQUARTERS_ITEM_LOW_LEVEL { get { return GetString(885297061); } }
    public static string MENU_HEADQUARTERS_ITEM_SORT { get { return GetString(-532030190); } }
    public static string MENU_HEADQUARTERS_ITEM_TYPE { get { return GetString(-531990866); } }
    public static string MENU_HEADQUARTERS_ITEM_WRONG_CLASS { get { return GetString(-212995534); } }
    public static string MENU_HEADQUARTERS_PRICE_HEADER { get { return GetString(-1487126629); } }
    public static string MENU_HEADQUARTERS_SCRAP_BUTTON { get { return GetString(-529464136); } }
    public static string MENU_HEADQUARTERS_SELL_ITEM_FOR { get { return GetString(-1643378286); } }
    public static string MENU_HEADQUARTERS_SET_SKIN_BUTTON { get { return GetString(248844159); } }
    public static string MENU_HEADQUARTERS_SORT { get { return GetString(874494678); } }
    /// <summary>
    /// OPTION_0 to OPTION_2 step by one from 1392254264.
    /// </summary>
    public static string MENU_HEADQUARTERS_SORTBY_OPTION_0 { get { return GetString(1392254264); } }
    public static string MENU_HEADQUARTERS_SORTBY_OPTION_1 { get { return GetString(1392254265); } }
    public static string MENU_HEADQUARTERS_SORTBY_OPTION_2 { get { return GetString(1392254266); } }
    /// <summary>
    /// The four stat labels are separate keys. Their order here does not tie them to any stat
    /// numbering.
    /// </summary>
    public static string MENU_HEADQUARTERS_STAT_AGILITY { get { return GetString(1994826354); } }
    public static string MENU_HEADQUARTERS_STAT_RESOLVE { get { return GetString(-145411047); } }
    public static string MENU_HEADQUARTERS_STAT_SMART { get { return GetString(-2036993226); } }
    public static string MENU_HEADQUARTERS_STAT_TOUGH { get { return GetString(-2035991256); } }
    public static string MENU_HEADQUARTERS_SUCCESS_CHANCE { get { return GetString(1790790216); } }
    public static string MENU_HEADQUARTERS_TAB_0 { get { return GetString(1340022702); } }
    public static string MENU_HEADQUARTERS_TAP_AGAIN_STATS { get { return GetString(-494948404); } }
    public static string MENU_HEADQUARTERS_TAP_PREVIEW { get { return GetString(-894465356); } }
    public static string MENU_HEADQUARTERS_UPGRADE_TO_LEVEL { get { return GetString(-1967667013); } }
    /// <summary>
    /// IAP overlay and popup texts are looked up like any other entry. A miss shows the raw number
    /// here too.
    /// </summary>
    public static string MENU_IAP_OVERLAY_PLEASE_WAIT { get { return GetString(1630667700); } }
    public static string MENU_IAP_POPUP_PURCHASE_COMPLETE { get { return GetString(-2136256035); } }
    public static string MENU_INSUFFICIENTCURRENCY_TITLE { get { return GetString(1093872173); } }
    /// <summary>
    /// REWARD_1 to REWARD_3 step by one from 1127373987.
    /// </summary>
    public static string MENU_LEADERBOARD_NO_SCORES { get { return GetString(-1511144675); } }
    public static string MENU_LEADERBOARD_NPC_DIALOG { get { return GetString(-879650424); } }
    public static string MENU_LEADERBOARD_PLAYER_HEADER_NAME { get { return GetString(-69162079); } }
    public static string MENU_LEADERBOARD_PLAYER_HEADER_SCORE { get { return GetString(-2139344868); } }
    public static string MENU_LEADERBOARD_REWARD_1 { get { return GetString(1127373987); } }
    public static string MENU_LEADERBOARD_REWARD_2 { get { return GetString(1127373988); } }
    public static string MENU_LEADERBOARD_REWARD_3 { get { return GetString(1127373989); } }
    public static string MENU_LEADERBOARD_TIME_LEFT { get { return GetString(-508145417); } }
    /// <summary>
    /// Each sign-in label is a separate key, so all of them need lines in every language file.
    /// </summary>
    public static string MENU_LOGIN_DESCRIPTION { get { return GetString(761513222); } }
    public static string MENU_LOGIN_FACEBOOK_SIGNIN { get { return GetString(-1300868251); } }
    public static string MENU_LOGIN_GAMECENTER_SIGNIN { get { return GetString(-1915395644); } }
    public static string MENU_LOGIN_GOOGLE_SIGNIN { get { return GetString(-130492654); } }
    public static string MENU_LOGIN_NAME_NOT_ALLOWED { get { return GetString(1231377758); } }
    public static string MENU_LOGIN_TITLE { get { return GetString(147357410); } }
    /// <summary>
    /// MENU_MAIN keys of different lengths give unrelated constants.
    /// </summary>
    public static string MENU_MAIN_EQUIP_BUTTON { get { return GetString(1204073511); } }
    public static string MENU_MAIN_MISSION_BUTTON { get { return GetString(-1536772661); } }
    public static string MENU_MAIN_SHOP_BUTTON { get { return GetString(-136343051); } }
    public static string MENU_MAIN_TWITCHSTREAM_LIVE { get { return GetString(-522732942); } }
    public static string MENU_MAIN_TWITCHSTREAM_TAP { get { return GetString(-1956517571); } }
    /// <summary>
    /// MISSION_BRIEFING keys share a prefix, but their suffix lengths differ, so their constants
    /// bear no fixed relation.
    /// </summary>
    public static string MENU_MISSION_BRIEFING_BONUS_HEADER { get { return GetString(-1559464175); } }
    public static string MENU_MISSION_BRIEFING_CHANGE_BUTTON { get { return GetString(1982405341); } }
    public static string MENU_MISSION_BRIEFING_COUNTDOWN { get { return GetString(-2025851827); } }
    public static string MENU_MISSION_BRIEFING_LOADING { get { return GetString(15817304); } }
    public static string MENU_MISSION_BRIEFING_MISSION_HEADER { get { return GetString(930155524); } }
    public static string MENU_MISSION_BRIEFING_NO_BONUS { get { return GetString(538196549); } }
    public static string MENU_MISSION_BRIEFING_PARTY_BONUS { get { return GetString(-755109758); } }
    public static string MENU_MISSION_BRIEFING_SELECT_BUTTON_CHANGE { get { return GetString(142693278); } }
    public static string MENU_MISSION_BRIEFING_SELECT_BUTTON_CONFIRM { get { return GetString(340698226); } }
    public static string MENU_MISSION_BRIEFING_TITLE { get { return GetString(342439540); } }
    public static string MENU_MISSION_BRIEFING_WAITING_FOR_PLAYERS { get { return GetString(-310123482); } }
    public static string MENU_MISSION_LOADING_BOTTOM_SUBTEXT { get { return GetString(1243856335); } }
    public static string MENU_MISSION_LOADING_COMPLETE { get { return GetString(1024736847); } }
    public static string MENU_MISSION_LOADING_LOADING { get { return GetString(389043526); } }
    /// <summary>
    /// Stage and step digits form a grid: the step digit moves the hash by 1 and the stage digit by
    /// 961. STAGE2_3 is therefore -975995457 + 2*961 + 3 = -975993532.
    /// </summary>
    public static string MENU_MISSION_LOADING_PROGRESS_STAGE0_0 { get { return GetString(-975995457); } }
    public static string MENU_MISSION_LOADING_PROGRESS_STAGE0_1 { get { return GetString(-975995456); } }
    public static string MENU_MISSION_LOADING_PROGRESS_STAGE0_2 { get { return GetString(-975995455); } }
    public static string MENU_MISSION_LOADING_PROGRESS_STAGE0_3 { get { return GetString(-975995454); } }
    public static string MENU_MISSION_LOADING_PROGRESS_STAGE0_4 { get { return GetString(-975995453); } }
    public static string MENU_MISSION_LOADING_PROGRESS_STAGE0_5 { get { return GetString(-975995452); } }
    public static string MENU_MISSION_LOADING_PROGRESS_STAGE0_6 { get { return GetString(-975995451); } }
    public static string MENU_MISSION_LOADING_PROGRESS_STAGE0_7 { get { return GetString(-975995450); } }
    public static string MENU_MISSION_LOADING_PROGRESS_STAGE0_8 { get { return GetString(-975995449); } }
    public static string MENU_MISSION_LOADING_PROGRESS_STAGE0_9 { get { return GetString(-975995448); } }
    /// <summary>
    /// STAGE1_0 is 952 above STAGE0_9 (961 - 9), so the runs for each stage do not overlap.
    /// </summary>
    public static string MENU_MISSION_LOADING_PROGRESS_STAGE1_0 { get { return GetString(-975994496); } }
    public static string MENU_MISSION_LOADING_PROGRESS_STAGE1_1 { get { return GetString(-975994495); } }
    public static string MENU_MISSION_LOADING_PROGRESS_STAGE1_2 { get { return GetString(-975994494); } }
    public static string MENU_MISSION_LOADING_PROGRESS_STAGE1_3 { get { return GetString(-975994493); } }
    public static string MENU_MISSION_LOADING_PROGRESS_STAGE1_4 { get { return GetString(-975994492); } }
    public static string MENU_MISSION_LOADING_PROGRESS_STAGE1_5 { get { return GetString(-975994491); } }
    public static string MENU_MISSION_LOADING_PROGRESS_STAGE1_6 { get { return GetString(-975994490); } }
    public static string MENU_MISSION_LOADING_PROGRESS_STAGE1_7 { get { return GetString(-975994489); } }
    public static string MENU_MISSION_LOADING_PROGRESS_STAGE1_8 { get { return GetString(-975994488); } }
    public static string MENU_MISSION_LOADING_PROGRESS_STAGE1_9 { get { return GetString(-975994487); } }
    /// <summary>
    /// STAGE2_0 is 961 above STAGE1_0: -975994496 + 961 = -975993535.
    /// </summary>
    public static string MENU_MISSION_LOADING_PROGRESS_STAGE2_0 { get { return GetString(-975993535); } }
    public static string MENU_MISSION_LOADING_PROGRESS_STAGE2_1 { get { return GetString(-975993534); } }
    public static string MENU_MISSION_LOADING_PROGRESS_STAGE2_2 { get { return GetString(-975993533); } }
    public static string MENU_MISSION_LOADING_PROGRESS_STAGE2_3 { get { return GetString(-975993532); } }
    public static string MENU_MISSION_LOADING_PROGRESS_STAGE2_4 { get { return GetString(-975993531); } }
    public static string MENU_MISSION_LOADING_PROGRESS_STAGE2_5 { get { return GetString(-975993530); } }
    public static string MENU_MISSION_LOADING_PROGRESS_STAGE2_6 { get { return GetString(-975993529); } }
    public static string MENU_MISSION_LOADING_PROGRESS_STAGE2_7 { get { return GetString(-975993528); } }
    public static string MENU_MISSION_LOADING_PROGRESS_STAGE2_8 { get { return GetString(-975993527); } }
    public static string MENU_MISSION_LOADING_PROGRESS_STAGE2_9 { get { return GetString(-975993526); } }
    /// <summary>
    /// STAGE3 again adds 961 to STAGE2, starting at -975992574.
    /// </summary>
    public static string MENU_MISSION_LOADING_PROGRESS_STAGE3_0 { get { return GetString(-975992574); } }
    public static string MENU_MISSION_LOADING_PROGRESS_STAGE3_1 { get { return GetString(-975992573); } }
    public static string MENU_MISSION_LOADING_PROGRESS_STAGE3_2 { get { return GetString(-975992572); } }
    public static string MENU_MISSION_LOADING_PROGRESS_STAGE3_3 { get { return GetString(-975992571); } }
    public static string MENU_MISSION_LOADING_PROGRESS_STAGE3_4 { get { return GetString(-975992570); } }
    public static string MENU_MISSION_LOADING_PROGRESS_STAGE3_5 { get { return GetString(-975992569); } }
    public static string MENU_MISSION_LOADING_PROGRESS_STAGE3_6 { get { return GetString(-975992568); } }
    public static string MENU_MISSION_LOADING_PROGRESS_STAGE3_7 { get { return GetString(-975992567); } }
    public static string MENU_MISSION_LOADING_PROGRESS_STAGE3_8 { get { return GetString(-975992566); } }
    public static string MENU_MISSION_LOADING_PROGRESS_STAGE3_9 { get { return GetString(-975992565); } }
    /// <summary>
    /// STAGE4_0 is -975991613 and STAGE4_9 is -975991604, keeping the same grid.
    /// </summary>
    public static string MENU_MISSION_LOADING_PROGRESS_STAGE4_0 { get { return GetString(-975991613); } }
    public static string MENU_MISSION_LOADING_PROGRESS_STAGE4_1 { get { return GetString(-975991612); } }
    public static string MENU_MISSION_LOADING_PROGRESS_STAGE4_2 { get { return GetString(-975991611); } }
    public static string MENU_MISSION_LOADING_PROGRESS_STAGE4_3 { get { return GetString(-975991610); } }
    public static string MENU_MISSION_LOADING_PROGRESS_STAGE4_4 { get { return GetString(-975991609); } }
    public static string MENU_MISSION_LOADING_PROGRESS_STAGE4_5 { get { return GetString(-975991608); } }
    public static string MENU_MISSION_LOADING_PROGRESS_STAGE4_6 { get { return GetString(-975991607); } }
    public static string MENU_MISSION_LOADING_PROGRESS_STAGE4_7 { get { return GetString(-975991606); } }
    public static string MENU_MISSION_LOADING_PROGRESS_STAGE4_8 { get { return GetString(-975991605); } }
    public static string MENU_MISSION_LOADING_PROGRESS_STAGE4_9 { get { return GetString(-975991604); } }
    /// <summary>
    /// TOP_SUBTEXT and BOTTOM_SUBTEXT are separate keys, so each needs its own file line.
    /// </summary>
    public static string MENU_MISSION_LOADING_TOP_SUBTEXT { get { return GetString(428939629); } }
    /// <summary>
    /// LOOT and LOOTED differ by two trailing characters, which gives unrelated constants.
    /// </summary>
    public static string MENU_MISSION_RESULTS_LOOT { get { return GetString(47587396); } }
    public static string MENU_MISSION_RESULTS_LOOTED { get { return GetString(-1513150493); } }
    public static string MENU_MISSION_RESULTS_TAKE_ALL { get { return GetString(-1048841883); } }
    public static string MENU_MISSION_RESULTS_TAKE_LOOT { get { return GetString(1845970756); } }
    /// <summary>
    /// TAKE_LOOT_0 to _5 step by one from 156406261. Plain TAKE_LOOT is two characters shorter and
    /// unrelated.
    /// </summary>
    public static string MENU_MISSION_RESULTS_TAKE_LOOT_0 { get { return GetString(156406261); } }
    public static string MENU_MISSION_RESULTS_TAKE_LOOT_1 { get { return GetString(156406262); } }
    public static string MENU_MISSION_RESULTS_TAKE_LOOT_2 { get { return GetString(156406263); } }
    public static string MENU_MISSION_RESULTS_TAKE_LOOT_3 { get { return GetString(156406264); } }
    public static string MENU_MISSION_RESULTS_TAKE_LOOT_4 { get { return GetString(156406265); } }
    public static string MENU_MISSION_RESULTS_TAKE_LOOT_5 { get { return GetString(156406266); } }
    public static string MENU_MISSION_SELECTION_TITLE { get { return GetString(1842609650); } }
    /// <summary>
    /// MENU_MISSIONRESULTS_LOOT_ITEM_FOR has no separator between MISSION and RESULTS, unlike its
    /// neighbours. The file key must use the same form.
    /// </summary>
    public static string MENU_MISSIONRESULTS_LOOT_ITEM_FOR { get { return GetString(-1910445697); } }
    /// <summary>
    /// Each notification has separate DESC and TITLE keys.
    /// </summary>
    public static string MENU_NOTIFICATION_FRIEND_ONLINE_DESC { get { return GetString(2064713168); } }
    public static string MENU_NOTIFICATION_FRIEND_ONLINE_TITLE { get { return GetString(-403504423); } }
    public static string MENU_NOTIFICATION_FRIEND_REQUEST_DESC { get { return GetString(-1490947090); } }
    public static string MENU_NOTIFICATION_FRIEND_REQUEST_TITLE { get { return GetString(1040177275); } }
    public static string MENU_NOTIFICATION_GROUP_INVITE_DESC { get { return GetString(-1039582029); } }
    public static string MENU_NOTIFICATION_GROUP_INVITE_TITLE { get { return GetString(-2147375018); } }
    public static string MENU_NOTIFICATION_NEWCHAT_TITLE { get { return GetString(1627723421); } }
    /// <summary>
    /// BATTERYUSAGE_0 and _1 step by one. The bare BATTERYUSAGE key is a separate entry.
    /// </summary>
    public static string MENU_OPTIONS_BATTERYUSAGE { get { return GetString(-1028867403); } }
    public static string MENU_OPTIONS_BATTERYUSAGE_0 { get { return GetString(-899093210); } }
    public static string MENU_OPTIONS_BATTERYUSAGE_1 { get { return GetString(-899093209); } }
    /// <summary>
    /// The quit confirmation is split over BUTTON, DESC and TITLE keys, each with its own file
    /// line.
    /// </summary>
    public static string MENU_OPTIONS_CONFIRM_QUIT_BUTTON { get { return GetString(1277100514); } }
    public static string MENU_OPTIONS_CONFIRM_QUIT_DESC { get { return GetString(-1670133439); } }
    public static string MENU_OPTIONS_CONFIRM_QUIT_TITLE { get { return GetString(-219632248); } }
    public static string MENU_OPTIONS_HEADER { get { return GetString(1053797966); } }
    public static string MENU_OPTIONS_JOYSTICK_FOLLOW { get { return GetString(645491059); } }
    public static string MENU_OPTIONS_LANGUAGE { get { return GetString(-1410765095); } }
    public static string MENU_OPTIONS_MUSIC { get { return GetString(-99442140); } }
    public static string MENU_OPTIONS_QUIT_MISSION { get { return GetString(-1044295043); } }
    /// <summary>
    /// REDEEMCODE, its INVALID message and its SUBTEXT are three independent entries.
    /// </summary>
    public static string MENU_OPTIONS_REDEEMCODE { get { return GetString(-824888118); } }
    public static string MENU_OPTIONS_REDEEMCODE_INVALID { get { return GetString(982249314); } }
    public static string MENU_OPTIONS_REDEEMCODE_SUBTEXT { get { return GetString(1449844952); } }
    /// <summary>
    /// RENDERQUALITY_0 to _2 step by one from 1313513817.
    /// </summary>
    public static string MENU_OPTIONS_RENDERQUALITY { get { return GetString(801365928); } }
    public static string MENU_OPTIONS_RENDERQUALITY_0 { get { return GetString(1313513817); } }
    public static string MENU_OPTIONS_RENDERQUALITY_1 { get { return GetString(1313513818); } }
    public static string MENU_OPTIONS_RENDERQUALITY_2 { get { return GetString(1313513819); } }
    public static string MENU_OPTIONS_SOUNDEFFECTS { get { return GetString(-1412342764); } }
    public static string MENU_OVERLAY_BANNED { get { return GetString(-1627053843); } }
    /// <summary>
    /// The player options share a prefix but differ in length, so their constants are unrelated.
    /// </summary>
    public static string MENU_PLAYER_OPTION_ADD { get { return GetString(-1650539787); } }
    public static string MENU_PLAYER_OPTION_BLOCK { get { return GetString(-1324628511); } }
    public static string MENU_PLAYER_OPTION_INVITE { get { return GetString(2088654869); } }
    public static string MENU_PLAYER_OPTION_LEAVE { get { return GetString(-1315614709); } }
    public static string MENU_PLAYER_OPTION_REMOVE { get { return GetString(-1957224048); } }
    public static string MENU_PLAYER_OPTION_UNBLOCK { get { return GetString(-1929452056); } }
    public static string MENU_POPUP_OFFLINE_PLAY_WARNING_MESSAGE { get { return GetString(1016627656); } }
    public static string MENU_POPUP_OFFLINE_PLAY_WARNING_TITLE { get { return GetString(-1145428903); } }
    public static string MENU_REDEEMITEM_CONGRATS { get { return GetString(1619450435); } }
    /// <summary>
    /// Revive strings are separate keys. None of them is built from a number at run time.
    /// </summary>
    public static string MENU_REVIVE_DEAD_TITLE { get { return GetString(1192285415); } }
    public static string MENU_REVIVE_DESCRIPTION { get { return GetString(-572214574); } }
    public static string MENU_REVIVE_MISSION_END_COUNT { get { return GetString(-738309170); } }
    public static string MENU_REVIVE_NO_PLAYER_IN_RANGE { get { return GetString(-1648472339); } }
    public static string MENU_REVIVE_PLAYER_IN_RANGE { get { return GetString(-811369193); } }
    public static string MENU_REVIVE_TEAM_DEAD { get { return GetString(1856783740); } }
    public static string MENU_REVIVE_TEAMMATE_SHOPPING { get { return GetString(-1319929701); } }
    public static string MENU_REVIVE_TITLE { get { return GetString(-1328368210); } }
    /// <summary>
    /// COST and NAME are both four letters, so their constants land close together, at 1576528214
    /// and 1576842260.
    /// </summary>
    public static string MENU_SHOP_HEADER_COST { get { return GetString(1576528214); } }
    public static string MENU_SHOP_HEADER_NAME { get { return GetString(1576842260); } }
    public static string MENU_SHOP_HEADER_QUANTITY { get { return GetString(795388308); } }
    /// <summary>
    /// CASH and CATS differ in their last two letters, and their constants are 42 apart: 31*1 for
    /// 'T' over 'S' plus 11 for 'S' over 'H', from 116566534 to 116566576.
    /// </summary>
    public static string MENU_SHOP_TAB_AURAS { get { return GetString(-682657059); } }
    public static string MENU_SHOP_TAB_CASH { get { return GetString(116566534); } }
    public static string MENU_SHOP_TAB_CATS { get { return GetString(116566576); } }
    public static string MENU_SHOP_TAB_CRATES { get { return GetString(366466851); } }
    public static string MENU_SHOP_TAB_EXPO { get { return GetString(116648133); } }
    public static string MENU_SHOP_TAB_SKINS { get { return GetString(-666339837); } }
    /// <summary>
    /// DESC and PACK differ by 353160 (1384678787 + 353160 = 1385031947), the sum of their four
    /// character differences scaled by powers of 31.
    /// </summary>
    public static string MENU_STARBONUS_DESC { get { return GetString(1384678787); } }
    public static string MENU_STARBONUS_PACK { get { return GetString(1385031947); } }
    public static string MENU_STARBONUS_TITLE { get { return GetString(-9733754); } }
    public static string MENU_STARBONUS_WATCHAD { get { return GetString(1669011680); } }
    /// <summary>
    /// MENU_TAB keys are independent of the MENU_SHOP_TAB keys above.
    /// </summary>
    public static string MENU_TAB_EQUIP { get { return GetString(-127793178); } }
    public static string MENU_TAB_LEADERBOARDS { get { return GetString(-501187584); } }
    /// <summary>
    /// DISCLAIMER_1 to _4 step by one from -251177571.
    /// </summary>
    public static string METADATA_DISCLAIMER_1 { get { return GetString(-251177571); } }
    public static string METADATA_DISCLAIMER_2 { get { return GetString(-251177570); } }
    public static string METADATA_DISCLAIMER_3 { get { return GetString(-251177569); } }
    public static string METADATA_DISCLAIMER_4 { get { return GetString(-251177568); } }
    /// <summary>
    /// FEATURE_1 to _6 step by one from -921752584.
    /// </summary>
    public static string METADATA_FEATURE_1 { get { return GetString(-921752584); } }
    public static string METADATA_FEATURE_2 { get { return GetString(-921752583); } }
    public static string METADATA_FEATURE_3 { get { return GetString(-921752582); } }
    public static string METADATA_FEATURE_4 { get { return GetString(-921752581); } }
    public static string METADATA_FEATURE_5 { get { return GetString(-921752580); } }
    public static string METADATA_FEATURE_6 { get { return GetString(-921752579); } }
    public static string METADATA_KEYWORDS { get { return GetString(1753905850); } }
    public static string METADATA_LONG_DESC { get { return GetString(-344058524); } }
    /// <summary>
    /// PAR_1 to PAR_5 step by one from 1094619875.
    /// </summary>
    public static string METADATA_PAR_1 { get { return GetString(1094619875); } }
    public static string METADATA_PAR_2 { get { return GetString(1094619876); } }
    public static string METADATA_PAR_3 { get { return GetString(1094619877); } }
    public static string METADATA_PAR_4 { get { return GetString(1094619878); } }
    public static string METADATA_PAR_5 { get { return GetString(1094619879); } }
    public static string METADATA_SHORT_DESC { get { return GetString(-1058806876); } }
    /// <summary>
    /// Each mission name is a fixed key ending in _0. Other numbers need their own entries.
    /// </summary>
    public static string MISSION_NAME_LAVA_GENERATOR_0 { get { return GetString(2039847782); } }
    public static string MISSION_NAME_SPACE_GENERATOR_0 { get { return GetString(-273454262); } }
    public static string MISSION_NAME_SPACE_PIRATE_GENERATOR_0 { get { return GetString(-699595688); } }
    public static string MISSION_NAME_SPACE_TUTORIAL_01_0 { get { return GetString(-1107795495); } }
    public static string MISSION_NAME_TEMPLE_GENERATOR_0 { get { return GetString(162746643); } }
    public static string MISSION_NAME_TESTING_0 { get { return GetString(-1259903968); } }
    public static string MISSION_NAME_UNKNOWN_0 { get { return GetString(1056978906); } }
    /// <summary>
    /// Each generator has five objective keys stepping by one, for example 1980261342 to 1980261346
    /// for LAVA.
    /// </summary>
    public static string MISSION_OBJECTIVE_LAVA_GENERATOR_0 { get { return GetString(1980261342); } }
    public static string MISSION_OBJECTIVE_LAVA_GENERATOR_1 { get { return GetString(1980261343); } }
    public static string MISSION_OBJECTIVE_LAVA_GENERATOR_2 { get { return GetString(1980261344); } }
    public static string MISSION_OBJECTIVE_LAVA_GENERATOR_3 { get { return GetString(1980261345); } }
    public static string MISSION_OBJECTIVE_LAVA_GENERATOR_4 { get { return GetString(1980261346); } }
    /// <summary>
    /// SPACE objectives run from -2120633902 to -2120633898, again one per digit.
    /// </summary>
    public static string MISSION_OBJECTIVE_SPACE_GENERATOR_0 { get { return GetString(-2120633902); } }
    public static string MISSION_OBJECTIVE_SPACE_GENERATOR_1 { get { return GetString(-2120633901); } }
    public static string MISSION_OBJECTIVE_SPACE_GENERATOR_2 { get { return GetString(-2120633900); } }
    public static string MISSION_OBJECTIVE_SPACE_GENERATOR_3 { get { return GetString(-2120633899); } }
    public static string MISSION_OBJECTIVE_SPACE_GENERATOR_4 { get { return GetString(-2120633898); } }
    /// <summary>
    /// SPACE_PIRATE objectives start at 931910864 and step by one.
    /// </summary>
    public static string MISSION_OBJECTIVE_SPACE_PIRATE_GENERATOR_0 { get { return GetString(931910864); } }
    public static string MISSION_OBJECTIVE_SPACE_PIRATE_GENERATOR_1 { get { return GetString(931910865); } }
    public static string MISSION_OBJECTIVE_SPACE_PIRATE_GENERATOR_2 { get { return GetString(931910866); } }
    public static string MISSION_OBJECTIVE_SPACE_PIRATE_GENERATOR_3 { get { return GetString(931910867); } }
    public static string MISSION_OBJECTIVE_SPACE_PIRATE_GENERATOR_4 { get { return GetString(931910868); } }
    /// <summary>
    /// TEMPLE objectives start at -1265247349 and step by one.
    /// </summary>
    public static string MISSION_OBJECTIVE_TEMPLE_GENERATOR_0 { get { return GetString(-1265247349); } }
    public static string MISSION_OBJECTIVE_TEMPLE_GENERATOR_1 { get { return GetString(-1265247348); } }
    public static string MISSION_OBJECTIVE_TEMPLE_GENERATOR_2 { get { return GetString(-1265247347); } }
    public static string MISSION_OBJECTIVE_TEMPLE_GENERATOR_3 { get { return GetString(-1265247346); } }
    public static string MISSION_OBJECTIVE_TEMPLE_GENERATOR_4 { get { return GetString(-1265247345); } }
    public static string MISSION_OBJECTIVE_UNKNOWN_0 { get { return GetString(-71727518); } }
    /// <summary>
    /// FAILED and SUCCESS differ in length, so their constants are unrelated.
    /// </summary>
    public static string MISSION_RESULT_FAILED { get { return GetString(561860876); } }
    public static string MISSION_RESULT_SUCCESS { get { return GetString(-542761740); } }
    /// <summary>
    /// NAME_0 to _3 step by one from -1872168308. _RANDOM is a separate key.
    /// </summary>
    public static string MISSION_SELECT_NAME_0 { get { return GetString(-1872168308); } }
    public static string MISSION_SELECT_NAME_1 { get { return GetString(-1872168307); } }
    public static string MISSION_SELECT_NAME_2 { get { return GetString(-1872168306); } }
    public static string MISSION_SELECT_NAME_3 { get { return GetString(-1872168305); } }
    public static string MISSION_SELECT_NAME_RANDOM { get { return GetString(952563687); } }
    /// <summary>
    /// TYPE_0 to _3 step by one from -1678139525.
    /// </summary>
    public static string MISSION_SELECT_TYPE_0 { get { return GetString(-1678139525); } }
    public static string MISSION_SELECT_TYPE_1 { get { return GetString(-1678139524); } }
    public static string MISSION_SELECT_TYPE_2 { get { return GetString(-1678139523); } }
    public static string MISSION_SELECT_TYPE_3 { get { return GetString(-1678139522); } }
    public static string MISSION_SELECT_TYPE_RANDOM { get { return GetString(1507004504); } }
    public static string NOTIFICATION_ACHIEVEMENT_COMPLETE { get { return GetString(-678876355); } }
    /// <summary>
    /// The bare OBJECTIVE key is distinct from every longer OBJECTIVE_ key, because Hash covers
    /// every character.
    /// </summary>
    public static string OBJECTIVE { get { return GetString(1297008921); } }
    /// <summary>
    /// KILLALL1 to KILLALL5 step by one from 1601280916.
    /// </summary>
    public static string OBJECTIVE_KILLALL1 { get { return GetString(1601280916); } }
    public static string OBJECTIVE_KILLALL2 { get { return GetString(1601280917); } }
    public static string OBJECTIVE_KILLALL3 { get { return GetString(1601280918); } }
    public static string OBJECTIVE_KILLALL4 { get { return GetString(1601280919); } }
    public static string OBJECTIVE_KILLALL5 { get { return GetString(1601280920); } }
    /// <summary>
    /// PEACEFUL1 to PEACEFUL5 step by one. At 2139680288 they sit near int.MaxValue without
    /// wrapping.
    /// </summary>
    public static string OBJECTIVE_PEACEFUL1 { get { return GetString(2139680284); } }
    public static string OBJECTIVE_PEACEFUL2 { get { return GetString(2139680285); } }
    public static string OBJECTIVE_PEACEFUL3 { get { return GetString(2139680286); } }
    public static string OBJECTIVE_PEACEFUL4 { get { return GetString(2139680287); } }
    public static string OBJECTIVE_PEACEFUL5 { get { return GetString(2139680288); } }
    /// <summary>
    /// The PLAYTEST keys differ in suffix length, giving scattered constants.
    /// </summary>
    public static string OBJECTIVE_PLAYTEST { get { return GetString(-209413588); } }
    public static string OBJECTIVE_PLAYTEST_FINDKEY { get { return GetString(1519289043); } }
    public static string OBJECTIVE_PLAYTEST_KILLALL { get { return GetString(1660222032); } }
    public static string OBJECTIVE_PLAYTEST_SURVIVE { get { return GetString(519713727); } }
    /// <summary>
    /// STAIR1 to STAIR3 step by one from -470085618.
    /// </summary>
    public static string OBJECTIVE_STAIR1 { get { return GetString(-470085618); } }
    public static string OBJECTIVE_STAIR2 { get { return GetString(-470085617); } }
    public static string OBJECTIVE_STAIR3 { get { return GetString(-470085616); } }
    /// <summary>
    /// TREASURE1 to TREASURE4 step by one from -402310212.
    /// </summary>
    public static string OBJECTIVE_TREASURE1 { get { return GetString(-402310212); } }
    public static string OBJECTIVE_TREASURE2 { get { return GetString(-402310211); } }
    public static string OBJECTIVE_TREASURE3 { get { return GetString(-402310210); } }
    public static string OBJECTIVE_TREASURE4 { get { return GetString(-402310209); } }
    /// <summary>
    /// _0 to _9 run from 2031028696 to 2031028705.
    /// </summary>
    public static string PARTYAURA_DESC_0 { get { return GetString(2031028696); } }
    public static string PARTYAURA_DESC_1 { get { return GetString(2031028697); } }
    /// <summary>
    /// _10 to _19 step by one from -1462619785.
    /// </summary>
    public static string PARTYAURA_DESC_10 { get { return GetString(-1462619785); } }
    public static string PARTYAURA_DESC_11 { get { return GetString(-1462619784); } }
    public static string PARTYAURA_DESC_12 { get { return GetString(-1462619783); } }
    public static string PARTYAURA_DESC_13 { get { return GetString(-1462619782); } }
    public static string PARTYAURA_DESC_14 { get { return GetString(-1462619781); } }
    public static string PARTYAURA_DESC_15 { get { return GetString(-1462619780); } }
    public static string PARTYAURA_DESC_16 { get { return GetString(-1462619779); } }
    public static string PARTYAURA_DESC_17 { get { return GetString(-1462619778); } }
    public static string PARTYAURA_DESC_18 { get { return GetString(-1462619777); } }
    public static string PARTYAURA_DESC_19 { get { return GetString(-1462619776); } }
    public static string PARTYAURA_DESC_2 { get { return GetString(2031028698); } }
    /// <summary>
    /// _20 is 22 above _19 (-1462619776 + 22 = -1462619754).
    /// </summary>
    public static string PARTYAURA_DESC_20 { get { return GetString(-1462619754); } }
    public static string PARTYAURA_DESC_21 { get { return GetString(-1462619753); } }
    public static string PARTYAURA_DESC_22 { get { return GetString(-1462619752); } }
    public static string PARTYAURA_DESC_23 { get { return GetString(-1462619751); } }
    public static string PARTYAURA_DESC_24 { get { return GetString(-1462619750); } }
    public static string PARTYAURA_DESC_25 { get { return GetString(-1462619749); } }
    public static string PARTYAURA_DESC_26 { get { return GetString(-1462619748); } }
    public static string PARTYAURA_DESC_27 { get { return GetString(-1462619747); } }
    public static string PARTYAURA_DESC_28 { get { return GetString(-1462619746); } }
    public static string PARTYAURA_DESC_29 { get { return GetString(-1462619745); } }
    public static string PARTYAURA_DESC_3 { get { return GetString(2031028699); } }
    /// <summary>
    /// _30 again sits 22 above _29, at -1462619723.
    /// </summary>
    public static string PARTYAURA_DESC_30 { get { return GetString(-1462619723); } }
    public static string PARTYAURA_DESC_31 { get { return GetString(-1462619722); } }
    public static string PARTYAURA_DESC_32 { get { return GetString(-1462619721); } }
    public static string PARTYAURA_DESC_33 { get { return GetString(-1462619720); } }
    public static string PARTYAURA_DESC_34 { get { return GetString(-1462619719); } }
    public static string PARTYAURA_DESC_35 { get { return GetString(-1462619718); } }
    public static string PARTYAURA_DESC_36 { get { return GetString(-1462619717); } }
    public static string PARTYAURA_DESC_4 { get { return GetString(2031028700); } }
    public static string PARTYAURA_DESC_5 { get { return GetString(2031028701); } }
    public static string PARTYAURA_DESC_6 { get { return GetString(2031028702); } }
    public static string PARTYAURA_DESC_7 { get { return GetString(2031028703); } }
    public static string PARTYAURA_DESC_8 { get { return GetString(2031028704); } }
    public static string PARTYAURA_DESC_9 { get { return GetString(2031028705); } }
    /// <summary>
    /// NAME runs from -1981517998 for _0, one per digit up to _9.
    /// </summary>
    public static string PARTYAURA_NAME_0 { get { return GetString(-1981517998); } }
    public static string PARTYAURA_NAME_1 { get { return GetString(-1981517997); } }
    /// <summary>
    /// _10 starts the two-digit NAME run at -1297515715. _20 and _30 sit 22 above the member ending
    /// in 9 before each.
    /// </summary>
    public static string PARTYAURA_NAME_10 { get { return GetString(-1297515715); } }
    public static string PARTYAURA_NAME_11 { get { return GetString(-1297515714); } }
    public static string PARTYAURA_NAME_12 { get { return GetString(-1297515713); } }
    public static string PARTYAURA_NAME_13 { get { return GetString(-1297515712); } }
    public static string PARTYAURA_NAME_14 { get { return GetString(-1297515711); } }
    public static string PARTYAURA_NAME_15 { get { return GetString(-1297515710); } }
    public static string PARTYAURA_NAME_16 { get { return GetString(-1297515709); } }
    public static string PARTYAURA_NAME_17 { get { return GetString(-1297515708); } }
    public static string PARTYAURA_NAME_18 { get { return GetString(-1297515707); } }
    public static string PARTYAURA_NAME_19 { get { return GetString(-1297515706); } }
    public static string PARTYAURA_NAME_2 { get { return GetString(-1981517996); } }
    public static string PARTYAURA_NAME_20 { get { return GetString(-1297515684); } }
    public static string PARTYAURA_NAME_21 { get { return GetString(-1297515683); } }
    public static string PARTYAURA_NAME_22 { get { return GetString(-1297515682); } }
    public static string PARTYAURA_NAME_23 { get { return GetString(-1297515681); } }
    public static string PARTYAURA_NAME_24 { get { return GetString(-1297515680); } }
    public static string PARTYAURA_NAME_25 { get { return GetString(-1297515679); } }
    public static string PARTYAURA_NAME_26 { get { return GetString(-1297515678); } }
    public static string PARTYAURA_NAME_27 { get { return GetString(-1297515677); } }
    public static string PARTYAURA_NAME_28 { get { return GetString(-1297515676); } }
    public static string PARTYAURA_NAME_29 { get { return GetString(-1297515675); } }
    public static string PARTYAURA_NAME_3 { get { return GetString(-1981517995); } }
    public static string PARTYAURA_NAME_30 { get { return GetString(-1297515653); } }
    public static string PARTYAURA_NAME_31 { get { return GetString(-1297515652); } }
    public static string PARTYAURA_NAME_32 { get { return GetString(-1297515651); } }
    public static string PARTYAURA_NAME_33 { get { return GetString(-1297515650); } }
    public static string PARTYAURA_NAME_34 { get { return GetString(-1297515649); } }
    public static string PARTYAURA_NAME_35 { get { return GetString(-1297515648); } }
    public static string PARTYAURA_NAME_36 { get { return GetString(-1297515647); } }
    public static string PARTYAURA_NAME_4 { get { return GetString(-1981517994); } }
    public static string PARTYAURA_NAME_5 { get { return GetString(-1981517993); } }
    public static string PARTYAURA_NAME_6 { get { return GetString(-1981517992); } }
    public static string PARTYAURA_NAME_7 { get { return GetString(-1981517991); } }
    public static string PARTYAURA_NAME_8 { get { return GetString(-1981517990); } }
    public static string PARTYAURA_NAME_9 { get { return GetString(-1981517989); } }
    /// <summary>
    /// With two characters after the changed word, NAME and DESC differ by 293882 * 961 =
    /// 282420602. Here 2092211522 + 282420602 wraps to -1920335172.
    /// </summary>
    public static string PET_DESC_0 { get { return GetString(2092211522); } }
    public static string PET_DESC_1 { get { return GetString(2092211523); } }
    public static string PET_NAME_0 { get { return GetString(-1920335172); } }
    public static string PET_NAME_1 { get { return GetString(-1920335171); } }
    /// <summary>
    /// Crate names _4 to _8 step by one from 1283984967.
    /// </summary>
    public static string PURCHASABLEITEMCRATE_4 { get { return GetString(1283984967); } }
    public static string PURCHASABLEITEMCRATE_5 { get { return GetString(1283984968); } }
    public static string PURCHASABLEITEMCRATE_6 { get { return GetString(1283984969); } }
    public static string PURCHASABLEITEMCRATE_7 { get { return GetString(1283984970); } }
    public static string PURCHASABLEITEMCRATE_8 { get { return GetString(1283984971); } }
    /// <summary>
    /// Crates 7 and 8 have name properties but no DESC property here. Their descriptions can still
    /// be read by key string.
    /// </summary>
    public static string PURCHASABLEITEMCRATE_DESC_4 { get { return GetString(-994482221); } }
    public static string PURCHASABLEITEMCRATE_DESC_5 { get { return GetString(-994482220); } }
    public static string PURCHASABLEITEMCRATE_DESC_6 { get { return GetString(-994482219); } }
    /// <summary>
    /// _0 to _9 step by one from -1379600940. _10 to _18 form a separate run from 182043899.
    /// </summary>
    public static string PUSH_NOTIFICATION_48_HOURS_0 { get { return GetString(-1379600940); } }
    public static string PUSH_NOTIFICATION_48_HOURS_1 { get { return GetString(-1379600939); } }
    /// <summary>
    /// The two-digit run starts at 182043899, with no numeric link to the single-digit run.
    /// </summary>
    public static string PUSH_NOTIFICATION_48_HOURS_10 { get { return GetString(182043899); } }
    public static string PUSH_NOTIFICATION_48_HOURS_11 { get { return GetString(182043900); } }
    public static string PUSH_NOTIFICATION_48_HOURS_12 { get { return GetString(182043901); } }
    public static string PUSH_NOTIFICATION_48_HOURS_13 { get { return GetString(182043902); } }
    public static string PUSH_NOTIFICATION_48_HOURS_14 { get { return GetString(182043903); } }
    public static string PUSH_NOTIFICATION_48_HOURS_15 { get { return GetString(182043904); } }
    public static string PUSH_NOTIFICATION_48_HOURS_16 { get { return GetString(182043905); } }
    public static string PUSH_NOTIFICATION_48_HOURS_17 { get { return GetString(182043906); } }
    public static string PUSH_NOTIFICATION_48_HOURS_18 { get { return GetString(182043907); } }
    public static string PUSH_NOTIFICATION_48_HOURS_2 { get { return GetString(-1379600938); } }
    public static string PUSH_NOTIFICATION_48_HOURS_3 { get { return GetString(-1379600937); } }
    public static string PUSH_NOTIFICATION_48_HOURS_4 { get { return GetString(-1379600936); } }
    public static string PUSH_NOTIFICATION_48_HOURS_5 { get { return GetString(-1379600935); } }
    public static string PUSH_NOTIFICATION_48_HOURS_6 { get { return GetString(-1379600934); } }
    public static string PUSH_NOTIFICATION_48_HOURS_7 { get { return GetString(-1379600933); } }
    public static string PUSH_NOTIFICATION_48_HOURS_8 { get { return GetString(-1379600932); } }
    public static string PUSH_NOTIFICATION_48_HOURS_9 { get { return GetString(-1379600931); } }
    /// <summary>
    /// _0 to _9 step by one from -92837778.
    /// </summary>
    public static string PUSH_NOTIFICATION_FRIEND_REQUEST_0 { get { return GetString(-92837778); } }
    public static string PUSH_NOTIFICATION_FRIEND_REQUEST_1 { get { return GetString(-92837777); } }
    public static string PUSH_NOTIFICATION_FRIEND_REQUEST_2 { get { return GetString(-92837776); } }
    public static string PUSH_NOTIFICATION_FRIEND_REQUEST_3 { get { return GetString(-92837775); } }
    public static string PUSH_NOTIFICATION_FRIEND_REQUEST_4 { get { return GetString(-92837774); } }
    public static string PUSH_NOTIFICATION_FRIEND_REQUEST_5 { get { return GetString(-92837773); } }
    public static string PUSH_NOTIFICATION_FRIEND_REQUEST_6 { get { return GetString(-92837772); } }
    public static string PUSH_NOTIFICATION_FRIEND_REQUEST_7 { get { return GetString(-92837771); } }
    public static string PUSH_NOTIFICATION_FRIEND_REQUEST_8 { get { return GetString(-92837770); } }
    public static string PUSH_NOTIFICATION_FRIEND_REQUEST_9 { get { return GetString(-92837769); } }
    /// <summary>
    /// ENDED and TOPPERCENT are separate keys with unrelated constants.
    /// </summary>
    public static string PUSH_NOTIFICATION_LEADERBOARD_ENDED { get { return GetString(549573289); } }
    public static string PUSH_NOTIFICATION_LEADERBOARD_TOPPERCENT { get { return GetString(-1185872223); } }
    /// <summary>
    /// SHIP_NAME_0 is 282420602 above SHIP_DESC_0, the same NAME-over-DESC gap seen for pets.
    /// </summary>
    public static string SHIP_DESC_0 { get { return GetString(-769912475); } }
    public static string SHIP_DESC_1 { get { return GetString(-769912474); } }
    public static string SHIP_NAME_0 { get { return GetString(-487491873); } }
    public static string SHIP_NAME_1 { get { return GetString(-487491872); } }
    /// <summary>
    /// Each cat-shop label is a separate key.
    /// </summary>
    public static string SHOP_CATS_NEW_DEAL_ARRIVES { get { return GetString(-470067199); } }
    public static string SHOP_CATS_TAP_HERE_TO_REVEAL { get { return GetString(2145628823); } }
    /// <summary>
    /// CASH and CATS are again 42 apart (-1287416856 + 42 = -1287416814), as with the shop tabs.
    /// </summary>
    public static string SHOPOWNER_DIALOG_AURAS { get { return GetString(-1256469189); } }
    public static string SHOPOWNER_DIALOG_CASH { get { return GetString(-1287416856); } }
    public static string SHOPOWNER_DIALOG_CATS { get { return GetString(-1287416814); } }
    public static string SHOPOWNER_DIALOG_CRATES { get { return GetString(-241839995); } }
    public static string SHOPOWNER_DIALOG_EXPO { get { return GetString(-1287335257); } }
    public static string SHOPOWNER_DIALOG_PETS { get { return GetString(-1287025687); } }
    public static string SHOPOWNER_DIALOG_SHIPS { get { return GetString(-1240241278); } }
    public static string SHOPOWNER_DIALOG_SKINS { get { return GetString(-1240151967); } }
    /// <summary>
    /// Owner names keep the CASH-to-CATS gap of 42: -553004027 to -553003985.
    /// </summary>
    public static string SHOPOWNER_NAME_AURAS { get { return GetString(35492030); } }
    public static string SHOPOWNER_NAME_CASH { get { return GetString(-553004027); } }
    public static string SHOPOWNER_NAME_CATS { get { return GetString(-553003985); } }
    public static string SHOPOWNER_NAME_CRATES { get { return GetString(1154252130); } }
    public static string SHOPOWNER_NAME_EXPO { get { return GetString(-552922428); } }
    public static string SHOPOWNER_NAME_PETS { get { return GetString(-552612858); } }
    public static string SHOPOWNER_NAME_SHIPS { get { return GetString(51719941); } }
    public static string SHOPOWNER_NAME_SKINS { get { return GetString(51809252); } }
    /// <summary>
    /// STORENAME keys keep it too: -119326744 to -119326702.
    /// </summary>
    public static string SHOPOWNER_STORENAME_AURAS { get { return GetString(594585915); } }
    public static string SHOPOWNER_STORENAME_CASH { get { return GetString(-119326744); } }
    public static string SHOPOWNER_STORENAME_CATS { get { return GetString(-119326702); } }
    public static string SHOPOWNER_STORENAME_CRATES { get { return GetString(1306293381); } }
    public static string SHOPOWNER_STORENAME_EXPO { get { return GetString(-119245145); } }
    public static string SHOPOWNER_STORENAME_PETS { get { return GetString(-118935575); } }
    public static string SHOPOWNER_STORENAME_SHIPS { get { return GetString(610813826); } }
    public static string SHOPOWNER_STORENAME_SKINS { get { return GetString(610903137); } }
    /// <summary>
    /// BOSS1 to BOSS4 step by one from -986107291.
    /// </summary>
    public static string SPACE_OBJECTIVE_BOSS1 { get { return GetString(-986107291); } }
    public static string SPACE_OBJECTIVE_BOSS2 { get { return GetString(-986107290); } }
    public static string SPACE_OBJECTIVE_BOSS3 { get { return GetString(-986107289); } }
    public static string SPACE_OBJECTIVE_BOSS4 { get { return GetString(-986107288); } }
    public static string SPACE_OBJECTIVE_BRIDGE_RADIOACTIVE { get { return GetString(-1742880630); } }
    public static string SPACE_OBJECTIVE_EXTERIOR1 { get { return GetString(-913496908); } }
    public static string SPACE_OBJECTIVE_KEY1 { get { return GetString(-1971213903); } }
    public static string SPACE_OBJECTIVE_SCRAPR_MACHINES { get { return GetString(327381899); } }
    /// <summary>
    /// SWITCH1 to SWITCH4 step by one from -333793474.
    /// </summary>
    public static string SPACE_OBJECTIVE_SWITCH1 { get { return GetString(-333793474); } }
    public static string SPACE_OBJECTIVE_SWITCH2 { get { return GetString(-333793473); } }
    public static string SPACE_OBJECTIVE_SWITCH3 { get { return GetString(-333793472); } }
    public static string SPACE_OBJECTIVE_SWITCH4 { get { return GetString(-333793471); } }
    public static string SPACE_OBJECTIVE_TRAP1 { get { return GetString(-969411931); } }
    /// <summary>
    /// _0 to _9 step by one from -863310589.
    /// </summary>
    public static string TUTORIAL_2_PROMPT_0 { get { return GetString(-863310589); } }
    public static string TUTORIAL_2_PROMPT_1 { get { return GetString(-863310588); } }
    /// <summary>
    /// _10 to _14 form a separate run from -992824404.
    /// </summary>
    public static string TUTORIAL_2_PROMPT_10 { get { return GetString(-992824404); } }
    public static string TUTORIAL_2_PROMPT_11 { get { return GetString(-992824403); } }
    public static string TUTORIAL_2_PROMPT_12 { get { return GetString(-992824402); } }
    public static string TUTORIAL_2_PROMPT_13 { get { return GetString(-992824401); } }
    public static string TUTORIAL_2_PROMPT_14 { get { return GetString(-992824400); } }
    public static string TUTORIAL_2_PROMPT_2 { get { return GetString(-863310587); } }
    public static string TUTORIAL_2_PROMPT_3 { get { return GetString(-863310586); } }
    public static string TUTORIAL_2_PROMPT_4 { get { return GetString(-863310585); } }
    public static string TUTORIAL_2_PROMPT_5 { get { return GetString(-863310584); } }
    public static string TUTORIAL_2_PROMPT_6 { get { return GetString(-863310583); } }
    public static string TUTORIAL_2_PROMPT_7 { get { return GetString(-863310582); } }
    public static string TUTORIAL_2_PROMPT_8 { get { return GetString(-863310581); } }
    public static string TUTORIAL_2_PROMPT_9 { get { return GetString(-863310580); } }
    public static string TUTORIAL_2_PROMPT_LOOT_ITEM { get { return GetString(-405487587); } }
    /// <summary>
    /// LEFT and RIGHT differ in length, which gives unrelated constants.
    /// </summary>
    public static string TUTORIAL_BUTTON_HIGHLIGHT_JOYSTICKLEFT { get { return GetString(443109274); } }
    public static string TUTORIAL_BUTTON_HIGHLIGHT_JOYSTICKRIGHT { get { return GetString(857146569); } }
    public static string TUTORIAL_BUTTON_HIGHLIGHT_OBJECTIVES { get { return GetString(137150577); } }
    public static string TUTORIAL_BUTTON_HIGHLIGHT_PACK { get { return GetString(-1766335120); } }
    public static string TUTORIAL_BUTTON_HIGHLIGHT_SYNERGY { get { return GetString(114455120); } }
    /// <summary>
    /// LINE_0 to _2 step by one from -924018582.
    /// </summary>
    public static string TUTORIAL_COMIC_LINE_0 { get { return GetString(-924018582); } }
    public static string TUTORIAL_COMIC_LINE_1 { get { return GetString(-924018581); } }
    public static string TUTORIAL_COMIC_LINE_2 { get { return GetString(-924018580); } }
    /// <summary>
    /// Each tutorial objective is a fixed key, and all of them need a line in every language file.
    /// </summary>
    public static string TUTORIAL_OBJECTIVE_ACTIVATESYNERGY { get { return GetString(-1880767507); } }
    public static string TUTORIAL_OBJECTIVE_ASSIST { get { return GetString(1172740880); } }
    public static string TUTORIAL_OBJECTIVE_CRATES { get { return GetString(1228549559); } }
    public static string TUTORIAL_OBJECTIVE_GETTOEMMA { get { return GetString(-2121370138); } }
    public static string TUTORIAL_OBJECTIVE_GETTOXENO { get { return GetString(-2120811752); } }
    public static string TUTORIAL_OBJECTIVE_MOVE { get { return GetString(1516656184); } }
    public static string TUTORIAL_OBJECTIVE_MOVETOEMMA { get { return GetString(-201610897); } }
    public static string TUTORIAL_OBJECTIVE_PACK { get { return GetString(1516731520); } }
    public static string TUTORIAL_OBJECTIVE_PIPES { get { return GetString(-225712418); } }
    public static string TUTORIAL_OBJECTIVE_REVIVE_XENO { get { return GetString(-490303023); } }
    public static string TUTORIAL_OBJECTIVE_SYNERGY { get { return GetString(957462848); } }
    public static string TUTORIAL_OBJECTIVE_TAKEOUTSCRAPRS { get { return GetString(-1759531982); } }
    public static string TUTORIAL_OBJECTIVE_TARGETING { get { return GetString(-385759606); } }
    public static string TUTORIAL_PROMPT_USE_YOUR_SYNERGY { get { return GetString(-854326163); } }
    /// <summary>
    /// _2, _4 and _8 sit 1, 3 and 7 above _1. _16 and _32 are 58 apart (31*2 - 4).
    /// </summary>
    public static string UNITCLASSTYPE_1 { get { return GetString(-1121529920); } }
    public static string UNITCLASSTYPE_16 { get { return GetString(-407689098); } }
    public static string UNITCLASSTYPE_2 { get { return GetString(-1121529919); } }
    public static string UNITCLASSTYPE_32 { get { return GetString(-407689040); } }
    public static string UNITCLASSTYPE_4 { get { return GetString(-1121529917); } }
    public static string UNITCLASSTYPE_8 { get { return GetString(-1121529913); } }
    /// <summary>
    /// ICON_14, _16 and _32 sit 4, 6 and 64 above ICON_10. The 64 is 31*2 + 2.
    /// </summary>
    public static string UNITCLASSTYPE_ICON_1 { get { return GetString(976132028); } }
    public static string UNITCLASSTYPE_ICON_10 { get { return GetString(195321844); } }
    public static string UNITCLASSTYPE_ICON_14 { get { return GetString(195321848); } }
    public static string UNITCLASSTYPE_ICON_16 { get { return GetString(195321850); } }
    public static string UNITCLASSTYPE_ICON_2 { get { return GetString(976132029); } }
    public static string UNITCLASSTYPE_ICON_32 { get { return GetString(195321908); } }
    public static string UNITCLASSTYPE_ICON_4 { get { return GetString(976132031); } }
    public static string UNITCLASSTYPE_ICON_8 { get { return GetString(976132035); } }
    /// <summary>
    /// _0 to _9 step by one from -509519805.
    /// </summary>
    public static string UNITSTATTYPE_0 { get { return GetString(-509519805); } }
    public static string UNITSTATTYPE_1 { get { return GetString(-509519804); } }
    /// <summary>
    /// _10 to _19 step by one from 1384755308. Each later decade starts 22 above the member ending
    /// in 9 before it.
    /// </summary>
    public static string UNITSTATTYPE_10 { get { return GetString(1384755308); } }
    public static string UNITSTATTYPE_11 { get { return GetString(1384755309); } }
    public static string UNITSTATTYPE_12 { get { return GetString(1384755310); } }
    public static string UNITSTATTYPE_13 { get { return GetString(1384755311); } }
    public static string UNITSTATTYPE_14 { get { return GetString(1384755312); } }
    public static string UNITSTATTYPE_15 { get { return GetString(1384755313); } }
    public static string UNITSTATTYPE_16 { get { return GetString(1384755314); } }
    public static string UNITSTATTYPE_17 { get { return GetString(1384755315); } }
    public static string UNITSTATTYPE_18 { get { return GetString(1384755316); } }
    public static string UNITSTATTYPE_19 { get { return GetString(1384755317); } }
    public static string UNITSTATTYPE_2 { get { return GetString(-509519803); } }
    public static string UNITSTATTYPE_20 { get { return GetString(1384755339); } }
    public static string UNITSTATTYPE_21 { get { return GetString(1384755340); } }
    public static string UNITSTATTYPE_22 { get { return GetString(1384755341); } }
    public static string UNITSTATTYPE_23 { get { return GetString(1384755342); } }
    public static string UNITSTATTYPE_24 { get { return GetString(1384755343); } }
    public static string UNITSTATTYPE_25 { get { return GetString(1384755344); } }
    public static string UNITSTATTYPE_26 { get { return GetString(1384755345); } }
    public static string UNITSTATTYPE_27 { get { return GetString(1384755346); } }
    public static string UNITSTATTYPE_28 { get { return GetString(1384755347); } }
    public static string UNITSTATTYPE_29 { get { return GetString(1384755348); } }
    public static string UNITSTATTYPE_3 { get { return GetString(-509519802); } }
    public static string UNITSTATTYPE_30 { get { return GetString(1384755370); } }
    public static string UNITSTATTYPE_31 { get { return GetString(1384755371); } }
    public static string UNITSTATTYPE_32 { get { return GetString(1384755372); } }
    public static string UNITSTATTYPE_33 { get { return GetString(1384755373); } }
    public static string UNITSTATTYPE_34 { get { return GetString(1384755374); } }
    public static string UNITSTATTYPE_35 { get { return GetString(1384755375); } }
    public static string UNITSTATTYPE_36 { get { return GetString(1384755376); } }
    public static string UNITSTATTYPE_37 { get { return GetString(1384755377); } }
    public static string UNITSTATTYPE_38 { get { return GetString(1384755378); } }
    public static string UNITSTATTYPE_39 { get { return GetString(1384755379); } }
    public static string UNITSTATTYPE_4 { get { return GetString(-509519801); } }
    public static string UNITSTATTYPE_40 { get { return GetString(1384755401); } }
    public static string UNITSTATTYPE_41 { get { return GetString(1384755402); } }
    public static string UNITSTATTYPE_42 { get { return GetString(1384755403); } }
    public static string UNITSTATTYPE_43 { get { return GetString(1384755404); } }
    public static string UNITSTATTYPE_44 { get { return GetString(1384755405); } }
    public static string UNITSTATTYPE_45 { get { return GetString(1384755406); } }
    public static string UNITSTATTYPE_46 { get { return GetString(1384755407); } }
    public static string UNITSTATTYPE_47 { get { return GetString(1384755408); } }
    public static string UNITSTATTYPE_48 { get { return GetString(1384755409); } }
    public static string UNITSTATTYPE_5 { get { return GetString(-509519800); } }
    public static string UNITSTATTYPE_6 { get { return GetString(-509519799); } }
    public static string UNITSTATTYPE_7 { get { return GetString(-509519798); } }
    public static string UNITSTATTYPE_8 { get { return GetString(-509519797); } }
    public static string UNITSTATTYPE_9 { get { return GetString(-509519796); } }
    /// <summary>
    /// DESC_23 is 31 above DESC_13, and DESC_30 is 26 above DESC_25 (31 - 5).
    /// </summary>
    public static string UNITSTATTYPE_DESC_13 { get { return GetString(-34775965); } }
    public static string UNITSTATTYPE_DESC_23 { get { return GetString(-34775934); } }
    public static string UNITSTATTYPE_DESC_24 { get { return GetString(-34775933); } }
    public static string UNITSTATTYPE_DESC_25 { get { return GetString(-34775932); } }
    public static string UNITSTATTYPE_DESC_30 { get { return GetString(-34775906); } }
    public static string UNITSTATTYPE_DESC_34 { get { return GetString(-34775902); } }
    public static string UNITSTATTYPE_DESC_35 { get { return GetString(-34775901); } }
    public static string UNITSTATTYPE_DESC_37 { get { return GetString(-34775899); } }
    /// <summary>
    /// SHORT_30 is 26 above SHORT_25, SHORT_35 is 5 above SHORT_30, and SHORT_38 is 3 above
    /// SHORT_35.
    /// </summary>
    public static string UNITSTATTYPE_SHORT_25 { get { return GetString(1855860115); } }
    public static string UNITSTATTYPE_SHORT_30 { get { return GetString(1855860141); } }
    public static string UNITSTATTYPE_SHORT_35 { get { return GetString(1855860146); } }
    public static string UNITSTATTYPE_SHORT_38 { get { return GetString(1855860149); } }
    /// <summary>
    /// STARBONUS, its DESC, PACK_5 and PACK_5_DESC are four independent entries.
    /// </summary>
    public static string VIRTUALGOOD_STARBONUS { get { return GetString(1569614742); } }
    public static string VIRTUALGOOD_STARBONUS_DESC { get { return GetString(-2029121126); } }
    public static string VIRTUALGOOD_STARBONUS_PACK_5 { get { return GetString(269140056); } }
    /// <summary>
    /// PACK_5_DESC is the last property. A key added below needs a matching Keys member with the
    /// same number if lookups by enum should reach it.
    /// </summary>
    public static string VIRTUALGOOD_STARBONUS_PACK_5_DESC { get { return GetString(-1540200936); } }

    /// <summary>
    /// Each value must equal both the hash of its name and the constant used by the property of the
    /// same name. The member name is the fallback text when no entry exists.
    /// </summary>
    public enum Keys
    {
        /// <summary>
        /// Each member holds the same number as the property of the same name. For ABILITY_BONUS_2
        /// both are 1011183037, so the property and GetString(Keys.ABILITY_BONUS_2) read one entry.
        /// </summary>
        ABILITY_BONUS_2 = 1011183037,
        ABILITY_BONUS_6 = 1011183041,
        ABILITY_BONUS_67 = 1281903254,
        ABILITY_BONUS_81 = 1281903310,
        ABILITY_BONUS_9 = 1011183044,
        ABILITY_BONUS_93 = 1281903343,
        /// <summary>
        /// On a miss, GetString(Keys) prints this member as "ABILITY_DESC__1" with both
        /// underscores. That is the reformatted text rather than a "-1" spelling a file may use.
        /// </summary>
        ABILITY_DESC__1 = -1790975509,
        ABILITY_DESC_0 = -1027604777,
        ABILITY_DESC_1 = -1027604776,
        ABILITY_DESC_2 = -1027604775,
        ABILITY_DESC_34 = -1790976870,
        ABILITY_DESC_35 = -1790976869,
        ABILITY_DESC_36 = -1790976868,
        ABILITY_DESC_37 = -1790976867,
        ABILITY_DESC_38 = -1790976866,
        ABILITY_DESC_39 = -1790976865,
        ABILITY_DESC_4 = -1027604773,
        ABILITY_DESC_40 = -1790976843,
        ABILITY_DESC_41 = -1790976842,
        ABILITY_DESC_42 = -1790976841,
        ABILITY_DESC_43 = -1790976840,
        ABILITY_DESC_5 = -1027604772,
        ABILITY_DESC_55 = -1790976807,
        ABILITY_DESC_56 = -1790976806,
        ABILITY_DESC_6 = -1027604771,
        ABILITY_DESC_60 = -1790976781,
        ABILITY_DESC_66 = -1790976775,
        ABILITY_DESC_67 = -1790976774,
        ABILITY_DESC_7 = -1027604770,
        ABILITY_DESC_8 = -1027604769,
        ABILITY_DESC_80 = -1790976719,
        ABILITY_DESC_81 = -1790976718,
        ABILITY_DESC_83 = -1790976716,
        ABILITY_DESC_9 = -1027604768,
        ABILITY_DESC_93 = -1790976685,
        /// <summary>
        /// A file line keyed "ABILITY_NAME_-1" and one keyed "ABILITY_NAME__1" reformat to the same
        /// text and hash alike, so the later of the two is dropped with a logged error.
        /// </summary>
        ABILITY_NAME__1 = -1625871439,
        ABILITY_NAME_0 = -745184175,
        ABILITY_NAME_1 = -745184174,
        ABILITY_NAME_2 = -745184173,
        ABILITY_NAME_34 = -1625872800,
        ABILITY_NAME_35 = -1625872799,
        ABILITY_NAME_36 = -1625872798,
        ABILITY_NAME_37 = -1625872797,
        ABILITY_NAME_38 = -1625872796,
        ABILITY_NAME_39 = -1625872795,
        ABILITY_NAME_4 = -745184171,
        ABILITY_NAME_40 = -1625872773,
        ABILITY_NAME_41 = -1625872772,
        ABILITY_NAME_42 = -1625872771,
        ABILITY_NAME_43 = -1625872770,
        ABILITY_NAME_5 = -745184170,
        ABILITY_NAME_55 = -1625872737,
        ABILITY_NAME_56 = -1625872736,
        ABILITY_NAME_6 = -745184169,
        ABILITY_NAME_60 = -1625872711,
        ABILITY_NAME_66 = -1625872705,
        ABILITY_NAME_67 = -1625872704,
        ABILITY_NAME_7 = -745184168,
        ABILITY_NAME_8 = -745184167,
        ABILITY_NAME_80 = -1625872649,
        ABILITY_NAME_81 = -1625872648,
        ABILITY_NAME_83 = -1625872646,
        ABILITY_NAME_9 = -745184166,
        ABILITY_NAME_93 = -1625872615,
        /// <summary>
        /// Casting an int to Keys is not checked. GetString((Keys)n) acts like GetString(n) on a
        /// hit, but on a miss prints digits unless n equals a member.
        /// </summary>
        ACCOUNT_ERROR = -801712842,
        ACCOUNT_ERROR_VERSION_CONFLICT = -96808094,
        ACCOUNT_ERROR_VERSION_CONFLICT_OVERWRITE = -1718908210,
        ACCOUNT_ERROR_VERSION_CONFLICT_USE = -265630966,
        /// <summary>
        /// Renaming a member keeps lookups working, because only its value is matched against the
        /// table. The rename changes only the fallback text shown on a miss.
        /// </summary>
        ACHIEVEMENT_DESC_0 = 646102322,
        ACHIEVEMENT_DESC_1 = 646102323,
        ACHIEVEMENT_DESC_10 = -1445664419,
        ACHIEVEMENT_DESC_11 = -1445664418,
        ACHIEVEMENT_DESC_12 = -1445664417,
        ACHIEVEMENT_DESC_13 = -1445664416,
        ACHIEVEMENT_DESC_14 = -1445664415,
        ACHIEVEMENT_DESC_15 = -1445664414,
        ACHIEVEMENT_DESC_16 = -1445664413,
        ACHIEVEMENT_DESC_17 = -1445664412,
        ACHIEVEMENT_DESC_18 = -1445664411,
        ACHIEVEMENT_DESC_19 = -1445664410,
        ACHIEVEMENT_DESC_2 = 646102324,
        ACHIEVEMENT_DESC_20 = -1445664388,
        ACHIEVEMENT_DESC_21 = -1445664387,
        ACHIEVEMENT_DESC_22 = -1445664386,
        ACHIEVEMENT_DESC_23 = -1445664385,
        ACHIEVEMENT_DESC_24 = -1445664384,
        ACHIEVEMENT_DESC_25 = -1445664383,
        ACHIEVEMENT_DESC_26 = -1445664382,
        ACHIEVEMENT_DESC_27 = -1445664381,
        ACHIEVEMENT_DESC_28 = -1445664380,
        ACHIEVEMENT_DESC_29 = -1445664379,
        ACHIEVEMENT_DESC_3 = 646102325,
        ACHIEVEMENT_DESC_4 = 646102326,
        ACHIEVEMENT_DESC_5 = 646102327,
        ACHIEVEMENT_DESC_6 = 646102328,
        ACHIEVEMENT_DESC_7 = 646102329,
        ACHIEVEMENT_DESC_8 = 646102330,
        ACHIEVEMENT_DESC_9 = 646102331,
        /// <summary>
        /// Members here are sorted by name, not by value. The enum accepts any int per member, so
        /// the order carries no meaning.
        /// </summary>
        ACHIEVEMENT_NAME_0 = 928522924,
        ACHIEVEMENT_NAME_1 = 928522925,
        ACHIEVEMENT_NAME_10 = -1280560349,
        ACHIEVEMENT_NAME_11 = -1280560348,
        ACHIEVEMENT_NAME_12 = -1280560347,
        ACHIEVEMENT_NAME_13 = -1280560346,
        ACHIEVEMENT_NAME_14 = -1280560345,
        ACHIEVEMENT_NAME_15 = -1280560344,
        ACHIEVEMENT_NAME_16 = -1280560343,
        ACHIEVEMENT_NAME_17 = -1280560342,
        ACHIEVEMENT_NAME_18 = -1280560341,
        ACHIEVEMENT_NAME_19 = -1280560340,
        ACHIEVEMENT_NAME_2 = 928522926,
        ACHIEVEMENT_NAME_20 = -1280560318,
        ACHIEVEMENT_NAME_21 = -1280560317,
        ACHIEVEMENT_NAME_22 = -1280560316,
        ACHIEVEMENT_NAME_23 = -1280560315,
        ACHIEVEMENT_NAME_24 = -1280560314,
        ACHIEVEMENT_NAME_25 = -1280560313,
        ACHIEVEMENT_NAME_26 = -1280560312,
        ACHIEVEMENT_NAME_27 = -1280560311,
        ACHIEVEMENT_NAME_28 = -1280560310,
        ACHIEVEMENT_NAME_29 = -1280560309,
        ACHIEVEMENT_NAME_3 = 928522927,
        ACHIEVEMENT_NAME_4 = 928522928,
        ACHIEVEMENT_NAME_5 = 928522929,
        ACHIEVEMENT_NAME_6 = 928522930,
        ACHIEVEMENT_NAME_7 = 928522931,
        ACHIEVEMENT_NAME_8 = 928522932,
        ACHIEVEMENT_NAME_9 = 928522933,
        /// <summary>
        /// The DESC and NAME members of a skin differ by 293882, the same gap as their properties.
        /// That gives a quick check when a skin pair is added.
        /// </summary>
        CHARACTER_0_SKIN_0_DESC = 2136172029,
        CHARACTER_0_SKIN_0_NAME = 2136465911,
        CHARACTER_0_SKIN_1_DESC = -2130166116,
        CHARACTER_0_SKIN_1_NAME = -2129872234,
        CHARACTER_0_SKIN_2_DESC = -2101536965,
        CHARACTER_0_SKIN_2_NAME = -2101243083,
        CHARACTER_1_SKIN_0_DESC = 1842769022,
        CHARACTER_1_SKIN_0_NAME = 1843062904,
        CHARACTER_1_SKIN_1_DESC = 1871398173,
        CHARACTER_1_SKIN_1_NAME = 1871692055,
        CHARACTER_1_SKIN_2_DESC = 1900027324,
        CHARACTER_1_SKIN_2_NAME = 1900321206,
        CHARACTER_10_SKIN_0_DESC = 188216344,
        CHARACTER_10_SKIN_0_NAME = 188510226,
        CHARACTER_10_SKIN_1_DESC = 216845495,
        CHARACTER_10_SKIN_1_NAME = 217139377,
        CHARACTER_10_SKIN_2_DESC = 245474646,
        CHARACTER_10_SKIN_2_NAME = 245768528,
        CHARACTER_12_SKIN_0_DESC = -398589670,
        CHARACTER_12_SKIN_0_NAME = -398295788,
        CHARACTER_12_SKIN_1_DESC = -369960519,
        CHARACTER_12_SKIN_1_NAME = -369666637,
        CHARACTER_12_SKIN_2_DESC = -341331368,
        CHARACTER_12_SKIN_2_NAME = -341037486,
        CHARACTER_17_SKIN_0_DESC = -1865604705,
        CHARACTER_17_SKIN_0_NAME = -1865310823,
        CHARACTER_17_SKIN_1_DESC = -1836975554,
        CHARACTER_17_SKIN_1_NAME = -1836681672,
        CHARACTER_17_SKIN_2_DESC = -1808346403,
        CHARACTER_17_SKIN_2_NAME = -1808052521,
        CHARACTER_2_SKIN_0_DESC = 1549366015,
        CHARACTER_2_SKIN_0_NAME = 1549659897,
        CHARACTER_2_SKIN_1_DESC = 1577995166,
        CHARACTER_2_SKIN_1_NAME = 1578289048,
        CHARACTER_2_SKIN_2_DESC = 1606624317,
        CHARACTER_2_SKIN_2_NAME = 1606918199,
        /// <summary>
        /// Each BIO member matches its property's value, for example 201881059 for CHARACTER_BIO_0.
        /// </summary>
        CHARACTER_BIO_0 = 201881059,
        CHARACTER_BIO_1 = 201881060,
        CHARACTER_BIO_10 = 1963345612,
        CHARACTER_BIO_12 = 1963345614,
        CHARACTER_BIO_17 = 1963345619,
        CHARACTER_BIO_2 = 201881061,
        CHARACTER_BIO_7 = 201881066,
        CHARACTER_BIO_LONG_0 = -1751499430,
        CHARACTER_BIO_LONG_1 = -1751499429,
        CHARACTER_BIO_LONG_10 = 1538092597,
        CHARACTER_BIO_LONG_12 = 1538092599,
        CHARACTER_BIO_LONG_17 = 1538092604,
        CHARACTER_BIO_LONG_7 = -1751499423,
        CHARACTER_INTRO_TEXT_0 = 107898983,
        CHARACTER_INTRO_TEXT_1 = 107898984,
        CHARACTER_INTRO_TEXT_17 = -950098737,
        CHARACTER_INTRO_TEXT_20 = -950098713,
        CHARACTER_INTRO_TEXT_35 = -950098677,
        CHARACTER_INTRO_TEXT_36 = -950098676,
        CHARACTER_INTRO_TEXT_37 = -950098675,
        /// <summary>
        /// Members exist for _0 to _40, _99 and _100 only. GetStringFormat("CHARACTER_NAME_{0}", n)
        /// reaches any number present in the file, with or without a member.
        /// </summary>
        CHARACTER_NAME_0 = -1995543182,
        CHARACTER_NAME_1 = -1995543181,
        CHARACTER_NAME_10 = -1732296419,
        CHARACTER_NAME_100 = 2133385907,
        CHARACTER_NAME_11 = -1732296418,
        CHARACTER_NAME_12 = -1732296417,
        CHARACTER_NAME_13 = -1732296416,
        CHARACTER_NAME_14 = -1732296415,
        CHARACTER_NAME_15 = -1732296414,
        CHARACTER_NAME_16 = -1732296413,
        CHARACTER_NAME_17 = -1732296412,
        CHARACTER_NAME_18 = -1732296411,
        CHARACTER_NAME_19 = -1732296410,
        CHARACTER_NAME_2 = -1995543180,
        CHARACTER_NAME_20 = -1732296388,
        CHARACTER_NAME_21 = -1732296387,
        CHARACTER_NAME_22 = -1732296386,
        CHARACTER_NAME_23 = -1732296385,
        CHARACTER_NAME_24 = -1732296384,
        CHARACTER_NAME_25 = -1732296383,
        CHARACTER_NAME_26 = -1732296382,
        CHARACTER_NAME_27 = -1732296381,
        CHARACTER_NAME_28 = -1732296380,
        CHARACTER_NAME_29 = -1732296379,
        CHARACTER_NAME_3 = -1995543179,
        CHARACTER_NAME_30 = -1732296357,
        CHARACTER_NAME_31 = -1732296356,
        CHARACTER_NAME_32 = -1732296355,
        CHARACTER_NAME_33 = -1732296354,
        CHARACTER_NAME_34 = -1732296353,
        CHARACTER_NAME_35 = -1732296352,
        CHARACTER_NAME_36 = -1732296351,
        CHARACTER_NAME_37 = -1732296350,
        CHARACTER_NAME_38 = -1732296349,
        CHARACTER_NAME_39 = -1732296348,
        CHARACTER_NAME_4 = -1995543178,
        CHARACTER_NAME_40 = -1732296326,
        CHARACTER_NAME_5 = -1995543177,
        CHARACTER_NAME_6 = -1995543176,
        CHARACTER_NAME_7 = -1995543175,
        CHARACTER_NAME_8 = -1995543174,
        CHARACTER_NAME_9 = -1995543173,
        CHARACTER_NAME_99 = -1732296162,
        /// <summary>
        /// A combat word missing from the table shows as its member name through this enum, and as
        /// a number through the property.
        /// </summary>
        COMBAT_TEXT_CRITICAL = -353474458,
        COMBAT_TEXT_EVADE = 648115914,
        COMBAT_TEXT_EXECUTE = 130076078,
        COMBAT_TEXT_FREEZE = -1358187234,
        COMBAT_TEXT_RESIST = -1026222479,
        COMBAT_TEXT_REVIVE_COUNTDOWN = -31542930,
        COMBAT_TEXT_REVIVE_PLAYER = 458639524,
        COMBAT_TEXT_SHIELD = -995124752,
        COMBAT_TEXT_STUN = 298417409,
        COMBAT_TEXT_SYNERGY_ACTIVATED = -1317294190,
        COMBAT_TEXT_SYNERGY_FAILED = 969041404,
        COMBAT_TEXT_SYNERGY_SUCCESS = -805067260,
        /// <summary>
        /// The 961 step between panels holds here too: PANEL_2_1 is 961 above PANEL_1_1.
        /// </summary>
        COMIC_TUTORIAL_INTRO_PAGE_1_PANEL_1_1 = -739774438,
        COMIC_TUTORIAL_INTRO_PAGE_1_PANEL_1_2 = -739774437,
        COMIC_TUTORIAL_INTRO_PAGE_1_PANEL_2_1 = -739773477,
        COMIC_TUTORIAL_INTRO_PAGE_1_PANEL_2_2 = -739773476,
        COMIC_TUTORIAL_INTRO_PAGE_1_PANEL_2_3 = -739773475,
        COMIC_TUTORIAL_INTRO_PAGE_1_PANEL_3_1 = -739772516,
        COMIC_TUTORIAL_INTRO_PAGE_1_PANEL_3_2 = -739772515,
        COMIC_TUTORIAL_INTRO_PAGE_1_PANEL_3_3 = -739772514,
        COMIC_TUTORIAL_INTRO_PAGE_1_PANEL_4 = -1243226517,
        COMIC_TUTORIAL_INTRO_PAGE_2_PANEL_1 = 1244286313,
        COMIC_TUTORIAL_OUTRO_PAGE_1_PANEL_1_1 = 1396246107,
        COMIC_TUTORIAL_OUTRO_PAGE_1_PANEL_1_2 = 1396246108,
        COMIC_TUTORIAL_OUTRO_PAGE_2_PANEL_1_1 = -400705252,
        COMIC_TUTORIAL_OUTRO_PAGE_2_PANEL_1_2 = -400705251,
        COMIC_TUTORIAL_OUTRO_PAGE_2_PANEL_1_3 = -400705250,
        COMIC_TUTORIAL_OUTRO_PAGE_2_PANEL_2_1 = -400704291,
        COMIC_TUTORIAL_OUTRO_PAGE_2_PANEL_2_2 = -400704290,
        COMIC_TUTORIAL_OUTRO_PAGE_2_PANEL_3_1 = -400703330,
        COMIC_TUTORIAL_OUTRO_PAGE_2_PANEL_3_2 = -400703329,
        COMIC_TUTORIAL_OUTRO_PAGE_2_PANEL_4_1 = -400702369,
        /// <summary>
        /// Currency members mirror the properties exactly. A changed value has to be changed in
        /// both places, or one route misses.
        /// </summary>
        CURRENCY_HARD_DESC = -1122399561,
        CURRENCY_HARD_LONGNAME = 1932764205,
        CURRENCY_HARD_SHORTNAME = 1912439937,
        CURRENCY_HARD_SYMBOL = -141456322,
        CURRENCY_PREMIUMSOFT_DESC = 1574078365,
        CURRENCY_PREMIUMSOFT_LONGNAME = -474497517,
        CURRENCY_PREMIUMSOFT_SHORTNAME = 301770587,
        CURRENCY_PREMIUMSOFT_SYMBOL = 1308551076,
        CURRENCY_SOFT_DESC = 1792902872,
        CURRENCY_SOFT_LONGNAME = 1751820238,
        CURRENCY_SOFT_SHORTNAME = 598144256,
        CURRENCY_SOFT_SYMBOL = 1145504799,
        CURRENCY_WATCH_AD_VIDEO = 575874237,
        /// <summary>
        /// The DIALOG members use the same spellings as the properties, including both HOLO and
        /// HOLOGRAHAM.
        /// </summary>
        DIALOG_TUTORIAL_ABILITIES_DASH_0 = 337113668,
        DIALOG_TUTORIAL_ABILITIES_DASH_1 = 337113669,
        DIALOG_TUTORIAL_ABILITIES_EMMA_0 = 376639598,
        DIALOG_TUTORIAL_ABILITIES_HOLOGRAHAM_0 = 2006940602,
        DIALOG_TUTORIAL_ABILITIES_XENO_0 = 913248544,
        DIALOG_TUTORIAL_ASSIST_DASH_0 = -1142541553,
        DIALOG_TUTORIAL_ASSIST_HOLO_0 = -1015297465,
        DIALOG_TUTORIAL_COMPLETE_DASH_0 = -443864897,
        DIALOG_TUTORIAL_COMPLETE_HOLOGRAHAM_0 = 569420277,
        DIALOG_TUTORIAL_DEFEATALL_HOLO_0 = -106630538,
        DIALOG_TUTORIAL_DEFEATALL_XENO_0 = 342260250,
        DIALOG_TUTORIAL_EMMA_XENO_DOWN = 1025731994,
        DIALOG_TUTORIAL_FIRE_DASH_0 = -1961770974,
        DIALOG_TUTORIAL_FIRE_DASH_1 = -1961770973,
        DIALOG_TUTORIAL_FIRE_HOLOGRAHAM_0 = 1290988312,
        DIALOG_TUTORIAL_INTRO_DASH_0 = 1629109152,
        DIALOG_TUTORIAL_INTRO_DASH_1 = 1629109153,
        DIALOG_TUTORIAL_INTRO_HOLOGRAHAM_0 = 616845334,
        DIALOG_TUTORIAL_INTRO_HOLOGRAHAM_1 = 616845335,
        DIALOG_TUTORIAL_SCRAPRS_START_HOLOGRAHAM_0 = -1281774707,
        DIALOG_TUTORIAL_SYNERGY_DASH_0 = 1826827781,
        DIALOG_TUTORIAL_SYNERGY_EMMA_0 = 1866353711,
        DIALOG_TUTORIAL_SYNERGY_HOLO_0 = 1954071869,
        DIALOG_TUTORIAL_TARGETING_DASH_0 = -111137605,
        DIALOG_TUTORIAL_TARGETING_HOLOGRAHAM_0 = 123322609,
        /// <summary>
        /// DIFFICULTY_0 and DIFFICULTY_0_DESCRIPTION are unrelated numbers, because the longer name
        /// runs twelve more steps of Hash.
        /// </summary>
        DIFFICULTY_0 = -468980564,
        DIFFICULTY_0_DESCRIPTION = 705151177,
        DIFFICULTY_1 = -468980563,
        DIFFICULTY_1_DESCRIPTION = 411748170,
        DIFFICULTY_2 = -468980562,
        DIFFICULTY_2_DESCRIPTION = 118345163,
        /// <summary>
        /// On a miss, GetString(Keys.EMPTY_SPACE) shows "EMPTY_SPACE", not a blank.
        /// </summary>
        EMPTY_SPACE = 299799380,
        /// <summary>
        /// The suffixes 1, 2, 4, 8 and 16 can also be reached with
        /// GetStringFormat("EQUIPMENTSLOTTYPE_{0}", n), since a positive int formats to the same
        /// digits as these names.
        /// </summary>
        EQUIPMENTSLOTTYPE_1 = 1935809496,
        EQUIPMENTSLOTTYPE_16 = -119447714,
        EQUIPMENTSLOTTYPE_2 = 1935809497,
        EQUIPMENTSLOTTYPE_4 = 1935809499,
        EQUIPMENTSLOTTYPE_8 = 1935809503,
        /// <summary>
        /// On a miss, error members show their own name, such as "ERROR_ERROR", rather than any
        /// message text.
        /// </summary>
        ERROR_DISCONNECTED_FROM_SERVER = 1883676651,
        ERROR_ERROR = -2057238319,
        ERROR_INSUFFICIENT_FUNDS = 864956073,
        ERROR_UNIT_ALREADY_HIRED = 1325292869,
        ERROR_VERSION_OUT_OF_DATE = -1783953625,
        /// <summary>
        /// GENERIC members share the clustering of equal-length names seen in the properties.
        /// </summary>
        GENERIC_AURA = 2083582699,
        GENERIC_CANCEL = 906886658,
        GENERIC_CONTINUE = -804309457,
        GENERIC_COST = 2083636565,
        GENERIC_EQUIP = 170132360,
        GENERIC_EQUIPPED = 351806567,
        GENERIC_EQUIPPED_ON = 949329079,
        GENERIC_EXPERIENCE = -311943950,
        GENERIC_EXPERIENCE_SHORT = 374804175,
        GENERIC_FREE = 2083728372,
        GENERIC_FUNDS = 171168166,
        GENERIC_INTERACTION = -878609558,
        GENERIC_INTERACTION_BROKEN = 1472406090,
        GENERIC_INTERACTION_TAP = -563205842,
        GENERIC_LEVEL = 176240348,
        GENERIC_LEVEL_PREVIEW = 2015277381,
        GENERIC_LEVEL_SHORT = 317428025,
        GENERIC_LEVEL_UP = 1926265566,
        GENERIC_LOADING = 2130117268,
        GENERIC_OK = 797698404,
        GENERIC_PURCHASE = 1506217609,
        GENERIC_PURCHASED = -551894309,
        GENERIC_READY = 181761275,
        GENERIC_SELECT = 1368589444,
        GENERIC_TAP_TO_CONTINUE = 1676144807,
        GENERIC_UNEQUIP = 1503179407,
        GENERIC_UPGRADE = 1562295156,
        /// <summary>
        /// IAP_ERROR_CODE_0 to _5 step by one, so an error code n can be reached as
        /// (Keys)(1583498044 + n) only for n from 0 to 5.
        /// </summary>
        IAP_ERROR_CODE_0 = 1583498044,
        IAP_ERROR_CODE_1 = 1583498045,
        IAP_ERROR_CODE_2 = 1583498046,
        IAP_ERROR_CODE_3 = 1583498047,
        IAP_ERROR_CODE_4 = 1583498048,
        IAP_ERROR_CODE_5 = 1583498049,
        /// <summary>
        /// Pack members keep the 3844 gap between _100 and _500 and the 32674 gap between _1100 and
        /// _2400.
        /// </summary>
        IAP_HARDCURRENCYPACK_100 = 273246318,
        IAP_HARDCURRENCYPACK_1100 = -119297725,
        IAP_HARDCURRENCYPACK_15000 = 596857033,
        IAP_HARDCURRENCYPACK_2400 = -119265051,
        IAP_HARDCURRENCYPACK_500 = 273250162,
        IAP_HARDCURRENCYPACK_5200 = -119177600,
        IAP_HARDCURRENCYPACK_8400 = -119086305,
        IAP_HARDCURRENCYPACK_DESC_100 = 893095654,
        IAP_HARDCURRENCYPACK_DESC_1100 = 1916162507,
        IAP_HARDCURRENCYPACK_DESC_15000 = -728385215,
        IAP_HARDCURRENCYPACK_DESC_2400 = 1916195181,
        IAP_HARDCURRENCYPACK_DESC_500 = 893099498,
        IAP_HARDCURRENCYPACK_DESC_5200 = 1916282632,
        IAP_HARDCURRENCYPACK_DESC_8400 = 1916373927,
        /// <summary>
        /// ITEMCLASSIFICATION_0 to _4 step by one from 1692446506.
        /// </summary>
        ITEMCLASSIFICATION_0 = 1692446506,
        ITEMCLASSIFICATION_1 = 1692446507,
        ITEMCLASSIFICATION_2 = 1692446508,
        ITEMCLASSIFICATION_3 = 1692446509,
        ITEMCLASSIFICATION_4 = 1692446510,
        /// <summary>
        /// TIER10 is listed after TIER1, but its value -652911518 is far from TIER1's 1502958990,
        /// because one more character means one more multiply by 31 with wraparound.
        /// </summary>
        ITEMRARITY_TIER0 = 1502958989,
        ITEMRARITY_TIER1 = 1502958990,
        ITEMRARITY_TIER10 = -652911518,
        ITEMRARITY_TIER2 = 1502958991,
        ITEMRARITY_TIER3 = 1502958992,
        ITEMRARITY_TIER4 = 1502958993,
        ITEMRARITY_TIER5 = 1502958994,
        ITEMRARITY_TIER6 = 1502958995,
        ITEMRARITY_TIER7 = 1502958996,
        ITEMRARITY_TIER8 = 1502958997,
        ITEMRARITY_TIER9 = 1502958998,
        /// <summary>
        /// JUNGLE members repeat the property constants: BOSS from -1393647556, SWITCH from
        /// -1137964203.
        /// </summary>
        JUNGLE_OBJECTIVE_BOSS1 = -1393647556,
        JUNGLE_OBJECTIVE_BOSS2 = -1393647555,
        JUNGLE_OBJECTIVE_BOSS3 = -1393647554,
        JUNGLE_OBJECTIVE_SWITCH1 = -1137964203,
        JUNGLE_OBJECTIVE_SWITCH2 = -1137964202,
        JUNGLE_OBJECTIVE_SWITCH3 = -1137964201,
        JUNGLE_OBJECTIVE_SWITCH4 = -1137964200,
        /// <summary>
        /// These members are text keys only. They cannot be passed to InitializeLanguage, which
        /// takes the separate Languages enum.
        /// </summary>
        LANGUAGE_ENGLISH = 714045545,
        LANGUAGE_FRENCH = -2022910879,
        LANGUAGE_GERMAN = -2005901235,
        LANGUAGE_JAPANESE = -1915281224,
        LANGUAGE_KOREAN = -1882157109,
        LANGUAGE_PORTUGESE = -543954563,
        LANGUAGE_RUSSIAN = -421614196,
        LANGUAGE_SIMPLIFIEDCHINESE = 1354576206,
        LANGUAGE_SPANISH = 305971949,
        LANGUAGE_TRADITIONAL = -1079288032,
        /// <summary>
        /// The member keeps the spelling LANUGAGE_ITALIAN, so a miss shows that spelling on screen.
        /// </summary>
        LANUGAGE_ITALIAN = -1484506667,
        /// <summary>
        /// LAVA members repeat the property constants exactly.
        /// </summary>
        LAVA_OBJECTIVE_BOSS_MAGMASAUR = 826985989,
        LAVA_OBJECTIVE_SWITCH1 = -1102545224,
        LAVA_OBJECTIVE_SWITCH2 = -1102545223,
        /// <summary>
        /// The leaderboard members match the properties; _41 in UNIT_KILLS_41 is part of the key
        /// text.
        /// </summary>
        LEADERBOARD_NAME_KILL_BOSSES = 1998667210,
        LEADERBOARD_NAME_LOOT_COLLECTED = -1837052252,
        LEADERBOARD_NAME_MISSIONS_COMPLETED = 127631269,
        LEADERBOARD_NAME_UNIT_KILLS_41 = -332132336,
        /// <summary>
        /// GAMEPLAY0 and GAMEPLAY1 step by one.
        /// </summary>
        LOADINGTIP_GAMEPLAY0 = 1875781738,
        LOADINGTIP_GAMEPLAY1 = 1875781739,
        LOCAL_REAL_CURRENCY_SHORTNAME = -1973335674,
        /// <summary>
        /// _ITEM_0_DESC and _ITEM_1_DESC differ by 31^5 = 28629151, because five characters follow
        /// the changed digit.
        /// </summary>
        LOOTTABLE_0_ITEM_0 = -1381722356,
        LOOTTABLE_0_ITEM_0_DESC = -25780252,
        LOOTTABLE_0_ITEM_1 = -1381722355,
        LOOTTABLE_0_ITEM_1_DESC = 2848899,
        /// <summary>
        /// The chat members match the properties. Each is reached with no hashing at run time.
        /// </summary>
        MENU_CHAT_FRIEND_REQUESTED_SUBTEXT = -2006215646,
        MENU_CHAT_GROUP_INVITE_SUBTEXT = 2039519646,
        MENU_CHAT_ONLINE_COUNT = -1048828246,
        MENU_CHAT_REQUEST_SENT_DESC = 1433986753,
        MENU_CHAT_REQUEST_SENT_TITLE = 1518813192,
        MENU_CHAT_ROOM_GLOBAL = 248603648,
        MENU_CHAT_ROOM_GROUP = 2086408802,
        MENU_CONFIRM_PURCHASE_DESC = 1019432144,
        MENU_CONFIRM_PURCHASE_HARD_BUTTON = 521307623,
        MENU_CONFIRM_PURCHASE_SOFT_BUTTON = 1808268744,
        MENU_CONFIRM_PURCHASE_TITLE = 1552522201,
        /// <summary>
        /// MENU_DAILY_REWARD_DAY_X, like its property, returns unformatted text, and the caller
        /// supplies any day number.
        /// </summary>
        MENU_DAILY_REWARD_DAY_X = -1694379349,
        MENU_DAILY_REWARD_HEADER = -868683017,
        MENU_DAILY_REWARD_LOOT_ITEM = -127407712,
        MENU_DAILY_REWARD_TEXT_LINE_1 = -716529714,
        MENU_DAILY_REWARD_TEXT_LINE_2 = -716529713,
        /// <summary>
        /// The equip-menu members share a prefix with unrelated constants.
        /// </summary>
        MENU_EQUIP_CHAR_INFO_BASIC_ATTACK = -1901918512,
        MENU_EQUIP_CHAR_INFO_BONUS_EFFECT = 1694852360,
        MENU_EQUIP_CHAR_INFO_SYNERGY = -2089659536,
        MENU_EQUIP_EQUIP_HEADER = -331256757,
        MENU_EQUIP_EQUIP_SKIN_HEADER = -2106224495,
        MENU_EQUIP_HOLOGRAM_DIALOG = 659591191,
        MENU_EQUIP_LEVEL_CLASS_LOCK = 1379373724,
        MENU_EQUIP_LEVEL_REQUIREMENT_LOCK = 613352241,
        MENU_EQUIP_NO_PARTY_AURA = 372550571,
        MENU_EQUIP_NO_PARTY_AURA_IN_INVENTORY = -1979838794,
        MENU_EQUIP_PARTY_AURA_HEADER = -319333471,
        MENU_EQUIP_PARTY_SET_AURA = 735461256,
        MENU_EQUIP_SELL_ITEM_INFO = 234235036,
        MENU_EQUIP_SELL_ITEM_PRICE = -1322062085,
        MENU_EQUIP_TAP_FOR_MORE_INFO = -2058941897,
        /// <summary>
        /// Headquarters members repeat the property values one for one.
        /// </summary>
        MENU_HEADQUARTERS_BIO_HEADER = -1158708996,
        MENU_HEADQUARTERS_CONFIRM = 1775106664,
        MENU_HEADQUARTERS_CONFIRM_TAP = -2077820628,
        MENU_HEADQUARTERS_EMPTY_ITEM_SLOT = -614134048,
        MENU_HEADQUARTERS_ITEM_LOW_LEVEL = 885297061,
        MENU_HEADQUARTERS_ITEM_SORT = -532030190,
        MENU_HEADQUARTERS_ITEM_TYPE = -531990866,
        MENU_HEADQUARTERS_ITEM_WRONG_CLASS = -212995534,
        MENU_HEADQUARTERS_PRICE_HEADER = -1487126629,
        MENU_HEADQUARTERS_SCRAP_BUTTON = -529464136,
        MENU_HEADQUARTERS_SELL_ITEM_FOR = -1643378286,
        MENU_HEADQUARTERS_SET_SKIN_BUTTON = 248844159,
        MENU_HEADQUARTERS_SORT = 874494678,
        MENU_HEADQUARTERS_SORTBY_OPTION_0 = 1392254264,
        MENU_HEADQUARTERS_SORTBY_OPTION_1 = 1392254265,
        MENU_HEADQUARTERS_SORTBY_OPTION_2 = 1392254266,
        MENU_HEADQUARTERS_STAT_AGILITY = 1994826354,
        MENU_HEADQUARTERS_STAT_RESOLVE = -145411047,
        MENU_HEADQUARTERS_STAT_SMART = -2036993226,
        MENU_HEADQUARTERS_STAT_TOUGH = -2035991256,
        MENU_HEADQUARTERS_SUCCESS_CHANCE = 1790790216,
        MENU_HEADQUARTERS_TAB_0 = 1340022702,
        MENU_HEADQUARTERS_TAP_AGAIN_STATS = -494948404,
        MENU_HEADQUARTERS_TAP_PREVIEW = -894465356,
        MENU_HEADQUARTERS_UPGRADE_TO_LEVEL = -1967667013,
        MENU_IAP_OVERLAY_PLEASE_WAIT = 1630667700,
        MENU_IAP_POPUP_PURCHASE_COMPLETE = -2136256035,
        MENU_INSUFFICIENTCURRENCY_TITLE = 1093872173,
        /// <summary>
        /// MENU_LEADERBOARD_REWARD_1 to _3 step by one from 1127373987.
        /// </summary>
        MENU_LEADERBOARD_NO_SCORES = -1511144675,
        MENU_LEADERBOARD_NPC_DIALOG = -879650424,
        MENU_LEADERBOARD_PLAYER_HEADER_NAME = -69162079,
        MENU_LEADERBOARD_PLAYER_HEADER_SCORE = -2139344868,
        MENU_LEADERBOARD_REWARD_1 = 1127373987,
        MENU_LEADERBOARD_REWARD_2 = 1127373988,
        MENU_LEADERBOARD_REWARD_3 = 1127373989,
        MENU_LEADERBOARD_TIME_LEFT = -508145417,
        /// <summary>
        /// The login members match their properties, including the one for each sign-in service.
        /// </summary>
        MENU_LOGIN_DESCRIPTION = 761513222,
        MENU_LOGIN_FACEBOOK_SIGNIN = -1300868251,
        MENU_LOGIN_GAMECENTER_SIGNIN = -1915395644,
        MENU_LOGIN_GOOGLE_SIGNIN = -130492654,
        MENU_LOGIN_NAME_NOT_ALLOWED = 1231377758,
        MENU_LOGIN_TITLE = 147357410,
        MENU_MAIN_EQUIP_BUTTON = 1204073511,
        MENU_MAIN_MISSION_BUTTON = -1536772661,
        MENU_MAIN_SHOP_BUTTON = -136343051,
        MENU_MAIN_TWITCHSTREAM_LIVE = -522732942,
        MENU_MAIN_TWITCHSTREAM_TAP = -1956517571,
        /// <summary>
        /// The briefing members use the same spellings as the properties.
        /// </summary>
        MENU_MISSION_BRIEFING_BONUS_HEADER = -1559464175,
        MENU_MISSION_BRIEFING_CHANGE_BUTTON = 1982405341,
        MENU_MISSION_BRIEFING_COUNTDOWN = -2025851827,
        MENU_MISSION_BRIEFING_LOADING = 15817304,
        MENU_MISSION_BRIEFING_MISSION_HEADER = 930155524,
        MENU_MISSION_BRIEFING_NO_BONUS = 538196549,
        MENU_MISSION_BRIEFING_PARTY_BONUS = -755109758,
        MENU_MISSION_BRIEFING_SELECT_BUTTON_CHANGE = 142693278,
        MENU_MISSION_BRIEFING_SELECT_BUTTON_CONFIRM = 340698226,
        MENU_MISSION_BRIEFING_TITLE = 342439540,
        MENU_MISSION_BRIEFING_WAITING_FOR_PLAYERS = -310123482,
        MENU_MISSION_LOADING_BOTTOM_SUBTEXT = 1243856335,
        MENU_MISSION_LOADING_COMPLETE = 1024736847,
        MENU_MISSION_LOADING_LOADING = 389043526,
        /// <summary>
        /// Stage and step digits form a grid: the step digit moves the value by 1 and the stage
        /// digit by 961. STAGE2_3 is -975995457 + 2*961 + 3 = -975993532.
        /// </summary>
        MENU_MISSION_LOADING_PROGRESS_STAGE0_0 = -975995457,
        MENU_MISSION_LOADING_PROGRESS_STAGE0_1 = -975995456,
        MENU_MISSION_LOADING_PROGRESS_STAGE0_2 = -975995455,
        MENU_MISSION_LOADING_PROGRESS_STAGE0_3 = -975995454,
        MENU_MISSION_LOADING_PROGRESS_STAGE0_4 = -975995453,
        MENU_MISSION_LOADING_PROGRESS_STAGE0_5 = -975995452,
        MENU_MISSION_LOADING_PROGRESS_STAGE0_6 = -975995451,
        MENU_MISSION_LOADING_PROGRESS_STAGE0_7 = -975995450,
        MENU_MISSION_LOADING_PROGRESS_STAGE0_8 = -975995449,
        MENU_MISSION_LOADING_PROGRESS_STAGE0_9 = -975995448,
        MENU_MISSION_LOADING_PROGRESS_STAGE1_0 = -975994496,
        MENU_MISSION_LOADING_PROGRESS_STAGE1_1 = -975994495,
        MENU_MISSION_LOADING_PROGRESS_STAGE1_2 = -975994494,
        MENU_MISSION_LOADING_PROGRESS_STAGE1_3 = -975994493,
        MENU_MISSION_LOADING_PROGRESS_STAGE1_4 = -975994492,
        MENU_MISSION_LOADING_PROGRESS_STAGE1_5 = -975994491,
        MENU_MISSION_LOADING_PROGRESS_STAGE1_6 = -975994490,
        MENU_MISSION_LOADING_PROGRESS_STAGE1_7 = -975994489,
        MENU_MISSION_LOADING_PROGRESS_STAGE1_8 = -975994488,
        MENU_MISSION_LOADING_PROGRESS_STAGE1_9 = -975994487,
        /// <summary>
        /// STAGE2 starts 961 above STAGE1, at -975993535.
        /// </summary>
        MENU_MISSION_LOADING_PROGRESS_STAGE2_0 = -975993535,
        MENU_MISSION_LOADING_PROGRESS_STAGE2_1 = -975993534,
        MENU_MISSION_LOADING_PROGRESS_STAGE2_2 = -975993533,
        MENU_MISSION_LOADING_PROGRESS_STAGE2_3 = -975993532,
        MENU_MISSION_LOADING_PROGRESS_STAGE2_4 = -975993531,
        MENU_MISSION_LOADING_PROGRESS_STAGE2_5 = -975993530,
        MENU_MISSION_LOADING_PROGRESS_STAGE2_6 = -975993529,
        MENU_MISSION_LOADING_PROGRESS_STAGE2_7 = -975993528,
        MENU_MISSION_LOADING_PROGRESS_STAGE2_8 = -975993527,
        MENU_MISSION_LOADING_PROGRESS_STAGE2_9 = -975993526,
        MENU_MISSION_LOADING_PROGRESS_STAGE3_0 = -975992574,
        MENU_MISSION_LOADING_PROGRESS_STAGE3_1 = -975992573,
        MENU_MISSION_LOADING_PROGRESS_STAGE3_2 = -975992572,
        MENU_MISSION_LOADING_PROGRESS_STAGE3_3 = -975992571,
        MENU_MISSION_LOADING_PROGRESS_STAGE3_4 = -975992570,
        MENU_MISSION_LOADING_PROGRESS_STAGE3_5 = -975992569,
        MENU_MISSION_LOADING_PROGRESS_STAGE3_6 = -975992568,
        MENU_MISSION_LOADING_PROGRESS_STAGE3_7 = -975992567,
        MENU_MISSION_LOADING_PROGRESS_STAGE3_8 = -975992566,
        MENU_MISSION_LOADING_PROGRESS_STAGE3_9 = -975992565,
        /// <summary>
        /// STAGE4 ends at -975991604 for step 9.
        /// </summary>
        MENU_MISSION_LOADING_PROGRESS_STAGE4_0 = -975991613,
        MENU_MISSION_LOADING_PROGRESS_STAGE4_1 = -975991612,
        MENU_MISSION_LOADING_PROGRESS_STAGE4_2 = -975991611,
        MENU_MISSION_LOADING_PROGRESS_STAGE4_3 = -975991610,
        MENU_MISSION_LOADING_PROGRESS_STAGE4_4 = -975991609,
        MENU_MISSION_LOADING_PROGRESS_STAGE4_5 = -975991608,
        MENU_MISSION_LOADING_PROGRESS_STAGE4_6 = -975991607,
        MENU_MISSION_LOADING_PROGRESS_STAGE4_7 = -975991606,
        MENU_MISSION_LOADING_PROGRESS_STAGE4_8 = -975991605,
        MENU_MISSION_LOADING_PROGRESS_STAGE4_9 = -975991604,
        MENU_MISSION_LOADING_TOP_SUBTEXT = 428939629,
        /// <summary>
        /// The results members match the properties. TAKE_LOOT_0 to _5 step by one.
        /// </summary>
        MENU_MISSION_RESULTS_LOOT = 47587396,
        MENU_MISSION_RESULTS_LOOTED = -1513150493,
        MENU_MISSION_RESULTS_TAKE_ALL = -1048841883,
        MENU_MISSION_RESULTS_TAKE_LOOT = 1845970756,
        MENU_MISSION_RESULTS_TAKE_LOOT_0 = 156406261,
        MENU_MISSION_RESULTS_TAKE_LOOT_1 = 156406262,
        MENU_MISSION_RESULTS_TAKE_LOOT_2 = 156406263,
        MENU_MISSION_RESULTS_TAKE_LOOT_3 = 156406264,
        MENU_MISSION_RESULTS_TAKE_LOOT_4 = 156406265,
        MENU_MISSION_RESULTS_TAKE_LOOT_5 = 156406266,
        MENU_MISSION_SELECTION_TITLE = 1842609650,
        MENU_MISSIONRESULTS_LOOT_ITEM_FOR = -1910445697,
        /// <summary>
        /// The notification members pair DESC and TITLE keys as separate values.
        /// </summary>
        MENU_NOTIFICATION_FRIEND_ONLINE_DESC = 2064713168,
        MENU_NOTIFICATION_FRIEND_ONLINE_TITLE = -403504423,
        MENU_NOTIFICATION_FRIEND_REQUEST_DESC = -1490947090,
        MENU_NOTIFICATION_FRIEND_REQUEST_TITLE = 1040177275,
        MENU_NOTIFICATION_GROUP_INVITE_DESC = -1039582029,
        MENU_NOTIFICATION_GROUP_INVITE_TITLE = -2147375018,
        MENU_NOTIFICATION_NEWCHAT_TITLE = 1627723421,
        /// <summary>
        /// The options members match the properties, with BATTERYUSAGE_0 and _1 one apart.
        /// </summary>
        MENU_OPTIONS_BATTERYUSAGE = -1028867403,
        MENU_OPTIONS_BATTERYUSAGE_0 = -899093210,
        MENU_OPTIONS_BATTERYUSAGE_1 = -899093209,
        MENU_OPTIONS_CONFIRM_QUIT_BUTTON = 1277100514,
        MENU_OPTIONS_CONFIRM_QUIT_DESC = -1670133439,
        MENU_OPTIONS_CONFIRM_QUIT_TITLE = -219632248,
        MENU_OPTIONS_HEADER = 1053797966,
        MENU_OPTIONS_JOYSTICK_FOLLOW = 645491059,
        MENU_OPTIONS_LANGUAGE = -1410765095,
        MENU_OPTIONS_MUSIC = -99442140,
        MENU_OPTIONS_QUIT_MISSION = -1044295043,
        MENU_OPTIONS_REDEEMCODE = -824888118,
        MENU_OPTIONS_REDEEMCODE_INVALID = 982249314,
        MENU_OPTIONS_REDEEMCODE_SUBTEXT = 1449844952,
        MENU_OPTIONS_RENDERQUALITY = 801365928,
        MENU_OPTIONS_RENDERQUALITY_0 = 1313513817,
        MENU_OPTIONS_RENDERQUALITY_1 = 1313513818,
        MENU_OPTIONS_RENDERQUALITY_2 = 1313513819,
        MENU_OPTIONS_SOUNDEFFECTS = -1412342764,
        /// <summary>
        /// MENU_OVERLAY_BANNED shows its name on a miss through this enum.
        /// </summary>
        MENU_OVERLAY_BANNED = -1627053843,
        MENU_PLAYER_OPTION_ADD = -1650539787,
        MENU_PLAYER_OPTION_BLOCK = -1324628511,
        MENU_PLAYER_OPTION_INVITE = 2088654869,
        MENU_PLAYER_OPTION_LEAVE = -1315614709,
        MENU_PLAYER_OPTION_REMOVE = -1957224048,
        MENU_PLAYER_OPTION_UNBLOCK = -1929452056,
        MENU_POPUP_OFFLINE_PLAY_WARNING_MESSAGE = 1016627656,
        MENU_POPUP_OFFLINE_PLAY_WARNING_TITLE = -1145428903,
        MENU_REDEEMITEM_CONGRATS = 1619450435,
        MENU_REVIVE_DEAD_TITLE = 1192285415,
        MENU_REVIVE_DESCRIPTION = -572214574,
        MENU_REVIVE_MISSION_END_COUNT = -738309170,
        MENU_REVIVE_NO_PLAYER_IN_RANGE = -1648472339,
        MENU_REVIVE_PLAYER_IN_RANGE = -811369193,
        MENU_REVIVE_TEAM_DEAD = 1856783740,
        MENU_REVIVE_TEAMMATE_SHOPPING = -1319929701,
        MENU_REVIVE_TITLE = -1328368210,
        /// <summary>
        /// MENU_SHOP_HEADER_COST and _NAME are close in value because their suffixes have equal
        /// length.
        /// </summary>
        MENU_SHOP_HEADER_COST = 1576528214,
        MENU_SHOP_HEADER_NAME = 1576842260,
        MENU_SHOP_HEADER_QUANTITY = 795388308,
        /// <summary>
        /// MENU_SHOP_TAB_CASH and _CATS are 42 apart, as in the properties.
        /// </summary>
        MENU_SHOP_TAB_AURAS = -682657059,
        MENU_SHOP_TAB_CASH = 116566534,
        MENU_SHOP_TAB_CATS = 116566576,
        MENU_SHOP_TAB_CRATES = 366466851,
        MENU_SHOP_TAB_EXPO = 116648133,
        MENU_SHOP_TAB_SKINS = -666339837,
        MENU_STARBONUS_DESC = 1384678787,
        MENU_STARBONUS_PACK = 1385031947,
        MENU_STARBONUS_TITLE = -9733754,
        MENU_STARBONUS_WATCHAD = 1669011680,
        MENU_TAB_EQUIP = -127793178,
        MENU_TAB_LEADERBOARDS = -501187584,
        /// <summary>
        /// DISCLAIMER, FEATURE and PAR members each step by one within their group.
        /// </summary>
        METADATA_DISCLAIMER_1 = -251177571,
        METADATA_DISCLAIMER_2 = -251177570,
        METADATA_DISCLAIMER_3 = -251177569,
        METADATA_DISCLAIMER_4 = -251177568,
        METADATA_FEATURE_1 = -921752584,
        METADATA_FEATURE_2 = -921752583,
        METADATA_FEATURE_3 = -921752582,
        METADATA_FEATURE_4 = -921752581,
        METADATA_FEATURE_5 = -921752580,
        METADATA_FEATURE_6 = -921752579,
        METADATA_KEYWORDS = 1753905850,
        METADATA_LONG_DESC = -344058524,
        METADATA_PAR_1 = 1094619875,
        METADATA_PAR_2 = 1094619876,
        METADATA_PAR_3 = 1094619877,
        METADATA_PAR_4 = 1094619878,
        METADATA_PAR_5 = 1094619879,
        METADATA_SHORT_DESC = -1058806876,
        /// <summary>
        /// The mission-name members end in _0 and match the properties.
        /// </summary>
        MISSION_NAME_LAVA_GENERATOR_0 = 2039847782,
        MISSION_NAME_SPACE_GENERATOR_0 = -273454262,
        MISSION_NAME_SPACE_PIRATE_GENERATOR_0 = -699595688,
        MISSION_NAME_SPACE_TUTORIAL_01_0 = -1107795495,
        MISSION_NAME_TEMPLE_GENERATOR_0 = 162746643,
        MISSION_NAME_TESTING_0 = -1259903968,
        MISSION_NAME_UNKNOWN_0 = 1056978906,
        /// <summary>
        /// Each generator's five objective members step by one.
        /// </summary>
        MISSION_OBJECTIVE_LAVA_GENERATOR_0 = 1980261342,
        MISSION_OBJECTIVE_LAVA_GENERATOR_1 = 1980261343,
        MISSION_OBJECTIVE_LAVA_GENERATOR_2 = 1980261344,
        MISSION_OBJECTIVE_LAVA_GENERATOR_3 = 1980261345,
        MISSION_OBJECTIVE_LAVA_GENERATOR_4 = 1980261346,
        MISSION_OBJECTIVE_SPACE_GENERATOR_0 = -2120633902,
        MISSION_OBJECTIVE_SPACE_GENERATOR_1 = -2120633901,
        MISSION_OBJECTIVE_SPACE_GENERATOR_2 = -2120633900,
        MISSION_OBJECTIVE_SPACE_GENERATOR_3 = -2120633899,
        MISSION_OBJECTIVE_SPACE_GENERATOR_4 = -2120633898,
        MISSION_OBJECTIVE_SPACE_PIRATE_GENERATOR_0 = 931910864,
        MISSION_OBJECTIVE_SPACE_PIRATE_GENERATOR_1 = 931910865,
        MISSION_OBJECTIVE_SPACE_PIRATE_GENERATOR_2 = 931910866,
        MISSION_OBJECTIVE_SPACE_PIRATE_GENERATOR_3 = 931910867,
        MISSION_OBJECTIVE_SPACE_PIRATE_GENERATOR_4 = 931910868,
        MISSION_OBJECTIVE_TEMPLE_GENERATOR_0 = -1265247349,
        MISSION_OBJECTIVE_TEMPLE_GENERATOR_1 = -1265247348,
        MISSION_OBJECTIVE_TEMPLE_GENERATOR_2 = -1265247347,
        MISSION_OBJECTIVE_TEMPLE_GENERATOR_3 = -1265247346,
        MISSION_OBJECTIVE_TEMPLE_GENERATOR_4 = -1265247345,
        MISSION_OBJECTIVE_UNKNOWN_0 = -71727518,
        MISSION_RESULT_FAILED = 561860876,
        MISSION_RESULT_SUCCESS = -542761740,
        /// <summary>
        /// MISSION_SELECT_NAME and _TYPE members step by one from 0 to 3.
        /// </summary>
        MISSION_SELECT_NAME_0 = -1872168308,
        MISSION_SELECT_NAME_1 = -1872168307,
        MISSION_SELECT_NAME_2 = -1872168306,
        MISSION_SELECT_NAME_3 = -1872168305,
        MISSION_SELECT_NAME_RANDOM = 952563687,
        MISSION_SELECT_TYPE_0 = -1678139525,
        MISSION_SELECT_TYPE_1 = -1678139524,
        MISSION_SELECT_TYPE_2 = -1678139523,
        MISSION_SELECT_TYPE_3 = -1678139522,
        MISSION_SELECT_TYPE_RANDOM = 1507004504,
        NOTIFICATION_ACHIEVEMENT_COMPLETE = -678876355,
        /// <summary>
        /// OBJECTIVE members keep the one-per-digit steps of KILLALL, PEACEFUL, STAIR and TREASURE.
        /// </summary>
        OBJECTIVE = 1297008921,
        OBJECTIVE_KILLALL1 = 1601280916,
        OBJECTIVE_KILLALL2 = 1601280917,
        OBJECTIVE_KILLALL3 = 1601280918,
        OBJECTIVE_KILLALL4 = 1601280919,
        OBJECTIVE_KILLALL5 = 1601280920,
        OBJECTIVE_PEACEFUL1 = 2139680284,
        OBJECTIVE_PEACEFUL2 = 2139680285,
        OBJECTIVE_PEACEFUL3 = 2139680286,
        OBJECTIVE_PEACEFUL4 = 2139680287,
        OBJECTIVE_PEACEFUL5 = 2139680288,
        OBJECTIVE_PLAYTEST = -209413588,
        OBJECTIVE_PLAYTEST_FINDKEY = 1519289043,
        OBJECTIVE_PLAYTEST_KILLALL = 1660222032,
        OBJECTIVE_PLAYTEST_SURVIVE = 519713727,
        OBJECTIVE_STAIR1 = -470085618,
        OBJECTIVE_STAIR2 = -470085617,
        OBJECTIVE_STAIR3 = -470085616,
        OBJECTIVE_TREASURE1 = -402310212,
        OBJECTIVE_TREASURE2 = -402310211,
        OBJECTIVE_TREASURE3 = -402310210,
        OBJECTIVE_TREASURE4 = -402310209,
        /// <summary>
        /// PARTYAURA_DESC single digits run from 2031028696, and two digits from -1462619785.
        /// </summary>
        PARTYAURA_DESC_0 = 2031028696,
        PARTYAURA_DESC_1 = 2031028697,
        PARTYAURA_DESC_10 = -1462619785,
        PARTYAURA_DESC_11 = -1462619784,
        PARTYAURA_DESC_12 = -1462619783,
        PARTYAURA_DESC_13 = -1462619782,
        PARTYAURA_DESC_14 = -1462619781,
        PARTYAURA_DESC_15 = -1462619780,
        PARTYAURA_DESC_16 = -1462619779,
        PARTYAURA_DESC_17 = -1462619778,
        PARTYAURA_DESC_18 = -1462619777,
        PARTYAURA_DESC_19 = -1462619776,
        PARTYAURA_DESC_2 = 2031028698,
        PARTYAURA_DESC_20 = -1462619754,
        PARTYAURA_DESC_21 = -1462619753,
        PARTYAURA_DESC_22 = -1462619752,
        PARTYAURA_DESC_23 = -1462619751,
        PARTYAURA_DESC_24 = -1462619750,
        PARTYAURA_DESC_25 = -1462619749,
        PARTYAURA_DESC_26 = -1462619748,
        PARTYAURA_DESC_27 = -1462619747,
        PARTYAURA_DESC_28 = -1462619746,
        PARTYAURA_DESC_29 = -1462619745,
        PARTYAURA_DESC_3 = 2031028699,
        PARTYAURA_DESC_30 = -1462619723,
        PARTYAURA_DESC_31 = -1462619722,
        PARTYAURA_DESC_32 = -1462619721,
        PARTYAURA_DESC_33 = -1462619720,
        PARTYAURA_DESC_34 = -1462619719,
        PARTYAURA_DESC_35 = -1462619718,
        PARTYAURA_DESC_36 = -1462619717,
        PARTYAURA_DESC_4 = 2031028700,
        PARTYAURA_DESC_5 = 2031028701,
        PARTYAURA_DESC_6 = 2031028702,
        PARTYAURA_DESC_7 = 2031028703,
        PARTYAURA_DESC_8 = 2031028704,
        PARTYAURA_DESC_9 = 2031028705,
        /// <summary>
        /// PARTYAURA_NAME single digits run from -1981517998, and two digits from -1297515715.
        /// </summary>
        PARTYAURA_NAME_0 = -1981517998,
        PARTYAURA_NAME_1 = -1981517997,
        PARTYAURA_NAME_10 = -1297515715,
        PARTYAURA_NAME_11 = -1297515714,
        PARTYAURA_NAME_12 = -1297515713,
        PARTYAURA_NAME_13 = -1297515712,
        PARTYAURA_NAME_14 = -1297515711,
        PARTYAURA_NAME_15 = -1297515710,
        PARTYAURA_NAME_16 = -1297515709,
        PARTYAURA_NAME_17 = -1297515708,
        PARTYAURA_NAME_18 = -1297515707,
        PARTYAURA_NAME_19 = -1297515706,
        PARTYAURA_NAME_2 = -1981517996,
        PARTYAURA_NAME_20 = -1297515684,
        PARTYAURA_NAME_21 = -1297515683,
        PARTYAURA_NAME_22 = -1297515682,
        PARTYAURA_NAME_23 = -1297515681,
        PARTYAURA_NAME_24 = -1297515680,
        PARTYAURA_NAME_25 = -1297515679,
        PARTYAURA_NAME_26 = -1297515678,
        PARTYAURA_NAME_27 = -1297515677,
        PARTYAURA_NAME_28 = -1297515676,
        PARTYAURA_NAME_29 = -1297515675,
        PARTYAURA_NAME_3 = -1981517995,
        PARTYAURA_NAME_30 = -1297515653,
        PARTYAURA_NAME_31 = -1297515652,
        PARTYAURA_NAME_32 = -1297515651,
        PARTYAURA_NAME_33 = -1297515650,
        PARTYAURA_NAME_34 = -1297515649,
        PARTYAURA_NAME_35 = -1297515648,
        PARTYAURA_NAME_36 = -1297515647,
        PARTYAURA_NAME_4 = -1981517994,
        PARTYAURA_NAME_5 = -1981517993,
        PARTYAURA_NAME_6 = -1981517992,
        PARTYAURA_NAME_7 = -1981517991,
        PARTYAURA_NAME_8 = -1981517990,
        PARTYAURA_NAME_9 = -1981517989,
        /// <summary>
        /// PET_NAME_0 is 282420602 above PET_DESC_0 after wrapping, as in the properties.
        /// </summary>
        PET_DESC_0 = 2092211522,
        PET_DESC_1 = 2092211523,
        PET_NAME_0 = -1920335172,
        PET_NAME_1 = -1920335171,
        /// <summary>
        /// Crate members _4 to _8 step by one. DESC members exist only for 4 to 6.
        /// </summary>
        PURCHASABLEITEMCRATE_4 = 1283984967,
        PURCHASABLEITEMCRATE_5 = 1283984968,
        PURCHASABLEITEMCRATE_6 = 1283984969,
        PURCHASABLEITEMCRATE_7 = 1283984970,
        PURCHASABLEITEMCRATE_8 = 1283984971,
        PURCHASABLEITEMCRATE_DESC_4 = -994482221,
        PURCHASABLEITEMCRATE_DESC_5 = -994482220,
        PURCHASABLEITEMCRATE_DESC_6 = -994482219,
        /// <summary>
        /// The 48_HOURS single-digit run starts at -1379600940, and the two-digit run at 182043899.
        /// </summary>
        PUSH_NOTIFICATION_48_HOURS_0 = -1379600940,
        PUSH_NOTIFICATION_48_HOURS_1 = -1379600939,
        PUSH_NOTIFICATION_48_HOURS_10 = 182043899,
        PUSH_NOTIFICATION_48_HOURS_11 = 182043900,
        PUSH_NOTIFICATION_48_HOURS_12 = 182043901,
        PUSH_NOTIFICATION_48_HOURS_13 = 182043902,
        PUSH_NOTIFICATION_48_HOURS_14 = 182043903,
        PUSH_NOTIFICATION_48_HOURS_15 = 182043904,
        PUSH_NOTIFICATION_48_HOURS_16 = 182043905,
        PUSH_NOTIFICATION_48_HOURS_17 = 182043906,
        PUSH_NOTIFICATION_48_HOURS_18 = 182043907,
        PUSH_NOTIFICATION_48_HOURS_2 = -1379600938,
        PUSH_NOTIFICATION_48_HOURS_3 = -1379600937,
        PUSH_NOTIFICATION_48_HOURS_4 = -1379600936,
        PUSH_NOTIFICATION_48_HOURS_5 = -1379600935,
        PUSH_NOTIFICATION_48_HOURS_6 = -1379600934,
        PUSH_NOTIFICATION_48_HOURS_7 = -1379600933,
        PUSH_NOTIFICATION_48_HOURS_8 = -1379600932,
        PUSH_NOTIFICATION_48_HOURS_9 = -1379600931,
        /// <summary>
        /// FRIEND_REQUEST_0 to _9 step by one from -92837778.
        /// </summary>
        PUSH_NOTIFICATION_FRIEND_REQUEST_0 = -92837778,
        PUSH_NOTIFICATION_FRIEND_REQUEST_1 = -92837777,
        PUSH_NOTIFICATION_FRIEND_REQUEST_2 = -92837776,
        PUSH_NOTIFICATION_FRIEND_REQUEST_3 = -92837775,
        PUSH_NOTIFICATION_FRIEND_REQUEST_4 = -92837774,
        PUSH_NOTIFICATION_FRIEND_REQUEST_5 = -92837773,
        PUSH_NOTIFICATION_FRIEND_REQUEST_6 = -92837772,
        PUSH_NOTIFICATION_FRIEND_REQUEST_7 = -92837771,
        PUSH_NOTIFICATION_FRIEND_REQUEST_8 = -92837770,
        PUSH_NOTIFICATION_FRIEND_REQUEST_9 = -92837769,
        PUSH_NOTIFICATION_LEADERBOARD_ENDED = 549573289,
        PUSH_NOTIFICATION_LEADERBOARD_TOPPERCENT = -1185872223,
        /// <summary>
        /// SHIP_NAME_0 is 282420602 above SHIP_DESC_0.
        /// </summary>
        SHIP_DESC_0 = -769912475,
        SHIP_DESC_1 = -769912474,
        SHIP_NAME_0 = -487491873,
        SHIP_NAME_1 = -487491872,
        SHOP_CATS_NEW_DEAL_ARRIVES = -470067199,
        SHOP_CATS_TAP_HERE_TO_REVEAL = 2145628823,
        /// <summary>
        /// CASH and CATS stay 42 apart in the DIALOG, NAME and STORENAME groups.
        /// </summary>
        SHOPOWNER_DIALOG_AURAS = -1256469189,
        SHOPOWNER_DIALOG_CASH = -1287416856,
        SHOPOWNER_DIALOG_CATS = -1287416814,
        SHOPOWNER_DIALOG_CRATES = -241839995,
        SHOPOWNER_DIALOG_EXPO = -1287335257,
        SHOPOWNER_DIALOG_PETS = -1287025687,
        SHOPOWNER_DIALOG_SHIPS = -1240241278,
        SHOPOWNER_DIALOG_SKINS = -1240151967,
        SHOPOWNER_NAME_AURAS = 35492030,
        SHOPOWNER_NAME_CASH = -553004027,
        SHOPOWNER_NAME_CATS = -553003985,
        SHOPOWNER_NAME_CRATES = 1154252130,
        SHOPOWNER_NAME_EXPO = -552922428,
        SHOPOWNER_NAME_PETS = -552612858,
        SHOPOWNER_NAME_SHIPS = 51719941,
        SHOPOWNER_NAME_SKINS = 51809252,
        SHOPOWNER_STORENAME_AURAS = 594585915,
        SHOPOWNER_STORENAME_CASH = -119326744,
        SHOPOWNER_STORENAME_CATS = -119326702,
        SHOPOWNER_STORENAME_CRATES = 1306293381,
        SHOPOWNER_STORENAME_EXPO = -119245145,
        SHOPOWNER_STORENAME_PETS = -118935575,
        SHOPOWNER_STORENAME_SHIPS = 610813826,
        SHOPOWNER_STORENAME_SKINS = 610903137,
        /// <summary>
        /// SPACE_OBJECTIVE BOSS and SWITCH members step by one within each group.
        /// </summary>
        SPACE_OBJECTIVE_BOSS1 = -986107291,
        SPACE_OBJECTIVE_BOSS2 = -986107290,
        SPACE_OBJECTIVE_BOSS3 = -986107289,
        SPACE_OBJECTIVE_BOSS4 = -986107288,
        SPACE_OBJECTIVE_BRIDGE_RADIOACTIVE = -1742880630,
        SPACE_OBJECTIVE_EXTERIOR1 = -913496908,
        SPACE_OBJECTIVE_KEY1 = -1971213903,
        SPACE_OBJECTIVE_SCRAPR_MACHINES = 327381899,
        SPACE_OBJECTIVE_SWITCH1 = -333793474,
        SPACE_OBJECTIVE_SWITCH2 = -333793473,
        SPACE_OBJECTIVE_SWITCH3 = -333793472,
        SPACE_OBJECTIVE_SWITCH4 = -333793471,
        SPACE_OBJECTIVE_TRAP1 = -969411931,
        /// <summary>
        /// TUTORIAL_2_PROMPT _0 to _9 run from -863310589, and _10 to _14 from -992824404.
        /// </summary>
        TUTORIAL_2_PROMPT_0 = -863310589,
        TUTORIAL_2_PROMPT_1 = -863310588,
        TUTORIAL_2_PROMPT_10 = -992824404,
        TUTORIAL_2_PROMPT_11 = -992824403,
        TUTORIAL_2_PROMPT_12 = -992824402,
        TUTORIAL_2_PROMPT_13 = -992824401,
        TUTORIAL_2_PROMPT_14 = -992824400,
        TUTORIAL_2_PROMPT_2 = -863310587,
        TUTORIAL_2_PROMPT_3 = -863310586,
        TUTORIAL_2_PROMPT_4 = -863310585,
        TUTORIAL_2_PROMPT_5 = -863310584,
        TUTORIAL_2_PROMPT_6 = -863310583,
        TUTORIAL_2_PROMPT_7 = -863310582,
        TUTORIAL_2_PROMPT_8 = -863310581,
        TUTORIAL_2_PROMPT_9 = -863310580,
        TUTORIAL_2_PROMPT_LOOT_ITEM = -405487587,
        TUTORIAL_BUTTON_HIGHLIGHT_JOYSTICKLEFT = 443109274,
        TUTORIAL_BUTTON_HIGHLIGHT_JOYSTICKRIGHT = 857146569,
        TUTORIAL_BUTTON_HIGHLIGHT_OBJECTIVES = 137150577,
        TUTORIAL_BUTTON_HIGHLIGHT_PACK = -1766335120,
        TUTORIAL_BUTTON_HIGHLIGHT_SYNERGY = 114455120,
        /// <summary>
        /// TUTORIAL_COMIC_LINE_0 to _2 step by one.
        /// </summary>
        TUTORIAL_COMIC_LINE_0 = -924018582,
        TUTORIAL_COMIC_LINE_1 = -924018581,
        TUTORIAL_COMIC_LINE_2 = -924018580,
        /// <summary>
        /// The tutorial objective members match the properties and fall back to their own names.
        /// </summary>
        TUTORIAL_OBJECTIVE_ACTIVATESYNERGY = -1880767507,
        TUTORIAL_OBJECTIVE_ASSIST = 1172740880,
        TUTORIAL_OBJECTIVE_CRATES = 1228549559,
        TUTORIAL_OBJECTIVE_GETTOEMMA = -2121370138,
        TUTORIAL_OBJECTIVE_GETTOXENO = -2120811752,
        TUTORIAL_OBJECTIVE_MOVE = 1516656184,
        TUTORIAL_OBJECTIVE_MOVETOEMMA = -201610897,
        TUTORIAL_OBJECTIVE_PACK = 1516731520,
        TUTORIAL_OBJECTIVE_PIPES = -225712418,
        TUTORIAL_OBJECTIVE_REVIVE_XENO = -490303023,
        TUTORIAL_OBJECTIVE_SYNERGY = 957462848,
        TUTORIAL_OBJECTIVE_TAKEOUTSCRAPRS = -1759531982,
        TUTORIAL_OBJECTIVE_TARGETING = -385759606,
        TUTORIAL_PROMPT_USE_YOUR_SYNERGY = -854326163,
        /// <summary>
        /// UNITCLASSTYPE _1, _2, _4 and _8 sit at offsets 0, 1, 3 and 7, and _16 and _32 are 58
        /// apart.
        /// </summary>
        UNITCLASSTYPE_1 = -1121529920,
        UNITCLASSTYPE_16 = -407689098,
        UNITCLASSTYPE_2 = -1121529919,
        UNITCLASSTYPE_32 = -407689040,
        UNITCLASSTYPE_4 = -1121529917,
        UNITCLASSTYPE_8 = -1121529913,
        UNITCLASSTYPE_ICON_1 = 976132028,
        UNITCLASSTYPE_ICON_10 = 195321844,
        UNITCLASSTYPE_ICON_14 = 195321848,
        UNITCLASSTYPE_ICON_16 = 195321850,
        UNITCLASSTYPE_ICON_2 = 976132029,
        UNITCLASSTYPE_ICON_32 = 195321908,
        UNITCLASSTYPE_ICON_4 = 976132031,
        UNITCLASSTYPE_ICON_8 = 976132035,
        /// <summary>
        /// UNITSTATTYPE decades each start 22 above the member ending in 9 before them.
        /// </summary>
        UNITSTATTYPE_0 = -509519805,
        UNITSTATTYPE_1 = -509519804,
        UNITSTATTYPE_10 = 1384755308,
        UNITSTATTYPE_11 = 1384755309,
        UNITSTATTYPE_12 = 1384755310,
        UNITSTATTYPE_13 = 1384755311,
        UNITSTATTYPE_14 = 1384755312,
        UNITSTATTYPE_15 = 1384755313,
        UNITSTATTYPE_16 = 1384755314,
        UNITSTATTYPE_17 = 1384755315,
        UNITSTATTYPE_18 = 1384755316,
        UNITSTATTYPE_19 = 1384755317,
        UNITSTATTYPE_2 = -509519803,
        UNITSTATTYPE_20 = 1384755339,
        UNITSTATTYPE_21 = 1384755340,
        UNITSTATTYPE_22 = 1384755341,
        UNITSTATTYPE_23 = 1384755342,
        UNITSTATTYPE_24 = 1384755343,
        UNITSTATTYPE_25 = 1384755344,
        UNITSTATTYPE_26 = 1384755345,
        UNITSTATTYPE_27 = 1384755346,
        UNITSTATTYPE_28 = 1384755347,
        UNITSTATTYPE_29 = 1384755348,
        UNITSTATTYPE_3 = -509519802,
        UNITSTATTYPE_30 = 1384755370,
        UNITSTATTYPE_31 = 1384755371,
        UNITSTATTYPE_32 = 1384755372,
        UNITSTATTYPE_33 = 1384755373,
        UNITSTATTYPE_34 = 1384755374,
        UNITSTATTYPE_35 = 1384755375,
        UNITSTATTYPE_36 = 1384755376,
        UNITSTATTYPE_37 = 1384755377,
        UNITSTATTYPE_38 = 1384755378,
        UNITSTATTYPE_39 = 1384755379,
        UNITSTATTYPE_4 = -509519801,
        UNITSTATTYPE_40 = 1384755401,
        UNITSTATTYPE_41 = 1384755402,
        UNITSTATTYPE_42 = 1384755403,
        UNITSTATTYPE_43 = 1384755404,
        UNITSTATTYPE_44 = 1384755405,
        UNITSTATTYPE_45 = 1384755406,
        UNITSTATTYPE_46 = 1384755407,
        UNITSTATTYPE_47 = 1384755408,
        UNITSTATTYPE_48 = 1384755409,
        UNITSTATTYPE_5 = -509519800,
        UNITSTATTYPE_6 = -509519799,
        UNITSTATTYPE_7 = -509519798,
        UNITSTATTYPE_8 = -509519797,
        UNITSTATTYPE_9 = -509519796,
        /// <summary>
        /// The DESC members keep the 31 step per tens digit: _23 is 31 above _13.
        /// </summary>
        UNITSTATTYPE_DESC_13 = -34775965,
        UNITSTATTYPE_DESC_23 = -34775934,
        UNITSTATTYPE_DESC_24 = -34775933,
        UNITSTATTYPE_DESC_25 = -34775932,
        UNITSTATTYPE_DESC_30 = -34775906,
        UNITSTATTYPE_DESC_34 = -34775902,
        UNITSTATTYPE_DESC_35 = -34775901,
        UNITSTATTYPE_DESC_37 = -34775899,
        /// <summary>
        /// SHORT_30 is 26 above SHORT_25, the same tens-over-units step.
        /// </summary>
        UNITSTATTYPE_SHORT_25 = 1855860115,
        UNITSTATTYPE_SHORT_30 = 1855860141,
        UNITSTATTYPE_SHORT_35 = 1855860146,
        UNITSTATTYPE_SHORT_38 = 1855860149,
        /// <summary>
        /// The VIRTUALGOOD members are four independent keys.
        /// </summary>
        VIRTUALGOOD_STARBONUS = 1569614742,
        VIRTUALGOOD_STARBONUS_DESC = -2029121126,
        VIRTUALGOOD_STARBONUS_PACK_5 = 269140056,
        /// <summary>
        /// This is the last member. A member added after it still needs a value equal to Hash of
        /// its name, or GetString(Keys) shows only the name.
        /// </summary>
        VIRTUALGOOD_STARBONUS_PACK_5_DESC = -1540200936,
    }

    /// <summary>
    /// Only the member names matter to loading, because they pick the resource file. Adding a
    /// language needs a resource with the same name under Localization.
    /// </summary>
    public enum Languages
    {
        /// <summary>
        /// InitializeLanguage never reads this number; it builds the path from the member name.
        /// Renaming the member would make the static constructor load "Localization/" plus the new
        /// name instead.
        /// </summary>
        English = 60895824,
        /// <summary>
        /// Loading German needs a TextAsset at Localization/German inside a Resources folder. If
        /// there is none, an error is logged and the previous table and currentLanguage stay in
        /// place.
        /// </summary>
        German = 2129449382,
    }
}
