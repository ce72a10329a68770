/*
 * Relates two numberings of refrigerant gases. e_EvoGas is a byte code from 0 to 146, with
 * REFRIGERANT_GAS_COUNT after it. e_EvoGasMQ is a separate byte code from 0 to 99 with different
 * numbers. EvoGasMQAttribute is placed on e_EvoGas members to name their e_EvoGasMQ counterpart.
 * Code that converts between the two codes has to read this attribute from the member's field by
 * reflection, because the numeric values of the two enums do not line up.
 */
using System;

namespace EllaLio.Core.EVO
{
    /// <summary>
    /// Limited to fields, because enum members are fields. That makes it the per-member tag used
    /// here. It is not repeated on a member, so a tagged member has exactly one e_EvoGasMQ value.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class EvoGasMQAttribute : Attribute
    {
        /// <summary>
        /// The counterpart code for the tagged e_EvoGas member. It is readonly and set only by the
        /// constructor, so it is fixed by the declaration.
        /// </summary>
        public readonly e_EvoGasMQ Code;

        public EvoGasMQAttribute(e_EvoGasMQ code)
        {
            Code = code;
        }
    }

    /// <summary>
    /// Stored as a byte, so values must stay within 0..255. Members are numbered explicitly from 0
    /// to 146, and the numbers follow no alphabetical order. Later numbers continue past R744 = 87
    /// with R11 = 88 and onward. Renumbering an existing member would change the byte that
    /// represents a gas everywhere it is stored or exchanged.
    /// </summary>
    public enum e_EvoGas : byte
    {
        /// <summary>
        /// Zero marks no gas selected. It has no e_EvoGasMQ attribute, so it has no counterpart
        /// code.
        /// </summary>
        REFRIGERANT_GAS_NONE = 0,
        /// <summary>
        /// The link goes by attribute, not by number. REFRIGERANT_GAS_R1234YF is 1, and
        /// e_EvoGasMQ.R1234yf is also 1. Matching numbers like this are the exception. For example,
        /// REFRIGERANT_GAS_R134A is 2 but maps to R134a = 5, and a plain cast of 2 to e_EvoGasMQ
        /// would give R1234ze.
        /// </summary>
        [EvoGasMQ(e_EvoGasMQ.R1234yf)]
        REFRIGERANT_GAS_R1234YF = 1,
        [EvoGasMQ(e_EvoGasMQ.R134a)]
        REFRIGERANT_GAS_R134A = 2,
        [EvoGasMQ(e_EvoGasMQ.R290)]
        REFRIGERANT_GAS_R290 = 3,
        [EvoGasMQ(e_EvoGasMQ.R32)]
        REFRIGERANT_GAS_R32 = 4,
        [EvoGasMQ(e_EvoGasMQ.R404A)]
        REFRIGERANT_GAS_R404A = 5,
        [EvoGasMQ(e_EvoGasMQ.R407C)]
        REFRIGERANT_GAS_R407C = 6,
        [EvoGasMQ(e_EvoGasMQ.R410A)]
        REFRIGERANT_GAS_R410A = 7,
        [EvoGasMQ(e_EvoGasMQ.R454B)]
        REFRIGERANT_GAS_R454B = 8,
        /// <summary>
        /// Members without the attribute, starting with R113 through R116 here, have no e_EvoGasMQ
        /// counterpart. A lookup of the attribute on them finds nothing, and callers must handle
        /// that case.
        /// </summary>
        REFRIGERANT_GAS_R113 = 9,
        REFRIGERANT_GAS_R114 = 10,
        REFRIGERANT_GAS_R115 = 11,
        REFRIGERANT_GAS_R116 = 12,
        [EvoGasMQ(e_EvoGasMQ.R12)]
        REFRIGERANT_GAS_R12 = 13,
        [EvoGasMQ(e_EvoGasMQ.R123)]
        REFRIGERANT_GAS_R123 = 14,
        /// <summary>
        /// Names alone cannot pair the enums. REFRIGERANT_GAS_R1233ZDE has no counterpart, and the
        /// next member, REFRIGERANT_GAS_R1234ZEE, is tied to e_EvoGasMQ.R1234ze, whose name differs
        /// in suffix and case.
        /// </summary>
        REFRIGERANT_GAS_R1233ZDE = 15,
        [EvoGasMQ(e_EvoGasMQ.R1234ze)]
        REFRIGERANT_GAS_R1234ZEE = 16,
        REFRIGERANT_GAS_R124 = 17,
        [EvoGasMQ(e_EvoGasMQ.R125)]
        REFRIGERANT_GAS_R125 = 18,
        REFRIGERANT_GAS_R13 = 19,
        REFRIGERANT_GAS_R14 = 20,
        REFRIGERANT_GAS_R141B = 21,
        REFRIGERANT_GAS_R142B = 22,
        [EvoGasMQ(e_EvoGasMQ.R143A)]
        REFRIGERANT_GAS_R143A = 23,
        [EvoGasMQ(e_EvoGasMQ.R152a)]
        REFRIGERANT_GAS_R152A = 24,
        REFRIGERANT_GAS_R170 = 25,
        [EvoGasMQ(e_EvoGasMQ.R22)]
        REFRIGERANT_GAS_R22 = 26,
        [EvoGasMQ(e_EvoGasMQ.R23)]
        REFRIGERANT_GAS_R23 = 27,
        REFRIGERANT_GAS_R236FA = 28,
        [EvoGasMQ(e_EvoGasMQ.R245fa)]
        REFRIGERANT_GAS_R245FA = 29,
        [EvoGasMQ(e_EvoGasMQ.R401A)]
        REFRIGERANT_GAS_R401A = 30,
        [EvoGasMQ(e_EvoGasMQ.R401B)]
        REFRIGERANT_GAS_R401B = 31,
        [EvoGasMQ(e_EvoGasMQ.R401C)]
        REFRIGERANT_GAS_R401C = 32,
        [EvoGasMQ(e_EvoGasMQ.R402A)]
        REFRIGERANT_GAS_R402A = 33,
        [EvoGasMQ(e_EvoGasMQ.R402B)]
        REFRIGERANT_GAS_R402B = 34,
        [EvoGasMQ(e_EvoGasMQ.R403B)]
        REFRIGERANT_GAS_R403B = 35,
        [EvoGasMQ(e_EvoGasMQ.R406A)]
        REFRIGERANT_GAS_R406A = 36,
        [EvoGasMQ(e_EvoGasMQ.R407A)]
        REFRIGERANT_GAS_R407A = 37,
        [EvoGasMQ(e_EvoGasMQ.R407B)]
        REFRIGERANT_GAS_R407B = 38,
        [EvoGasMQ(e_EvoGasMQ.R407D)]
        REFRIGERANT_GAS_R407D = 39,
        [EvoGasMQ(e_EvoGasMQ.R407F)]
        REFRIGERANT_GAS_R407F = 40,
        [EvoGasMQ(e_EvoGasMQ.R408A)]
        REFRIGERANT_GAS_R408A = 41,
        [EvoGasMQ(e_EvoGasMQ.R409A)]
        REFRIGERANT_GAS_R409A = 42,
        [EvoGasMQ(e_EvoGasMQ.R410B)]
        REFRIGERANT_GAS_R410B = 43,
        [EvoGasMQ(e_EvoGasMQ.R412A)]
        REFRIGERANT_GAS_R412A = 44,
        [EvoGasMQ(e_EvoGasMQ.R413A)]
        REFRIGERANT_GAS_R413A = 45,
        [EvoGasMQ(e_EvoGasMQ.R414A)]
        REFRIGERANT_GAS_R414A = 46,
        [EvoGasMQ(e_EvoGasMQ.R414B)]
        REFRIGERANT_GAS_R414B = 47,
        [EvoGasMQ(e_EvoGasMQ.R416A)]
        REFRIGERANT_GAS_R416A = 48,
        [EvoGasMQ(e_EvoGasMQ.R417A)]
        REFRIGERANT_GAS_R417A = 49,
        [EvoGasMQ(e_EvoGasMQ.R417C)]
        REFRIGERANT_GAS_R417C = 50,
        [EvoGasMQ(e_EvoGasMQ.R420A)]
        REFRIGERANT_GAS_R420A = 51,
        [EvoGasMQ(e_EvoGasMQ.R421A)]
        REFRIGERANT_GAS_R421A = 52,
        [EvoGasMQ(e_EvoGasMQ.R421B)]
        REFRIGERANT_GAS_R421B = 53,
        [EvoGasMQ(e_EvoGasMQ.R422A)]
        REFRIGERANT_GAS_R422A = 54,
        [EvoGasMQ(e_EvoGasMQ.R422B)]
        REFRIGERANT_GAS_R422B = 55,
        [EvoGasMQ(e_EvoGasMQ.R422C)]
        REFRIGERANT_GAS_R422C = 56,
        [EvoGasMQ(e_EvoGasMQ.R422D)]
        REFRIGERANT_GAS_R422D = 57,
        [EvoGasMQ(e_EvoGasMQ.R424A)]
        REFRIGERANT_GAS_R424A = 58,
        [EvoGasMQ(e_EvoGasMQ.R426A)]
        REFRIGERANT_GAS_R426A = 59,
        [EvoGasMQ(e_EvoGasMQ.R427A)]
        REFRIGERANT_GAS_R427A = 60,
        [EvoGasMQ(e_EvoGasMQ.R428A)]
        REFRIGERANT_GAS_R428A = 61,
        [EvoGasMQ(e_EvoGasMQ.R429A)]
        REFRIGERANT_GAS_R429A = 62,
        [EvoGasMQ(e_EvoGasMQ.R434A)]
        REFRIGERANT_GAS_R434A = 63,
        [EvoGasMQ(e_EvoGasMQ.R437A)]
        REFRIGERANT_GAS_R437A = 64,
        [EvoGasMQ(e_EvoGasMQ.R438A)]
        REFRIGERANT_GAS_R438A = 65,
        [EvoGasMQ(e_EvoGasMQ.R441A)]
        REFRIGERANT_GAS_R441A = 66,
        [EvoGasMQ(e_EvoGasMQ.R443A)]
        REFRIGERANT_GAS_R443A = 67,
        [EvoGasMQ(e_EvoGasMQ.R448A)]
        REFRIGERANT_GAS_R448A = 68,
        [EvoGasMQ(e_EvoGasMQ.R449A)]
        REFRIGERANT_GAS_R449A = 69,
        [EvoGasMQ(e_EvoGasMQ.R450A)]
        REFRIGERANT_GAS_R450A = 70,
        [EvoGasMQ(e_EvoGasMQ.R452A)]
        REFRIGERANT_GAS_R452A = 71,
        REFRIGERANT_GAS_R452B = 72,
        [EvoGasMQ(e_EvoGasMQ.R453A)]
        REFRIGERANT_GAS_R453A = 73,
        REFRIGERANT_GAS_R454A = 74,
        REFRIGERANT_GAS_R455A = 75,
        [EvoGasMQ(e_EvoGasMQ.R458A)]
        REFRIGERANT_GAS_R458A = 76,
        [EvoGasMQ(e_EvoGasMQ.R500)]
        REFRIGERANT_GAS_R500 = 77,
        [EvoGasMQ(e_EvoGasMQ.R502)]
        REFRIGERANT_GAS_R502 = 78,
        [EvoGasMQ(e_EvoGasMQ.R503)]
        REFRIGERANT_GAS_R503 = 79,
        [EvoGasMQ(e_EvoGasMQ.R507A)]
        REFRIGERANT_GAS_R507A = 80,
        [EvoGasMQ(e_EvoGasMQ.R508A)]
        REFRIGERANT_GAS_R508A = 81,
        [EvoGasMQ(e_EvoGasMQ.R508B)]
        REFRIGERANT_GAS_R508B = 82,
        [EvoGasMQ(e_EvoGasMQ.R600)]
        REFRIGERANT_GAS_R600 = 83,
        [EvoGasMQ(e_EvoGasMQ.R600a)]
        REFRIGERANT_GAS_R600A = 84,
        REFRIGERANT_GAS_R601A = 85,
        [EvoGasMQ(e_EvoGasMQ.R718)]
        REFRIGERANT_GAS_R718 = 86,
        [EvoGasMQ(e_EvoGasMQ.R744)]
        REFRIGERANT_GAS_R744 = 87,
        REFRIGERANT_GAS_R11 = 88,
        REFRIGERANT_GAS_R1150 = 89,
        REFRIGERANT_GAS_R1224YDZ = 90,
        REFRIGERANT_GAS_R1234ZEZ = 91,
        REFRIGERANT_GAS_R1270 = 92,
        REFRIGERANT_GAS_R161 = 93,
        REFRIGERANT_GAS_R21 = 94,
        REFRIGERANT_GAS_R218 = 95,
        [EvoGasMQ(e_EvoGasMQ.R227ea)]
        REFRIGERANT_GAS_R227EA = 96,
        REFRIGERANT_GAS_R236EA = 97,
        REFRIGERANT_GAS_R245CA = 98,
        [EvoGasMQ(e_EvoGasMQ.R403A)]
        REFRIGERANT_GAS_R403A = 99,
        [EvoGasMQ(e_EvoGasMQ.R405A)]
        REFRIGERANT_GAS_R405A = 100,
        [EvoGasMQ(e_EvoGasMQ.R407E)]
        REFRIGERANT_GAS_R407E = 101,
        [EvoGasMQ(e_EvoGasMQ.R407H)]
        REFRIGERANT_GAS_R407H = 102,
        [EvoGasMQ(e_EvoGasMQ.R409B)]
        REFRIGERANT_GAS_R409B = 103,
        REFRIGERANT_GAS_R41 = 104,
        [EvoGasMQ(e_EvoGasMQ.R411A)]
        REFRIGERANT_GAS_R411A = 105,
        [EvoGasMQ(e_EvoGasMQ.R411B)]
        REFRIGERANT_GAS_R411B = 106,
        [EvoGasMQ(e_EvoGasMQ.R415A)]
        REFRIGERANT_GAS_R415A = 107,
        [EvoGasMQ(e_EvoGasMQ.R415B)]
        REFRIGERANT_GAS_R415B = 108,
        REFRIGERANT_GAS_R417B = 109,
        [EvoGasMQ(e_EvoGasMQ.R418A)]
        REFRIGERANT_GAS_R418A = 110,
        [EvoGasMQ(e_EvoGasMQ.R419A)]
        REFRIGERANT_GAS_R419A = 111,
        REFRIGERANT_GAS_R422E = 112,
        [EvoGasMQ(e_EvoGasMQ.R423A)]
        REFRIGERANT_GAS_R423A = 113,
        [EvoGasMQ(e_EvoGasMQ.R425A)]
        REFRIGERANT_GAS_R425A = 114,
        [EvoGasMQ(e_EvoGasMQ.R430A)]
        REFRIGERANT_GAS_R430A = 115,
        [EvoGasMQ(e_EvoGasMQ.R431A)]
        REFRIGERANT_GAS_R431A = 116,
        [EvoGasMQ(e_EvoGasMQ.R432A)]
        REFRIGERANT_GAS_R432A = 117,
        [EvoGasMQ(e_EvoGasMQ.R433A)]
        REFRIGERANT_GAS_R433A = 118,
        [EvoGasMQ(e_EvoGasMQ.R435A)]
        REFRIGERANT_GAS_R435A = 119,
        [EvoGasMQ(e_EvoGasMQ.R436A)]
        REFRIGERANT_GAS_R436A = 120,
        [EvoGasMQ(e_EvoGasMQ.R436B)]
        REFRIGERANT_GAS_R436B = 121,
        REFRIGERANT_GAS_R439A = 122,
        REFRIGERANT_GAS_R440A = 123,
        [EvoGasMQ(e_EvoGasMQ.R442A)]
        REFRIGERANT_GAS_R442A = 124,
        [EvoGasMQ(e_EvoGasMQ.R444A)]
        REFRIGERANT_GAS_R444A = 125,
        REFRIGERANT_GAS_R444B = 126,
        REFRIGERANT_GAS_R445A = 127,
        REFRIGERANT_GAS_R446A = 128,
        REFRIGERANT_GAS_R447A = 129,
        REFRIGERANT_GAS_R449B = 130,
        REFRIGERANT_GAS_R454C = 131,
        REFRIGERANT_GAS_R456A = 132,
        REFRIGERANT_GAS_R457A = 133,
        REFRIGERANT_GAS_R50 = 134,
        [EvoGasMQ(e_EvoGasMQ.R501)]
        REFRIGERANT_GAS_R501 = 135,
        [EvoGasMQ(e_EvoGasMQ.R504)]
        REFRIGERANT_GAS_R504 = 136,
        REFRIGERANT_GAS_R507 = 137,
        [EvoGasMQ(e_EvoGasMQ.R509A)]
        REFRIGERANT_GAS_R509A = 138,
        [EvoGasMQ(e_EvoGasMQ.R510A)]
        REFRIGERANT_GAS_R510A = 139,
        REFRIGERANT_GAS_R511A = 140,
        [EvoGasMQ(e_EvoGasMQ.R512A)]
        REFRIGERANT_GAS_R512A = 141,
        [EvoGasMQ(e_EvoGasMQ.R513A)]
        REFRIGERANT_GAS_R513A = 142,
        REFRIGERANT_GAS_R515A = 143,
        REFRIGERANT_GAS_R601 = 144,
        REFRIGERANT_GAS_R717 = 145,
        REFRIGERANT_GAS_R744A = 146,
        
