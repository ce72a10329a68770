using MITEVEX.Lang;
using MITEVEX.Lang.Core;
using System;
using System.Collections.Generic;

namespace EllaLio.Core.Report
{
    /// <summary>
    /// Settings for the report creation for the complete series of sample
    /// /record data exporting
    /// </summary>
    public class ReportSettings
    {
        private string _bannerFilePath;
        /// <summary>Path of the HTML banner file</summary>
        public string BannerFilePath
        {
            get { return _bannerFilePath; }
            set
            {
                if (_bannerFilePath != value)
                    IsChanged = true;
                _bannerFilePath = value;
            }
        }

        private string _rdSeparator;
        /// <summary>CSV separator</summary>
        public string ReportDataSeparator
        {
            get { return _rdSeparator; }
            set
            {
                if (_rdSeparator != value)
                    IsChanged = true;
                _rdSeparator = value;
            }
        }

        private int _spf;
        /// <summary>Max number of samples in each report</summary>
        public int SamplesPerFile
        {
            get { return _spf; }
            set
            {
                if (_spf != value)
                    IsChanged = true;
                _spf = value;
            }
        }


        private int _tickTimeS;

        /// <summary>Max number of seconds that a report is produced
        /// after starting from the first sample</summary>
        public int TickTimeSeconds
        {
            get { return _tickTimeS; }
            set
            {
                if (_tickTimeS != value)
                    IsChanged = true;
                _tickTimeS = value;
            }
        }

        private DateTime? _startDate;

        /// <summary>Date after which the sample is to be reported</summary>
        public DateTime? StartDate
        {
            get { return _startDate; }
            set
            {
                if (_startDate != value)
                    IsChanged = true;
                _startDate = value;
            }
        }

        private DateTime? _endDate;
        /// <summary>
        /// Date before which the sample is to be reported
        /// </summary>
        public DateTime? EndDate
        {
            get { return _endDate; }
            set
            {
                if (_endDate != value)
                    IsChanged = true;
                _endDate = value;
            }
        }

        private string _company;
        /// <summary>Company name displayed on the report</summary>
        public string Company
        {
            get { return _company; }
            set
            {
                if (_company != value)
                    IsChanged = true;
                _company = value;
            }
        }

        private string _companyAddress1;
        /// <summary>Company address row 1</summary>
        public string CompanyAddress1
        {
            get { return _companyAddress1; }
            set
            {
                if (_companyAddress1 != value)
                    IsChanged = true;
                _companyAddress1 = value;
            }
        }

        private string _companyAddress2;

        /// <summary>Company address row 2</summary>
        public string CompanyAddress2
        {
            get { return _companyAddress2; }
            set
            {
                if (_companyAddress2 != value)
                    IsChanged = true;
                _companyAddress2 = value;
            }
        }

        private string _companyAddress3;

        /// <summary>Company address row 3</summary>
        public string CompanyAddress3
        {
            get { return _companyAddress3; }
            set
            {
                if (_companyAddress3 != value)
                    IsChanged = true;
                _companyAddress3 = value;
            }
        }

        private string _companyPhone;

        /// <summary>Company phone</summary>
        public string CompanyPhone
        {
            get { return _companyPhone; }
            set
            {
                if (_companyPhone != value)
                    IsChanged = true;
                _companyPhone = value;
            }
        }

        private AnalyzerReportFileCreationType _fileSplitStrategy;

        /// <summary>Split strategy</summary>
        public AnalyzerReportFileCreationType FileSplitStrategy
        {
            get { return _fileSplitStrategy; }
            set
            {
                if (_fileSplitStrategy != value)
                    IsChanged = true;
                _fileSplitStrategy = value;
            }
        }

        private bool _reportAnalyzerTimestamp;

        /// <summary>Flag that if it is set to true enables the inclusion 
        /// of the analyzer timestamp in the csv and html files</summary>
        public bool ReportAnalyzerTimestamp
        {
            get { return _reportAnalyzerTimestamp; }
            set
            {
                if (_reportAnalyzerTimestamp != value)
                    IsChanged = true;
                _reportAnalyzerTimestamp = value;
            }
        }

        private bool _reportAnalyzerExportAnalyzerData;

        /// <summary>Flag that if it is set to true enables the inclusion 
        /// of the analyzer data tables in the csv and html files</summary>
        public bool ReportAnalyzerExportAnalyzerData
        {
            get { return _reportAnalyzerExportAnalyzerData; }
            set
            {
                if (_reportAnalyzerExportAnalyzerData != value)
                    IsChanged = true;
                _reportAnalyzerExportAnalyzerData = value;
            }
        }

