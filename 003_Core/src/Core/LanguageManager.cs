using MITEVEX.Lang.Res;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace MITEVEX.Lang.Core
{
    public class LanguageManager
    {
        public static string ApplicationPath;

        //Lingua attualmente attiva
        private Language _currentLanguage;

        //Lingua di default
        private Language _defaultLanguage;

        //questa variabile mantiene l'istanza della classe LanguageManager
        private static LanguageManager instance;

        //Array delle lingue disponibili
        private List<Language> _languages;

        //Dati sugli stati
        private Dictionary<string, ushort> _hshStates;
        private Dictionary<ushort, string> _hshInvStates;

        /// <summary>
        /// Inizializzazione del singleton pattern (istanziazione della classe LanguageManager)
        /// </summary>
        /// <returns></returns>
        public static LanguageManager Instance
        {
            get
            {
                if (instance == null)
                    instance = new LanguageManager();

                return instance;
            }
        }

        private LanguageManager() { }

        /// <summary>
        /// Lingua di default in fase di avvio
        /// </summary>
        public static readonly e_Languages DEFAULT_LANGUAGE_ID = e_Languages.English;

        /// <summary>
        /// Restituisce la traduzione corrispondente al codice, splittata su più righe, indicato
        /// </summary>
        /// <param name="code">codice da tradurre</param>
        public string this[int code, bool split = false]
        {
            get
            {
                if (split)
                    return this.GetTranslation(code.ToString().PadLeft(4, '0')).Replace("$_n", Environment.NewLine);
                else
                    return this.GetTranslation(code.ToString().PadLeft(4, '0'));
            }
        }

        /// <summary>
        /// Contiene l'elenco di tutte le lingue (istanze della classe Language) disponibili
        /// </summary>
        public List<Language> Languages { get { return this._languages; } }

        /// <summary>
        /// Lingua di sistema corrente
        /// </summary>
        public CultureInfo Culture
        {
            get
            {
                if (this._currentLanguage != null)
                    return this._currentLanguage.Culture;
                else
                    return this._defaultLanguage.Culture;
            }
        }

        /// <summary>
        /// ID della lingua attiva
        /// </summary>
        public e_Languages? ID
        {
            get
            {
                if (this._currentLanguage == null)
                    return null;
                else
                    return this._currentLanguage.ID;
            }
        }

        /// <summary>
        /// Flag della lingua attiva
        /// </summary>
        public byte[] Flag
        {
            get
            {
                if (this._currentLanguage != null)
                    return this._currentLanguage.Flag;
                else
                    return null;
            }
        }

        /// <summary>
        /// ISO code breve della lingua attualmente attiva
        /// </summary>
        public string ISOCodeShort
        {
            get
            {
                if (this._currentLanguage != null)
                    return this._currentLanguage.ISOCodeShort;
                else
                    return this._defaultLanguage.ISOCodeShort;
            }
        }

        /// <summary>
        /// Restituisce il separatore tra parte intera e decimale
        /// </summary>
        public string DecimalSeparator
        {
            get
            {
                if (this._currentLanguage != null)
                    return this._currentLanguage.Culture.NumberFormat.NumberDecimalSeparator;

                return this._defaultLanguage.Culture.NumberFormat.NumberDecimalSeparator;
            }
        }

        /// <summary>
        /// Restituisce il primo giorno della settimana
        /// </summary>
        public DayOfWeek FirstDayOfWeek
        {
            get
            {
                if (this._currentLanguage != null)
                    return this._currentLanguage.Culture.DateTimeFormat.FirstDayOfWeek;

                return this._defaultLanguage.Culture.DateTimeFormat.FirstDayOfWeek;
            }
        }

        #region Metodi di PUBBLICI

        /// <summary>
        /// Inizializzazione del LanguageManager
        /// </summary>
        /// <param name="isoCodeComplete"></param>
        /// <param name="availableLangs"></param>
        /// <param name="appPath"></param>
        public void Init(string isoCodeComplete, List<Language> availableLangs, string appPath = "")
        {
            string isoCodeShort = isoCodeComplete;
            if (isoCodeComplete != null && isoCodeComplete.Length > 2)
                isoCodeShort = isoCodeComplete.Remove(2);

            LanguageManager.ApplicationPath = appPath;
            this._languages = new List<Language>();

            foreach (Language l in availableLangs)
            {
                this._languages.Add(l);

                if (l.ISOCodeShort == isoCodeShort)
                    this._currentLanguage = l;

                if (l.ID == LanguageManager.DEFAULT_LANGUAGE_ID)
                    this._defaultLanguage = l;
            }
        }

        /// <summary>
        /// Restituisce la traduzione, nella lingua attivata, del codice indicato
        /// </summary>
        /// <param name="idS">Codice della traduzione</param>
        /// <returns></returns>
        public string GetTranslation(string idS)
        {
            int id;
            if (int.TryParse(idS, out id))
            {
                if (this._currentLanguage != null)
                {
                    if (this._currentLanguage.HasTranslation(id))
                        return this._currentLanguage.GetText(id);
                }

                bool f;
                if (this._defaultLanguage == null)
                    f = false;
                else
                    f = this._defaultLanguage.HasTranslation(id);

                if (f)
                    return this._defaultLanguage.GetText(id);
            }

            return "MITEVEX" + idS;
        }

        /// <summary>
        /// Restituisce la traduzione, nella lingua richiesta, del codice indicato
        /// </summary>
        /// <param name="idS">Codice della traduzione</param>
        /// <param name="language"></param>
        /// <param name="langDefault">Rappresenta la lingua di default, da visualizzare se non è disponibile la traduzione per la lingua richiesta</param>
        /// <returns></returns>
        public string GetTranslation(string idS, e_Languages language, e_Languages langDefault = e_Languages.Italiano)
        {
            int id;
            if (int.TryParse(idS, out id))
            {
                Language l = Languages?.Where(i => i.ID == language).FirstOrDefault();

                if (l != null)
                {
                    if (l.HasTranslation(id))
                        return l.GetText(id);
                }

                l = Languages?.Where(i => i.ID == langDefault).FirstOrDefault();

                if (l != null)
                {
                    if (l.HasTranslation(id))
                        return l.GetText(id);
                }
            }

            return "N" + idS;
        }

        /// <summary>
        /// Restituisce la traduzione, nella lingua richiesta, del codice indicato
        /// </summary>
        /// <param name="code">Codice della traduzione</param>
        /// <param name="language"></param>
        /// <param name="langDefault">Rappresenta la lingua di default, da visualizzare se non è disponibile la traduzione per la lingua richiesta</param>
        /// <returns></returns>
        public string GetTranslation(int code, e_Languages language, e_Languages langDefault = e_Languages.Italiano)
        {
            return this.GetTranslation(code.ToString().PadLeft(4, '0'), language, langDefault);
        }

        #endregion Metodi di PUBBLICI

        #region Time Zones

        /// <summary>
        /// Elenco dei fusi orari
        /// </summary>
        /// <param name="contains"></param>
        /// <returns></returns>
        public List<string> Timezones(List<string> contains)
        {
            List<string> tzone = new List<string>();
            foreach (TimeZoneInfo tzi in TimeZoneInfo.GetSystemTimeZones())
            {
                if (contains == null || contains.Contains(tzi.Id))
                    tzone.Add(tzi.Id);
            }
            return tzone;
        }

        /// <summary>
        /// Fuso orario attuale
        /// </summary>
        public string TimezoneLocal
        {
            get
            {
                return TimeZoneInfo.Local.Id;
            }
        }

        #endregion Time Zones

        #region Stati

        /// <summary>
        /// Elenco degli stati
        /// </summary>
        /// <param name="contains"></param>
        /// <returns></returns>
        public Dictionary<string, ushort> States(List<string> contains)
        {
            if (_hshStates == null)
                this.Init_States(contains);

            return _hshStates;
        }

        /// <summary>
        /// Restituisce nome stato attraverso id
        /// </summary>
        /// <param name="isoCode"></param>
        /// <returns></returns>
        public string StateName(ushort isoCode, List<string> contains)
        {
            if (this._hshStates == null)
                this.Init_States(contains);

            try
            {
                return this._hshInvStates[isoCode];
            }
            catch { }

            return "";
        }

        #endregion Stati

        public string StateLocal
        {
            get
            {
                return RegionInfo.CurrentRegion.DisplayName;
            }
        }

        private void Init_States(List<string> h)
        {
            _hshStates = new Dictionary<string, ushort>();
            _hshInvStates = new Dictionary<ushort, string>();

            string[] arrStates = TranslRes.Manager.GetString("file_description", TranslRes.Culture).Split(Environment.NewLine.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

            foreach (string s in arrStates)
            {
                if (s.Split(';').Length != 2)
                    continue;

                try
                {
                    if (h != null)
                    {
                        if (!h.Contains(s.Split(';')[0]))
                            continue;
                    }

                    RegionInfo reg = new RegionInfo(s.Split(';')[0]);
                    _hshStates.Add(reg.DisplayName, ushort.Parse(s.Split(';')[1]));
                    _hshInvStates.Add(ushort.Parse(s.Split(';')[1]), reg.DisplayName);
                }
                catch { }
            }
        }
    }
}
