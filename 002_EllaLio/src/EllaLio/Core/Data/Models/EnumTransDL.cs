/*
 * Pairs a data logger mode with a translation string and two flags, and ToString builds a label
 * from the enum name rather than the translation: a mode with PcMode true and Operable false
 * prints as its name followed by "(PC) (NO ur)".
 */
using System;
using EllaLio.Core.Data.Analyzer;
using MITEVEX.Lang;

namespace EllaLio.Core.Data.Models
{
    public class EnumTransDL : EnumTrans<DATA_LOGGER_MODE_ENUM>
    {
        private bool _operable;
        private bool _pcMode;

        public bool PcMode { get => _pcMode; set => _pcMode = value; }
        public bool Operable { get => _operable; set => _operable = value; }

        public EnumTransDL(DATA_LOGGER_MODE_ENUM enumVal, string trans, bool pcmode = false, bool operable = true)
        {
            Enum = enumVal;
            Trans = trans;
            PcMode = pcmode;
            Operable = operable;
        }

        public override string ToString()
        {
            return Enum.ToString() + (PcMode ? "(PC)" : "")+ (Operable ? "" : " (NO ur)");
        }

    }
    
}
