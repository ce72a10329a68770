using EllaLio.Core.Data.Analyzer;
using EllaLio.Core.Data;

namespace EllaLio.Core.Data.Analyzer
{
    public interface IVersionData
    {
        /// <summary>
        /// Validation packet structure
        /// </summary>
        e_VersionDataValidation Validation { get; }

        /// <summary>
        /// Version of the VCom protocol 
        /// </summary>
        string VComProtocolVersion { get; }

        /// <summary>
        /// Version of the records/record structure
        /// </summary>
        byte RecordVersion { get; }

        /// <summary>
        /// Version of the modbus map
        /// </summary>
        byte PlantVersion { get; }

        /// <summary>
        /// Version of the analisys states
        /// </summary>
        byte AnalysisVersion { get; }

        /// <summary>
        /// calculation version
        /// </summary>
        byte CalculationVersion { get; }

        /// <summary>
        /// Original root product family
        /// </summary>
        PRODUCT_FAMILY_ENUM FamilyRoot { get; }

        /// <summary>
        /// Dealer of the root family of the product
        /// </summary>
        DEALER_ENUM Dealer { get; }
    }
}
