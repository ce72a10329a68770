/*
 * Supplies the three time units as a list pairing each UNIT_TIME_ENUM value with its
 * LanguageManager string.
 */
using System;
using System.Collections.Generic;
using EllaLio.Core.Data.Analyzer;
using MITEVEX.Lang.Core;
using MITEVEX.Lang;

namespace EllaLio.Core.Utils
{
    public class Globalization
    {
        /// <summary>
        /// Builds a new list and reads the strings again on every access.
        /// </summary>
        public static List<EnumTrans<UNIT_TIME_ENUM>> TimeUnits
        {
            get
            {
                return new List<EnumTrans<UNIT_TIME_ENUM>>
                {
                    new EnumTrans<UNIT_TIME_ENUM>{Enum = UNIT_TIME_ENUM.S, Trans = LanguageManager.Instance[465]},
                    new EnumTrans<UNIT_TIME_ENUM>{Enum = UNIT_TIME_ENUM.M, Trans = LanguageManager.Instance[466]},
                    new EnumTrans<UNIT_TIME_ENUM>{Enum = UNIT_TIME_ENUM.H, Trans = LanguageManager.Instance[467]},
                };
            }
        }
    }
}