        private bool _reportAnalyzerExportPlantData;

        /// <summary>Flag that if it is set to true enables the inclusion 
        /// of the plant data tables in the csv and html files</summary>
        public bool ReportAnalyzerExportPlantData
        {
            get { return _reportAnalyzerExportPlantData; }
            set
            {
                if (_reportAnalyzerExportPlantData != value)
                    IsChanged = true;
                _reportAnalyzerExportPlantData = value;
            }
        }

        private bool _reportAnalyzerExportSamples;

        /// <summary>Flag that if it is set to true enables the inclusion 
        /// of the sample data tables in the csv and html files</summary>
        public bool ReportAnalyzerExportSamples
        {
            get { return _reportAnalyzerExportSamples; }
            set
            {
                if (_reportAnalyzerExportSamples != value)
                    IsChanged = true;
                _reportAnalyzerExportSamples = value;
            }
        }

        private bool _reportAnalyzerExportPlantMeasures;

        /// <summary>Flag that if it is set to true enables the inclusion 
        /// of the plant measures tables in the csv and html files</summary>
        public bool ReportAnalyzerExportPlantMeasures
        {
            get { return _reportAnalyzerExportPlantMeasures; }
            set
            {
                if (_reportAnalyzerExportPlantMeasures != value)
                    IsChanged = true;
                _reportAnalyzerExportPlantMeasures = value;
            }
        }

        private bool _isChanged;
        public bool IsChanged
        {
            get { return _isChanged; }
            private set { _isChanged = value; }
        }


        /// <summary>
        /// Defines if columns name are to be filled with volatile names or stable names
        /// </summary>
        public bool VolatileColumnsNameCSV { get; set; }

        /// <summary>
        /// CTOR
        /// </summary>
        /// <param name="bannerFilePath"></param>
        /// <param name="samplesPerFile"></param>
        /// <param name="tickTimeS"></param>
        /// <param name="separator"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <param name="company"></param>
        /// <param name="companyAdd1"></param>
        /// <param name="companyAdd2"></param>
        /// <param name="companyAdd3"></param>
        /// <param name="companyPhone"></param>
        /// <param name="splitStrategy"></param>
        /// <param name="addTimestamp"></param>
        /// <param name="reportAnalyzerExportAnalyzerData"></param>
        /// <param name="reportAnalyzerExportPlantData"></param>
        /// <param name="reportAnalyzerExportSamples"></param>
        /// <param name="reportAnalyzerExportPlantMeasures"></param>
        public ReportSettings(string bannerFilePath, int samplesPerFile,
            int tickTimeS, string separator, DateTime? startDate, DateTime?
            endDate, string company, string companyAdd1, string companyAdd2, string companyAdd3, string companyPhone,
            AnalyzerReportFileCreationType splitStrategy, bool addTimestamp,
            bool reportAnalyzerExportAnalyzerData,
            bool reportAnalyzerExportPlantData, bool reportAnalyzerExportSamples,
            bool reportAnalyzerExportPlantMeasures)
        {
            VolatileColumnsNameCSV = true;
            BannerFilePath = bannerFilePath;

            ReportDataSeparator = separator;
            SamplesPerFile = samplesPerFile;
            TickTimeSeconds = tickTimeS;
            StartDate = startDate;
            EndDate = endDate;
            Company = company;
            CompanyAddress1 = companyAdd1;
            CompanyAddress2 = companyAdd2;
            CompanyAddress3 = companyAdd3;
            CompanyPhone = companyPhone;
            FileSplitStrategy = splitStrategy;
            ReportAnalyzerTimestamp = addTimestamp;
            ReportAnalyzerExportAnalyzerData = reportAnalyzerExportAnalyzerData;
            ReportAnalyzerExportPlantData = reportAnalyzerExportPlantData;
            ReportAnalyzerExportSamples = reportAnalyzerExportSamples;
            ReportAnalyzerExportPlantMeasures = reportAnalyzerExportPlantMeasures;
            IsChanged = false;
        }

        public static List<EnumTrans<AnalyzerReportFileCreationType>>
            FileCreationModes
        {
            get
            {
                return new List<EnumTrans<AnalyzerReportFileCreationType>>()
            {
                new EnumTrans<AnalyzerReportFileCreationType>()
                { Enum = AnalyzerReportFileCreationType.ONE_FILE,
                    Trans = LanguageManager.Instance[799,false] },
                new EnumTrans<AnalyzerReportFileCreationType>()
                { Enum = AnalyzerReportFileCreationType.SEPARATE_FILES,
                    Trans = LanguageManager.Instance[798,false] }
            };
            }
        }
    }
}
