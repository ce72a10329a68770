/*
 * Holds the library's shared fixed values: version text read from the assembly when the class
 * loads, the table of product-family and number-pair configurations listed as accepted, a two-slot
 * message template for a model change, relative paths to the manuals and a banner PDF, and maximum
 * lengths for text fields. Every member is static, so each value is set once when the class is
 * first used and is read by the rest of the program without creating an instance.
 */
using System;

using EllaLio.Core.Data.Analyzer;
using static EllaLio.Core.Data.Analyzer.DataStructs;

namespace EllaLio.Core
{
    public class LibConstants
    {

        #region CONSTANTS

        #region STRINGS
        public static readonly string BannerPdfPath = "";
        public static readonly bool BETA_VERSION = false;
        /// <summary>
        /// Read by reflection from the assembly's own version metadata when the class initializes,
        /// so changing the assembly version changes this string without editing the code.
        /// </summary>
        public static readonly string VERSION = typeof(LibConstants).Assembly.GetName().Version.ToString();
        /// <summary>
        /// Static readonly initializers run in the order they are written, so this line must stay
        /// below VERSION; moved above it, it would capture null.
        /// </summary>
        public static readonly string LIB_VERSION = VERSION;
        public static readonly string BETA_VERSION_INFO = "BETA";
        public const string SERIALIZATION_FULL = "FULL_SERIALIZATION";