        /// <summary>
        /// Takes the next implicit value, 147, one past the last gas. It serves as the member count
        /// and upper bound for e_EvoGas. It must stay last so the count updates itself when a gas
        /// is appended.
        /// </summary>
        REFRIGERANT_GAS_COUNT
    }

    /// <summary>
    /// A second byte numbering covering 100 gases, 0 to 99. Its values run roughly in name order,
    /// unlike e_EvoGas. It has no none or count member, so 0 is a real gas here. The attribute
    /// arguments above are its only shown link to e_EvoGas.
    /// </summary>
    public enum e_EvoGasMQ : byte
    {
        /// <summary>
        /// Zero is the gas R12 in this numbering. The matching e_EvoGas member,
        /// REFRIGERANT_GAS_R12, is 13. The contrast shows how far the two codes diverge.
        /// </summary>
        R12 = 0,
        R1234yf = 1,
        R1234ze = 2,
        R123 = 3,
        R125 = 4,
        R134a = 5,
        R143A = 6,
        R152a = 7,
        R22 = 8,
        R227ea = 9,
        R23 = 10,
        R245fa = 11,
        R290 = 12,
        R32 = 13,
        R401A = 14,
        R401B = 15,
        R401C = 16,
        R402A = 17,
        R402B = 18,
        R403A = 19,
        R403B = 20,
        R404A = 21,
        R405A = 22,
        R406A = 23,
        R407A = 24,
        R407B = 25,
        R407C = 26,
        R407D = 27,
        R407E = 28,
        R407F = 29,
        R407H = 30,
        R408A = 31,
        R409A = 32,
        R409B = 33,
        R410A = 34,
        R410B = 35,
        R411A = 36,
        R411B = 37,
        R412A = 38,
        R413A = 39,
        R414A = 40,
        R414B = 41,
        R415A = 42,
        R415B = 43,
        R416A = 44,
        R417A = 45,
        R417C = 46,
        R418A = 47,
        R419A = 48,
        R420A = 49,
        R421A = 50,
        R421B = 51,
        R422A = 52,
        R422B = 53,
        R422C = 54,
        R422D = 55,
        R423A = 56,
        R424A = 57,
        R425A = 58,
        R426A = 59,
        R427A = 60,
        R428A = 61,
        R429A = 62,
        R430A = 63,
        R431A = 64,
        R432A = 65,
        R433A = 66,
        R434A = 67,
        R435A = 68,
        R436A = 69,
        R436B = 70,
        R437A = 71,
        R438A = 72,
        R441A = 73,
        R442A = 74,
        R443A = 75,
        R444A = 76,
        R448A = 77,
        R449A = 78,
        R450A = 79,
        R452A = 80,
        R453A = 81,
        R454B = 82,
        R458A = 83,
        R500 = 84,
        R501 = 85,
        R502 = 86,
        R503 = 87,
        R504 = 88,
        R507A = 89,
        R508A = 90,
        R508B = 91,
        R509A = 92,
        R510A = 93,
        R512A = 94,
        R513A = 95,
        R600 = 96,
        R600a = 97,
        R718 = 98,
        R744 = 99,
    };
}
