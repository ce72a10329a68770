/*
 * Builds one language's translation table from a resource string and exposes its culture, flag
 * bytes and display data. The constructor maps each e_Languages value to a resource key, display
 * name, flag file and culture name, then calls Init. Init parses lines of the form "code text",
 * skipping "#" lines, and loads the flag. It then appends every LangConsts custom entry.
 * LanguageManager consults HasTranslation and GetText to fall back from the active language to the
 * default one.
 */
using MITEVEX.Lang.Res;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace MITEVEX.Lang.Core
{
    public class Language
    {
        //Dictionary dei codici di traduzione
        private Dictionary<int, string> _hshItems;

        private CultureInfo _cultureInfo;
        private e_Languages _id;

        public e_Languages ID
        {
            get { return _id; }
            private set { _id = value; }
        }

        private string _description;
        public string Description
        {
            get { return _description; }
            private set { _description = value; }
        }

        private string _image;
        public string Image
        {
            get { return _image; }
            private set { _image = value; }
        }

        /// <summary>
        /// Source for the ISO codes and the number and date formats that LanguageManager reads; set
        /// only in Init.
        /// </summary>
        internal CultureInfo Culture { get { return this._cultureInfo; } }

        /// <summary>
        /// Codice ISO completo(es.: "it-IT")
        /// </summary>
        public string ISOCodeComplete { get { return this._cultureInfo.Name; } }

        /// <summary>
        /// Codice ISO breve (es.: "it")
        /// </summary>
        public string ISOCodeShort { get { return this._cultureInfo.TwoLetterISOLanguageName; } }

        /// <summary>
        /// Flag della lingua
        /// </summary>
        private byte[] _flag;
        public byte[] Flag
        {
            get { return _flag; }
            private set { _flag = value; }
        }

        /// <summary>
        /// Inizializza la lingua a partire dalla risorsa di traduzione indicata
        /// </summary>
        private void Init(string key, e_Languages langId, string desc, string resName, string iso)
        {
            this.ID = langId;
            this.Description = desc;
            // ApplicationPath is read at construction time, so its value then is used and it needs
            // a trailing separator; a null path concatenates as empty, giving
            // "Images/Flags/Italy.png".
            this.Image = LanguageManager.ApplicationPath + "Images/Flags/" + resName;
            this._cultureInfo = new CultureInfo(iso);

            //dictionary codici traduzioni
            this._hshItems = new Dictionary<int, string>();
            // Splitting on each newline character with RemoveEmptyEntries keeps a "\r\n" pair from
            // leaving empty lines behind.
            string[] arrTransl = TranslRes.Manager.GetString(key, TranslRes.Culture).Split(Environment.NewLine.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

            this._hshItems.Clear();

            foreach (string s in arrTransl)
            {
                if (s.Trim().StartsWith("#"))
                    continue;

                // A line with no space makes IndexOf return -1 and Substring throw. A non-numeric
                // prefix is skipped silently. "0263 Some text" gives id 263, because the leading
                // zero parses, and the text "Some text".
                int i_first_space = s.IndexOf(' ');
                int id = 0;
                if (int.TryParse(s.Substring(0, i_first_space), out id))
                {
                    string translation = s.Substring(i_first_space + 1, s.Length - i_first_space - 1).Trim();
                    // Add throws on a code that appears twice in the resource.
                    this._hshItems.Add(id, translation);
                }
            }

            // The flag resource is named after the file without its extension, such as "Italy" for
            // "Italy.png".
            this.Flag = ((byte[])TranslRes.Manager.GetObject(Path.GetFileNameWithoutExtension(resName)));

            //Inserimento dei codici di traduzione custom
            foreach (int idCode in LangConsts.HshCustomTranslations.Keys)
            {
                // Runs after the resource entries, so any code the resource already defined makes
                // Add throw.
                this._hshItems.Add(idCode, LangConsts.HshCustomTranslations[idCode]);
            }
        }

        /// <summary>
        /// Codes and their aliases that share a resource, such as Brasileiro and PT, get the same
        /// table and culture but keep a distinct ID. LanguageManager picks the current language by
        /// ISOCodeShort and the default one by ID.
        /// </summary>
        public Language(e_Languages lang)
        {
            switch (lang)
            {
                case e_Languages.Brasileiro:
                    this.Init("file_pt_BR", e_Languages.Brasileiro, "Português", "Brazil.png", "pt-BR");
                    break;

                case e_Languages.Català:
                    this.Init("file_ca_ES", e_Languages.Català, "Català", "Catalonia.png", "ca-ES");
                    break;

                case e_Languages.Deutsch:
                    this.Init("file_de_DE", e_Languages.Deutsch, "Deutsch", "Germany.png", "de-DE");
                    break;

                case e_Languages.English:
                    this.Init("file_en_US", e_Languages.English, "English", "UnitedStates.png", "en-US");
                    break;

                case e_Languages.Español:
                    this.Init("file_es_ES", e_Languages.Español, "Español", "Spain.png", "es-ES");
                    break;

                case e_Languages.Français:
                    this.Init("file_fr_FR", e_Languages.Français, "Français", "France.png", "fr-FR");
                    break;

                case e_Languages.Galego:
                    this.Init("file_gl_ES", e_Languages.Galego, "Galego", "Galicia.png", "gl-ES");
                    break;

                case e_Languages.Italiano:
                    this.Init("file_it_IT", e_Languages.Italiano, "Italiano", "Italy.png", "it-IT");
                    break;

                case e_Languages.Polski:
                    this.Init("file_pl_PL", e_Languages.Polski, "Polski", "Poland.png", "pl-PL");
                    break;

                case e_Languages.Русский:
                    this.Init("file_ru_RU", e_Languages.Русский, "Русский", "Russia.png", "ru-RU");
                    break;

                case e_Languages.Čeština:
                    this.Init("file_cs_CZ", e_Languages.Čeština, "Čeština", "CzechRepublic.png", "cs-CZ");
                    break;

                case e_Languages.PT:
                    this.Init("file_pt_BR", e_Languages.PT, "Português", "Brazil.png", "pt-BR");
                    break;

                case e_Languages.EN:
                    this.Init("file_en_US", e_Languages.EN, "English", "UnitedStates.png", "en-US");
                    break;

                case e_Languages.ES:
                    this.Init("file_es_ES", e_Languages.ES, "Español", "Spain.png", "es-ES");
                    break;

                case e_Languages.FR:
                    this.Init("file_fr_FR", e_Languages.FR, "Français", "France.png", "fr-FR");
                    break;

                case e_Languages.TR:
                    this.Init("file_tr_TR", e_Languages.TR, "Türkçe", "Turkey.png", "tr-TR");
                    break;

                case e_Languages.ZH:
                    this.Init("file_zh_CN", e_Languages.ZH, "中文", "China.png", "zh-CN");
                    break;

                case e_Languages.AR:
                    this.Init("file_ar_SA", e_Languages.AR, "العربية", "SaudiArabia.png", "ar-SA");
                    break;

                default:
                    // None, and any integer cast to e_Languages that is not listed, ends here.
                    throw new NotImplementedException("Lingua non ancora implementata: " + lang.ToString());
            }
        }

        /// <summary>
        /// Verifica l'esistenza di un codice di traduzione
        /// </summary>
        /// <param name="f"></param>
        /// <returns></returns>
        internal bool HasTranslation(int f)
        {
            // LanguageManager uses this before GetText to decide whether to fall back, since
            // GetText never returns null.
            return this._hshItems.ContainsKey(f);
        }

        /// <summary>
        /// Restituisce la traduzione corrispondente ad un certo codice
        /// Se il codice non esiste restituisce il codice preceduto da un prefisso
        /// </summary>
        /// <param name="f"></param>
        /// <returns></returns>
        internal string GetText(int f)
        {
            //Codice esistente
            if (this._hshItems.ContainsKey(f))
                return this._hshItems[f];
            //Codice non esitente
            else
                return "MITEVEX" + f.ToString();
        }

    }
}