        /// <summary>
        /// Fifty entries grouped by family. K0 and K6 carry the same sixteen number pairs, K1
        /// carries thirteen of them (not 2/11, 2/12 or 255/255), H2 carries four, and POMX01
        /// carries only 0/0. A pair counts only together with its family, so adding a pair to one
        /// family leaves the other families unchanged. readonly fixes only the array reference, so
        /// its entries can still be replaced at run time.
        /// </summary>
        public static readonly CONFIGURATION_TYPE[] ACCEPTED_CONFS = {
            // K0
            new CONFIGURATION_TYPE(PRODUCT_FAMILY_ENUM.PRODUCT_FAMILY_ROOT_K0, 2, 11),
            new CONFIGURATION_TYPE(PRODUCT_FAMILY_ENUM.PRODUCT_FAMILY_ROOT_K0, 2, 12),
            new CONFIGURATION_TYPE(PRODUCT_FAMILY_ENUM.PRODUCT_FAMILY_ROOT_K0, 1, 1),
            new CONFIGURATION_TYPE(PRODUCT_FAMILY_ENUM.PRODUCT_FAMILY_ROOT_K0, 1, 9),
            new CONFIGURATION_TYPE(PRODUCT_FAMILY_ENUM.PRODUCT_FAMILY_ROOT_K0, 0, 0),
            new CONFIGURATION_TYPE(PRODUCT_FAMILY_ENUM.PRODUCT_FAMILY_ROOT_K0, 255, 255),
            new CONFIGURATION_TYPE(PRODUCT_FAMILY_ENUM.PRODUCT_FAMILY_ROOT_K0, 0, 2),
            new CONFIGURATION_TYPE(PRODUCT_FAMILY_ENUM.PRODUCT_FAMILY_ROOT_K0, 0, 3),
            new CONFIGURATION_TYPE(PRODUCT_FAMILY_ENUM.PRODUCT_FAMILY_ROOT_K0, 0, 4),
            new CONFIGURATION_TYPE(PRODUCT_FAMILY_ENUM.PRODUCT_FAMILY_ROOT_K0, 0, 5),
            new CONFIGURATION_TYPE(PRODUCT_FAMILY_ENUM.PRODUCT_FAMILY_ROOT_K0, 0, 6),
            new CONFIGURATION_TYPE(PRODUCT_FAMILY_ENUM.PRODUCT_FAMILY_ROOT_K0, 0, 7),
            new CONFIGURATION_TYPE(PRODUCT_FAMILY_ENUM.PRODUCT_FAMILY_ROOT_K0, 0, 8),
            new CONFIGURATION_TYPE(PRODUCT_FAMILY_ENUM.PRODUCT_FAMILY_ROOT_K0, 0, 10),
            new CONFIGURATION_TYPE(PRODUCT_FAMILY_ENUM.PRODUCT_FAMILY_ROOT_K0, 0, 13),
            new CONFIGURATION_TYPE(PRODUCT_FAMILY_ENUM.PRODUCT_FAMILY_ROOT_K0, 0, 14),
            // K6
            new CONFIGURATION_TYPE(PRODUCT_FAMILY_ENUM.PRODUCT_FAMILY_ROOT_K6, 2, 11),
            new CONFIGURATION_TYPE(PRODUCT_FAMILY_ENUM.PRODUCT_FAMILY_ROOT_K6, 2, 12),
            new CONFIGURATION_TYPE(PRODUCT_FAMILY_ENUM.PRODUCT_FAMILY_ROOT_K6, 1, 1),
            new CONFIGURATION_TYPE(PRODUCT_FAMILY_ENUM.PRODUCT_FAMILY_ROOT_K6, 1, 9),
            new CONFIGURATION_TYPE(PRODUCT_FAMILY_ENUM.PRODUCT_FAMILY_ROOT_K6, 0, 0),
            new CONFIGURATION_TYPE(PRODUCT_FAMILY_ENUM.PRODUCT_FAMILY_ROOT_K6, 255, 255),
            new CONFIGURATION_TYPE(PRODUCT_FAMILY_ENUM.PRODUCT_FAMILY_ROOT_K6, 0, 2),
            new CONFIGURATION_TYPE(PRODUCT_FAMILY_ENUM.PRODUCT_FAMILY_ROOT_K6, 0, 3),
            new CONFIGURATION_TYPE(PRODUCT_FAMILY_ENUM.PRODUCT_FAMILY_ROOT_K6, 0, 4),
            new CONFIGURATION_TYPE(PRODUCT_FAMILY_ENUM.PRODUCT_FAMILY_ROOT_K6, 0, 5),
            new CONFIGURATION_TYPE(PRODUCT_FAMILY_ENUM.PRODUCT_FAMILY_ROOT_K6, 0, 6),
            new CONFIGURATION_TYPE(PRODUCT_FAMILY_ENUM.PRODUCT_FAMILY_ROOT_K6, 0, 7),
            new CONFIGURATION_TYPE(PRODUCT_FAMILY_ENUM.PRODUCT_FAMILY_ROOT_K6, 0, 8),
            new CONFIGURATION_TYPE(PRODUCT_FAMILY_ENUM.PRODUCT_FAMILY_ROOT_K6, 0, 10),
            new CONFIGURATION_TYPE(PRODUCT_FAMILY_ENUM.PRODUCT_FAMILY_ROOT_K6, 0, 13),
            new CONFIGURATION_TYPE(PRODUCT_FAMILY_ENUM.PRODUCT_FAMILY_ROOT_K6, 0, 14),
            // K1
            new CONFIGURATION_TYPE(PRODUCT_FAMILY_ENUM.PRODUCT_FAMILY_ROOT_K1, 1, 1),
            new CONFIGURATION_TYPE(PRODUCT_FAMILY_ENUM.PRODUCT_FAMILY_ROOT_K1, 1, 9),
            new CONFIGURATION_TYPE(PRODUCT_FAMILY_ENUM.PRODUCT_FAMILY_ROOT_K1, 0, 0),
            new CONFIGURATION_TYPE(PRODUCT_FAMILY_ENUM.PRODUCT_FAMILY_ROOT_K1, 0, 2),
            new CONFIGURATION_TYPE(PRODUCT_FAMILY_ENUM.PRODUCT_FAMILY_ROOT_K1, 0, 3),
            new CONFIGURATION_TYPE(PRODUCT_FAMILY_ENUM.PRODUCT_FAMILY_ROOT_K1, 0, 4),
            new CONFIGURATION_TYPE(PRODUCT_FAMILY_ENUM.PRODUCT_FAMILY_ROOT_K1, 0, 5),
            new CONFIGURATION_TYPE(PRODUCT_FAMILY_ENUM.PRODUCT_FAMILY_ROOT_K1, 0, 6),
            new CONFIGURATION_TYPE(PRODUCT_FAMILY_ENUM.PRODUCT_FAMILY_ROOT_K1, 0, 7),
            new CONFIGURATION_TYPE(PRODUCT_FAMILY_ENUM.PRODUCT_FAMILY_ROOT_K1, 0, 8),
            new CONFIGURATION_TYPE(PRODUCT_FAMILY_ENUM.PRODUCT_FAMILY_ROOT_K1, 0, 10),
            new CONFIGURATION_TYPE(PRODUCT_FAMILY_ENUM.PRODUCT_FAMILY_ROOT_K1, 0, 13),
            new CONFIGURATION_TYPE(PRODUCT_FAMILY_ENUM.PRODUCT_FAMILY_ROOT_K1, 0, 14),
            // H2
            new CONFIGURATION_TYPE(PRODUCT_FAMILY_ENUM.PRODUCT_FAMILY_ROOT_H2, 0, 0),
            new CONFIGURATION_TYPE(PRODUCT_FAMILY_ENUM.PRODUCT_FAMILY_ROOT_H2, 1, 1),
            new CONFIGURATION_TYPE(PRODUCT_FAMILY_ENUM.PRODUCT_FAMILY_ROOT_H2, 0, 13),
            new CONFIGURATION_TYPE(PRODUCT_FAMILY_ENUM.PRODUCT_FAMILY_ROOT_H2, 0, 14),
            // POMX01
            new CONFIGURATION_TYPE(PRODUCT_FAMILY_ENUM.PRODUCT_FAMILY_POMX01, 0, 0)
        };

