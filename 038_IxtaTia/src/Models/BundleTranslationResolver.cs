/*
 * Picks one language from a multilingual bundle string whose entries are joined by '*', each
 * starting with a two-letter language code and one separator character. It prefers the current UI
 * language, then English, and otherwise returns the input unchanged.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;

namespace IxtaTia.Models
{
    public static class BundleTranslationResolver
    {
        public static string ResolveTranslation(string stringFromBundle, bool returnEnglishTranslation = false)
        {
            // Example: "en:Yes*de:Ja" splits into "en:Yes" and "de:Ja"; under a German UI the
            // result is "Ja", and under French it is "Yes".
            var groups = stringFromBundle.Trim('\n', '\r', ' ').Split('*');
            var translationDictionary = new Dictionary<CultureInfo, string>();
            string result = string.Empty;
            var includesEnglish = false;
            foreach (var g in groups)
            {
                var culture = GetCultureInfoFromLangCode(g);
                var s = GetTranslation(g);
                if (culture.Name.ToLower() == "en")
                {
                    includesEnglish = true;
                }
                // A repeated language code makes Add throw, and a group shorter than three
                // characters makes Substring throw.
                translationDictionary.Add(culture, s);
            }
            foreach (var pair in translationDictionary)
            {
                if (pair.Key.TwoLetterISOLanguageName == Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName)
                {
                    result = pair.Value;
                    break;
                }
            }
            
            if(string.IsNullOrEmpty(result) && includesEnglish)
            {
                // CultureInfo equality compares names, so a fresh "en" instance finds the stored
                // entry.
                if(!translationDictionary.TryGetValue(new CultureInfo("en"), out result))
                {
                    result = stringFromBundle;
                }
            }

            
            // When requested, English replaces any UI-language match, as ExeProgram does for
            // AutomationId values.
            if (includesEnglish && returnEnglishTranslation)
            {
                result = translationDictionary.Select(x => x).Where(x => x.Key.TwoLetterISOLanguageName == "en").FirstOrDefault().Value;
            }

            // This is reached when there is no UI match and no English entry, or when the chosen
            // text is empty; the whole raw string is returned, language codes included.
            if (string.IsNullOrEmpty(result))
            {
                result = stringFromBundle;
            }

            return result;
        }

        private static string GetTranslation(string langCodeWithTranslation)
        {
            return langCodeWithTranslation.Trim('\n', '\r', ' ').Substring(3);
        }

        private static CultureInfo GetCultureInfoFromLangCode(string langCodeWithTranslation)
        {
            return new CultureInfo(langCodeWithTranslation.Trim('\n', '\r', ' ').Substring(0, 2));
        }
    }
}
