using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's texts in the device's language: Russian.lang on a Russian system, else English.lang.
/// </summary>
public class I18n
{
    public static string GetCurrentLang()
    {
        return Application.systemLanguage == SystemLanguage.Russian ? "russian" : "english";
    }

    /// <summary>
    /// The text of key in the current language, with {0}, {1}... filled from args.
    /// </summary>
    public static string Get(string key, params object[] args)
    {
        Dictionary<string, string> lang = GetCurrentLang() == "russian" ? Russian.lang : English.lang;
        return string.Format(lang[key], args);
    }
}