        /// <summary>
        /// Composite format for string.Format, where {0} takes the current model and {1} the new
        /// one. Formatting with "A" and "B" gives a leading blank line, then "Modello attuale:  - A
        /// - " and "Nuovo Modello: B", each ending in Environment.NewLine, so the line endings
        /// follow the running platform. Any literal brace added to this text must be doubled.
        /// </summary>
        public static readonly string PRJ_ADD = "" + Environment.NewLine
             + "Service action: Modifica Modello e versione Analizzatore" + Environment.NewLine
             + "Modello attuale: " + " - " + "{0}" + " - " + Environment.NewLine
             + "Nuovo Modello: " + "{1}" + Environment.NewLine
             + "------------------------------" + Environment.NewLine;

        /// <summary>
        /// Relative paths with forward slashes, resolved against whatever base directory the caller
        /// combines them with.
        /// </summary>
        public static readonly string MANUAL_ITA = @"snapshot/manuals_ita.pdf";
        public static readonly string MANUAL_ENG = @"snapshot/manuals_eng.pdf";

        public static readonly string BannerPdfMobile = @"pdf_banner.pdf";
        #endregion // STRINGS

        #region MAX LENGHT TEXTS
        /// <summary>
        /// The three address fields allow 146 characters, notes allow 128, and every other field
        /// allows 48. These are const, so their values are compiled into calling assemblies, which
        /// must be rebuilt after a change.
        /// </summary>
        public const Int32 MAX_LEN_TEXT_AnalyserModel = 48;
        public const Int32 MAX_LEN_TEXT_AnalyserSN = 48;
        public const Int32 MAX_LEN_TEXT_Operator = 48;
        public const Int32 MAX_LEN_TEXT_Name = 48;
        public const Int32 MAX_LEN_TEXT_Surname = 48;
        public const Int32 MAX_LEN_TEXT_Address = 146;
        public const Int32 MAX_LEN_TEXT_Phone = 48;
        public const Int32 MAX_LEN_TEXT_Boiler = 48;
        public const Int32 MAX_LEN_TEXT_BoilerAddress = 146;
        public const Int32 MAX_LEN_TEXT_BoilerPhone = 48;
        public const Int32 MAX_LEN_TEXT_Notes = 128;
        public const Int32 MAX_LEN_TEXT_Email = 48;
        public const Int32 MAX_LEN_TEXT_SiteName = 48;
        public const Int32 MAX_LEN_TEXT_OperatorAddress = 146;
        public const Int32 MAX_LEN_TEXT_OperatorPhone = 48;
        public const Int32 MAX_LEN_TEXT_OperatorEmail = 48;
        public const Int32 MAX_LEN_TEXT_Company = 48;
        #endregion // MAX LENGHT TEXTS

        #endregion // CONSTANTS
    }
}
