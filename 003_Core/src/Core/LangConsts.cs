/*
 * Holds shared placeholder strings, an e-mail pattern, a table of fixed strings keyed by integer
 * code, and labels that are looked up through LanguageManager each time they are read. Language
 * copies every entry of HshCustomTranslations into each language's translation table, so those
 * codes resolve to the same text in every language. CompanyAddress returns one of those entries,
 * or another literal for codes 3000–3004 when dealerEnum is 14. e_Languages holds the identifiers
 * that Language's constructor maps to a resource, a culture and a flag.
 */
using MITEVEX.Lang;
using System.Collections.Generic;

namespace MITEVEX.Lang.Core
{
    public class LangConsts
    {
        public static readonly string DEFAULT_VALUE = "-";
        public static readonly string DEFAULT_VALUE_SMALL = "-";
        public static readonly string NA_VALUE = "N/D";

        public const string EMAIL_REGEX =
            "^([\\w\\.\\-]+)@([\\w\\-]+)((\\.(\\w){2,63})+)$";

        /// <summary>
        /// Every key here is added to each Language's table with Dictionary.Add, so a translation
        /// resource line that uses one of these codes (1, 4, 3000–3008) makes the Language
        /// constructor throw.
        /// </summary>
        public static readonly Dictionary<int, string> HshCustomTranslations = new Dictionary<int, string>
        {
            { 1, "DemoGame" }, { 4, "DemoGame" }, {3000, "Example Company Srl - Via Esempio, 1 - 00000 Città - Telefono 00 0000000 - Fax 00 0000000" },
            {3001, "Example Company do Brasil Ltda. - Av. Exemplo 100 - Cidade/RS - Phone: 00-0000 0000 - Fax 00-0000 0000" }, {3002, "Example Company D.O.O. - Primer 1, 0000 Mesto - Slovenija" }, {3003, "Example Company S.A. C/ Ejemplo, 1 00000 Ciudad Tlf.: +00 000 000 000 Fax: +00 00 0000000" }, {3004, "Example Company Portugal LDA - R. Exemplo nº1 - 0000-000 Cidade Tlf: +000 000 000 000 Fax: +000 000 000 000" }, {3005, "Example Company Schweiz GmbH - Beispielstrasse 1 - CH 0000 Stadt Tel. +00 00 000 0 00 Fax +00 00 000 0 00" }, {3006, "Example Company S.A. - 1 Rue Exemple - 00000 Ville Tel. 00.00.00.00.00" }, {3007, "Example Company SA Ouest 1 rue Exemple - 00000 VILLE Tél : 00 00 00 00 00" }, { 3008, "Example Company (UK) Ltd - Unit 1 Example Lane, Town, AB1 2CD - Tel. 00000 000000 Fax. 00000 000000"}

        };

        /// <summary>
        /// Each getter goes through the LanguageManager indexer on every read, so the text follows
        /// the active language; before LanguageManager.Init it yields the fallback "MITEVEX0263"
        /// style string, with the code padded to four digits.
        /// </summary>
        public static string Burner { get { return LanguageManager.Instance[263]; } }
        public static string BurnerAddress { get { return LanguageManager.Instance[270]; } }
        public static string BurnerPhone { get { return LanguageManager.Instance[271]; } }
        public static string Name { get { return LanguageManager.Instance[535]; } }
        public static string NameMobile { get { return LanguageManager.Instance[535]; } }
        public static string Surname { get { return LanguageManager.Instance[3133]; } }
        public static string SurnameMobile { get { return LanguageManager.Instance[3133]; } }
        
        /// <summary>
        /// Only codes 3000–3004 have a second text chosen by dealerEnum == 14. Every other index,
        /// including 3005 with dealerEnum 14, goes to the dictionary, and a code outside it, such
        /// as 2 or 3009, throws KeyNotFoundException.
        /// </summary>
        public static string CompanyAddress(int index, byte dealerEnum)
        {
            switch (index)
            {
                case 3000:
                    if (dealerEnum == 14)
                        return "Example Company S.A.S. - 1 Example Street - 00000 Example City Tel. +00 0 00000000 - Fax +00 0 00000000";
                    else
                        return HshCustomTranslations[index];
                case 3001:
                    if (dealerEnum == 14)
                        return "Example Company S.A.S. - 1 Example Street - 00000 Example City Tel. +00 0 00000001 - Fax +00 0 00000001";
                    else
                        return HshCustomTranslations[index];
                case 3002:
                    if (dealerEnum == 14)
                        return "Example Company Russia - Russia, 000000 Example City, Example prospect, Building 1";
                    else
                        return HshCustomTranslations[index];
                case 3003:
                    if (dealerEnum == 14)
                        return "ООО \"Пример\" - +0 000-000-00-00 Example Street 1, office 1. Россия, 000000";
                    else
                        return HshCustomTranslations[index];
                case 3004:
                    if (dealerEnum == 14)
                        return "ООО \"Пример\" - Example Street 1, Office 1, Россия телефон: 0 (000) 000 00 00 reception@company.example";
                    else
                        return HshCustomTranslations[index];
                default:
                    return HshCustomTranslations[index];
            }
        }
    }

    public enum e_Languages
    {
        None = 0,
        Brasileiro = 1,
        Català = 2,
        Deutsch = 5,
        English = 6,
        Español = 7,
        Français = 8,
        Galego = 9,
        Italiano = 10,
        Polski = 13,
        Русский = 15,
        Čeština = 18,
        /// <summary>
        /// Alias with the same value 10, so Language built from Italian reports ID Italiano.
        /// </summary>
        Italian = Italiano,
        // two-letter language codes shown by the AASW14 language menu
        PT = 20,
        EN = 21,
        ES = 22,
        FR = 23,
        TR = 24,
        ZH = 25,
        AR = 26
    }
}
