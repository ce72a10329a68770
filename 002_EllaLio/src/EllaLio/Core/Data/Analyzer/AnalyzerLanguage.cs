/*
 * Pairs an analyzer language index with its display text, which is resolved from a fixed localized
 * table each time the index is set.
 */
using MITEVEX.Lang.Core;
using System;
using System.Linq;

namespace EllaLio.Core.Data.Analyzer
{
    public class AnalyzerLanguage
    {
        /// <summary>
        /// The language ID is the index into this table, so ID 0 is the first of the 17 entries and
        /// ID 16 the last; inserting an entry shifts every later ID.
        /// </summary>
        private static readonly string[] ANALYZER_LANGUAGES = new string[]
        {
           LangAASW.lng_E_LANGUAGE_ENUM_ENGLISH,
           LangAASW.lng_E_LANGUAGE_ENUM_GERMAN,
           LangAASW.lng_E_LANGUAGE_ENUM_SWEDISH,
           LangAASW.lng_E_LANGUAGE_ENUM_FRENCH,
           LangAASW.lng_E_LANGUAGE_ENUM_DUTCH,
           LangAASW.lng_E_LANGUAGE_ENUM_ITALIAN,
           LangAASW.lng_E_LANGUAGE_ENUM_SPANISH,
           LangAASW.lng_E_LANGUAGE_ENUM_NORWEGIAN,
           LangAASW.lng_E_LANGUAGE_ENUM_PORTUGUESE,
           LangAASW.lng_E_LANGUAGE_ENUM_POLISH,
           LangAASW.lng_E_LANGUAGE_ENUM_DANISH,
           LangAASW.lng_E_LANGUAGE_ENUM_RUSSIAN,
           LangAASW.lng_E_LANGUAGE_ENUM_HUNGARIAN,
           LangAASW.lng_E_LANGUAGE_ENUM_TURKISH,
           LangAASW.lng_E_LANGUAGE_ENUM_CZECH,
           LangAASW.lng_E_LANGUAGE_ENUM_ROMANIAN,
           LangAASW.lng_E_LANGUAGE_ENUM_KOREAN
        };

        private byte id;
        private string name;

        public byte ID
        {
            get { return id; }
            // Name changes only here, so it stays null until ID is first assigned. Any ID of 17 or
            // more gets the default placeholder text.
            set
            {
                id = value;
                if (id >= 0 && id < ANALYZER_LANGUAGES.Count())
                {
                    name = ANALYZER_LANGUAGES[id];
                }
                else
                {
                    name = LangConsts.DEFAULT_VALUE;
                }
            }
        }

        public string Name
        {
            get { return name; }
        }
    }
}
