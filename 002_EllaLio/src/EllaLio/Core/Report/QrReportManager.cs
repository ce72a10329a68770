/*
 * Builds report data for a QR-code report: a fixed header of customer, boiler and operator
 * details, and a data table taken from the parsed QR text. GetReportData is the only working entry
 * point. The record-based BindReportData override throws NotSupportedException, so this manager
 * can't build reports from analyzer memory records. Each header row holds a tag, a localized label
 * and a value, and a blank value is shown as "---".
 */
using sw.j1grpc;
using System;
using System.Collections.Generic;
using System.Linq;
using MITEVEX.Lang.Core;
using EllaLio.Core.K1.Data.Analyzer;
using EllaLio.Core.Data.Analyzer;

namespace EllaLio.Core.Report {
  public class QrReportManager : ReportManager {

    /// <summary>
    /// c'tor
    /// </summary>
    /// <param name="dealer">the DEALER_ENUM if available, null otherwise</param>
    internal QrReportManager(DEALER_ENUM? dealer) : base(dealer, e_AnalyzerType.UNKNOWN) {
      // Pairs the manager with the QR strings manager, whose per-measure methods nearly all throw;
      // here the rows come from the QR text instead.
      reportStringsManager = new QrReportStringsManager(dealer);
    }

    public ReportData GetReportData(string siteName, string name, string surname, string address, string phone, string email,
      string boilerName, string boilerAddress, string boilerPhone,
      string operatorName, string operatorAddress, string operatorPhone, string operatorEmail,
      string qrRaw) {
      QrReport qr = new QrReport(qrRaw);
      // The culture name is taken from the current language setting, and family is a member of the
      // base class.
      var reportData = new ReportData(LanguageManager.Instance.Culture.Name, true, family);
      // The code below fills 13 header rows (6 system, 3 boiler, 4 operator), so
      // QR_HEADER_ROWS_LENGTH must be at least 13 or a write throws IndexOutOfRangeException.
      int numRows = ReportData.QR_HEADER_ROWS_LENGTH;
      int rowCounter = 0;
      // Three columns per row: tag, localized label, value.
      reportData.HeaderMatrix = new string[numRows, 3];

      // System
      reportData.HeaderMatrix[rowCounter, 0] = ReportStringsManager.TAG_LOCATION;
      reportData.HeaderMatrix[rowCounter, 1] = LanguageManager.Instance[LanguageString.LOCATION] ;
      // The increment sits on the value write, the last of the row's three cells, so the next row
      // starts only after tag and label are set.
      reportData.HeaderMatrix[rowCounter++, 2] = GetNotEmptyField(siteName);
      reportData.HeaderMatrix[rowCounter, 0] = ReportStringsManager.TAG_NAME;
      reportData.HeaderMatrix[rowCounter, 1] = LanguageManager.Instance[LanguageString.NAME] ;
      reportData.HeaderMatrix[rowCounter++, 2] = GetNotEmptyField(name);
      reportData.HeaderMatrix[rowCounter, 0] = ReportStringsManager.TAG_SURNAME;
      reportData.HeaderMatrix[rowCounter, 1] = LanguageManager.Instance[LanguageString.RAGIONE_SOCIALE] ;
      reportData.HeaderMatrix[rowCounter++, 2] = GetNotEmptyField(surname);
      reportData.HeaderMatrix[rowCounter, 0] = ReportStringsManager.TAG_ADDRESS;
      reportData.HeaderMatrix[rowCounter, 1] = LanguageManager.Instance[LanguageString.ADDRESS] ;
      reportData.HeaderMatrix[rowCounter++, 2] = GetNotEmptyField(address);
      reportData.HeaderMatrix[rowCounter, 0] = ReportStringsManager.TAG_PHONE;
      reportData.HeaderMatrix[rowCounter, 1] = LanguageManager.Instance[LanguageString.PHONE] ;
      reportData.HeaderMatrix[rowCounter++, 2] = GetNotEmptyField(phone);
      reportData.HeaderMatrix[rowCounter, 0] = ReportStringsManager.TAG_EMAIL;
      reportData.HeaderMatrix[rowCounter, 1] = LanguageManager.Instance[LanguageString.EMAIL] ;
      reportData.HeaderMatrix[rowCounter++, 2] = GetNotEmptyField(email);

      // Boiler
      reportData.HeaderMatrix[rowCounter, 0] = ReportStringsManager.TAG_BURNER;
      // The burner and burner-address labels depend on the dealer, which is passed as a nullable
      // byte and stays null when no dealer is known.
      reportData.HeaderMatrix[rowCounter, 1] = LangConsts.Burner((byte?)dealer);
      reportData.HeaderMatrix[rowCounter++, 2] = GetNotEmptyField(boilerName);
      reportData.HeaderMatrix[rowCounter, 0] = ReportStringsManager.TAG_BURNER_ADDRESS_1;
      reportData.HeaderMatrix[rowCounter, 1] = LangConsts.BurnerAddress((byte?)dealer);
      reportData.HeaderMatrix[rowCounter++, 2] = GetNotEmptyField(boilerAddress);
      reportData.HeaderMatrix[rowCounter, 0] = ReportStringsManager.TAG_BURNER_PHONE;
      reportData.HeaderMatrix[rowCounter, 1] = LanguageManager.Instance[LanguageString.BURNER_PHONE] ;
      reportData.HeaderMatrix[rowCounter++, 2] = GetNotEmptyField(boilerPhone);

      //Operator
      reportData.HeaderMatrix[rowCounter, 0] = ReportStringsManager.TAG_OPERATOR;
      reportData.HeaderMatrix[rowCounter, 1] = LanguageManager.Instance[LanguageString.OPERATOR_NAME] ;
      reportData.HeaderMatrix[rowCounter++, 2] = GetNotEmptyField(operatorName);
      reportData.HeaderMatrix[rowCounter, 0] = ReportStringsManager.TAG_OPERATOR_ADDRESS;
      reportData.HeaderMatrix[rowCounter, 1] = LanguageManager.Instance[LanguageString.INSTALLER_ADDRESS] ;
      reportData.HeaderMatrix[rowCounter++, 2] = GetNotEmptyField(operatorAddress);
      reportData.HeaderMatrix[rowCounter, 0] = ReportStringsManager.TAG_OPERATOR_PHONE;
      reportData.HeaderMatrix[rowCounter, 1] = LanguageManager.Instance[LanguageString.PHONE_TECNICO] ;
      reportData.HeaderMatrix[rowCounter++, 2] = GetNotEmptyField(operatorPhone);
      reportData.HeaderMatrix[rowCounter, 0] = ReportStringsManager.TAG_OPERATOR_EMAIL;
      reportData.HeaderMatrix[rowCounter, 1] = LanguageManager.Instance[LanguageString.EMAIL_TECNICO] ;
      reportData.HeaderMatrix[rowCounter++, 2] = GetNotEmptyField(operatorEmail);

      // QR raw data content
      numRows = qr.Items.Where(item => !string.IsNullOrEmpty(item.Description)).Count();
      // Items with an empty description were left out of the count and are skipped again below, so
      // the matrix has no blank rows; e.g. items A, "", B give 2 rows. rowCounter restarts because
      // it now indexes DataMatrix.
      rowCounter = 0;
      reportData.DataMatrix = new string[numRows, 3];
      foreach (var item in qr.Items) {
        if (string.IsNullOrEmpty(item.Description))
          continue;
        // Value and unit are copied as parsed and do not go through GetNotEmptyField, so an empty
        // value stays empty.
        reportData.DataMatrix[rowCounter, 0] = item.Description;
        reportData.DataMatrix[rowCounter, 1] = item.Value;
        reportData.DataMatrix[rowCounter++, 2] = item.UM;
      }

      return reportData;
    }

    /// <summary>
    /// QR reports can't be built from a memory record; callers must use GetReportData.
    /// </summary>
    protected override ReportData BindReportData(MemorySlotLib record, byte[] analysesList, string model, string serialNum, List<SensorLib> sensors, Configuration5 cfg5,
      FuelLib fuel, byte altitudeMu, ANALYSIS_AVAIL_ENUM fraAnalysisAvailable, bool H2, K1AnalyzerData k1Adata, string notesForRecord = null,
      Dictionary<uint, string> notes1based = null, IEnumerable<AnalysisDataElement> j1MeasList = null) {
      throw new NotSupportedException();
    }
    /// <summary>
    /// Replaces null or empty with "---"; a string of only spaces is kept as it is.
    /// </summary>
    private string GetNotEmptyField(string field) {
      if (string.IsNullOrEmpty(field))
        return "---";
      return field;
    }
  }
}
