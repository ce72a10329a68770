/*
 * Holds display names for PM device models as static strings. Each name is built from the private
 * PRE prefix followed by a gas or sensor label. There is no instance state, so the names are read
 * directly from the class.
 */
namespace EllaLio.Core.PM
{
    public class PMCommercialNames
    {
        public PMCommercialNames()
        {

        }

        /// <summary>
        /// Static field initializers run in textual order, so PRE must stay above the names. If it
        /// were moved below them, they would be built while it is still null, which interpolates as
        /// an empty prefix.
        /// </summary>
        private static readonly string PRE = "Be Safe ";

        public static readonly string PM_O2LF = $"{PRE}O2LL";
        public static readonly string PM_O2Pb = $"{PRE}O2";
        public static readonly string PM_CO = $"{PRE}CO";
        public static readonly string PM_H2S = $"{PRE}H2S";
        public static readonly string PM_SO2 = $"{PRE}SO2";
        public static readonly string PM_NO = $"{PRE}NO";
        public static readonly string PM_NO2 = $"{PRE}NO2";
        public static readonly string PM_NH3 = $"{PRE}NH3";
        public static readonly string PM_H2 = $"{PRE}H2";
        public static readonly string PM_CL2 = $"{PRE}CL2";
        public static readonly string PM_DUAL = $"{PRE}CO+H2S";
        public static readonly string PM_FLAME1 = $"{PRE}LEL Ex 1";
        public static readonly string PM_FLAME0 = $"{PRE}LEL Ex 0";

    }
}
