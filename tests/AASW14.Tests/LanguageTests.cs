/*
 * Checks the language layer: each of the seven menu languages loads with a flag, a two-letter ID
 * and its own translations, unknown codes come back as their tag, and dates follow the chosen
 * language rather than the thread culture.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using MITEVEX.Lang;
using MITEVEX.Lang.Core;
using Xunit;

namespace AASW14.Tests
{
    public class LanguageTests
    {
        static readonly e_Languages[] Seven = { e_Languages.PT, e_Languages.EN, e_Languages.ES, e_Languages.FR, e_Languages.TR, e_Languages.ZH, e_Languages.AR };

        [Fact]
        public void EachMenuLanguageHasItsTranslationsFlagAndCode()
        {
            var languages = Seven.Select(l => new Language(l)).ToList();
            var texts = new HashSet<string>();
            foreach (var l in languages)
            {
                // Every flag must start with the four bytes of the PNG signature.
                Assert.Equal(new byte[] { 0x89, 0x50, 0x4E, 0x47 }, l.Flag.Take(4).ToArray());
                Assert.Equal(2, l.ID.ToString().Length);
                LanguageManager.Instance.Init(l.ISOCodeComplete, languages, "");
                Assert.Equal(l.ID, LanguageManager.Instance.ID);
                foreach (int code in new[] { 5, 7, 47, 50, 60, 61, 75, 88, 90, 100, 102, 180, 224, 531, 702, 761, 770, 801, 802, 803, 804, 2900, 2912, 2950, 2954, 2956, 3006 })
                    Assert.DoesNotContain("MITEVEX", LanguageManager.Instance[code]);
                texts.Add(LanguageManager.Instance[2956]);
            }
            // Code 2956 has a different text in each of the seven languages.
            Assert.Equal(7, texts.Count);
        }

        [Fact]
        public void UnknownCodeFallsBackToItsTag()
        {
            LanguageManager.Instance.Init("en-US", new List<Language> { new Language(e_Languages.EN) }, "");
            Assert.Equal("Not connected", LanguageManager.Instance[2956]);
            Assert.Equal("MITEVEX9999", LanguageManager.Instance[9999]);
        }

        [Fact]
        public void DatesAreWrittenInTheChosenLanguage()
        {
            var english = new Language(e_Languages.English);
            LanguageManager.Instance.Init(english.ISOCodeComplete, new List<Language> { english }, "");
            var threadCulture = CultureInfo.CurrentCulture;
            // A German thread culture would write the day first, so the expected US form can only
            // come from the language given.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Assert.Equal("12/17/2026", new DateTime(2026, 12, 17).ToDateString(english.ISOCodeComplete));
            }
            finally
            {
                // Restored in finally so a failed assertion does not leave later tests in German
                // culture.
                CultureInfo.CurrentCulture = threadCulture;
            }
        }
    }
}
