using EllaLio.Core.Data.Attributes;
using System;

namespace EllaLio.Core.Data.Models
{
    /// <summary>
    /// Members are numbered by position from 0 (DateTime) to 16 (Notes). Inserting or reordering a
    /// member renumbers every later one, while its DatabaseField value stays attached to the
    /// member. That value is given per member and is not tied to the enum number.
    /// </summary>
    public enum e_DatabaseMappableFields
    {
        /// <summary>
        /// timestamp
        /// </summary>
        [DatabaseField(0)]
        DateTime,

        /// <summary>
        /// string
        /// </summary>
        [DatabaseField(48)]
        OperatorName,

        /// <summary>
        /// string
        /// </summary>
        [DatabaseField(146)]
        OperatorAddress,

        /// <summary>
        /// string
        /// </summary>
        [DatabaseField(48)]
        OperatorPhone,

        /// <summary>
        /// string
        /// </summary>
        [DatabaseField(48)]
        OperatorEmail,

        /// <summary>
        /// string
        /// </summary>
        [DatabaseField(48)]
        ClientNameOrCompany,

        /// <summary>
        /// string
        /// </summary>
        [DatabaseField(48)]
        ClientSurnameOrContact,

        /// <summary>
        /// string
        /// </summary>
        [DatabaseField(146)]
        ClientAddress,

        /// <summary>
        /// string
        /// </summary>
        [DatabaseField(48)]
        ClientPhone,

        /// <summary>
        /// string
        /// </summary>
        [DatabaseField(48)]
        ClientEmail,

        /// <summary>
        /// string
        /// </summary>
        [DatabaseField(48)]
        SiteName,

        /// <summary>
        /// string
        /// </summary>
        [DatabaseField(48)]
        BoilerModel,

        /// <summary>
        /// string
        /// </summary>
        [DatabaseField(146)]
        BoilerAddress,

        /// <summary>
        /// string
        /// </summary>
        [DatabaseField(48)]
        BoilerPhone,

        /// <summary>
        /// string
        /// </summary>
        [DatabaseField(48)]
        AnalyserModel,

        /// <summary>
        /// String
        /// </summary>
        [DatabaseField(48)]
        AnalyserSN,

        /// <summary>
        /// string
        /// </summary>
        [DatabaseField(128)]
        Notes,
    }
}
