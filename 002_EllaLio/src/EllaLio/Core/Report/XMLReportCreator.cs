/*
 * Writes report data to XML files and returns the paths of the files it saved. ExportData chooses
 * a path from the settings' file split strategy: Report puts every ReportData into one file under
 * a records root, and SingleReport writes one file per ReportData under a singlerecords root,
 * named by memory number or timestamp. Both build each record the same way, through AddSections
 * for header rows, AddSamples for the data matrix and XMLReport.AddPlantMeasures, each gated by
 * ReportSettings flags. One instance is created lazily and exposed through Instance.
 */
using EllaLio.Core.Data.Analyzer;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace EllaLio.Core.Report
{
    public class XMLReportCreator : IReportCreator
    {
        /// <summary>
        /// Created on first access; the private constructor makes Instance the only source of an
        /// object.
        /// </summary>
        private static XMLReportCreator _Instance = null;

        public static XMLReportCreator Instance
        {
            get
            {
                if (_Instance == null) { _Instance = new XMLReportCreator(); }
                return _Instance;
            }
        }

        private XMLReportCreator()
        {

        }

        /// <summary>
        /// Returns an empty list when toExport is null or the path is blank. A path is added to the
        /// list only after its save succeeds, because Report and SingleReport catch errors raised
        /// while building or saving.
        /// </summary>
        public List<string> ExportData(List<ReportData> toExport, string fullFilePath, ReportSettings settings,
            CSV_REPORT_TYPE_FORMAT csvMode, bool notes, string notesValue, List<FuelLib> fuelsForAdE, ANALYSIS_AVAIL_ENUM fraAnalysisAvailable)
        {

            List<string> exportedFiles = new List<string>();

            if (toExport != null && !string.IsNullOrWhiteSpace(fullFilePath))
            {
                // ONE_FILE writes all records into one document; any other strategy writes one
                // file per record.
                if (settings.FileSplitStrategy == AnalyzerReportFileCreationType.ONE_FILE)
                {
                    Report(toExport, fullFilePath, settings, ref exportedFiles);
                }
                else
                {
                    SingleReport(toExport, fullFilePath, settings, fraAnalysisAvailable, ref exportedFiles);
                }
            }

            return exportedFiles;
        }


        private void Report(List<ReportData> toExport, string fullFilePath, ReportSettings settings, ref List<string> singleFiles)
        {
            if (toExport != null)
            {
                int totalCount = toExport.Count;
                int i = 0;

                // An empty list produces no file.
                if (!string.IsNullOrEmpty(fullFilePath) && totalCount > i)
                {
                    MemorySlotLib refMem = toExport[0].RecFirst;

                    // With timestamps on, the prefix depends on the record count: one record uses
                    // its first memory slot's date and time, and several records use the current
                    // time. Example: "report.xml" becomes "yyyyMMdd_HHmmss_report.xml" in the same
                    // directory. A single record with no RecFirst keeps its name unchanged.
                    if (settings.ReportAnalyzerTimestamp)
                    {
                        if (toExport.Count == 1)
                        {
                            if (refMem != null)
                            {
                                fullFilePath = Path.Combine(new FileInfo(fullFilePath).Directory.FullName, refMem.Datetime.ToString("yyyyMMdd_HHmmss") + "_" + new FileInfo(fullFilePath).Name);
                            }
                        }
                        else if (toExport.Count > 1)
                        {
                            fullFilePath = Path.Combine(new FileInfo(fullFilePath).Directory.FullName, DateTime.Now.ToString("yyyyMMdd_HHmmss") + "_" + new FileInfo(fullFilePath).Name);
                        }
                    }

                    // Any existing file is removed first; if deletion fails, the error is ignored
                    // and the save below is still attempted.
                    if (File.Exists(fullFilePath))
                    {
                        try
                        {
                            //delete file first
                            File.Delete(fullFilePath);
                        }
                        catch { }
                    }

                    try
                    {
                        XmlDocument xmlDoc = null;
                        //start doc
                        xmlDoc = new XmlDocument();
                        XmlNode docNode = xmlDoc.CreateXmlDeclaration("1.0", "UTF-8", null);
                        xmlDoc.AppendChild(docNode);

                        //create root node
                        XmlNode rootNode = xmlDoc.CreateElement("records");
                        XmlAttribute attRootNode = xmlDoc.CreateAttribute("version");
                        attRootNode.Value = "1.0";
                        rootNode.Attributes.SetNamedItem(attRootNode);

                        xmlDoc.AppendChild(rootNode);

                        //record
                        foreach (ReportData rd in toExport)
                        {
                            // A record element is added only when at least one of the four export
                            // flags is set; otherwise the saved file holds only the empty records
                            // root.
                            if (settings.ReportAnalyzerExportAnalyzerData || settings.ReportAnalyzerExportPlantData
                                || settings.ReportAnalyzerExportSamples || settings.ReportAnalyzerExportPlantMeasures)
                            {
                                XmlNode record = xmlDoc.CreateElement("record");

                                // Inside a record the order is header rows, then the sample block,
                                // then plant measures.
                                AddSections(rd, xmlDoc, record, settings);
                                AddSamples(rd, xmlDoc, record, settings);

                                if (settings.ReportAnalyzerExportPlantMeasures)
                                {
                                    XMLReport.Instance.AddPlantMeasures(rd, xmlDoc, record);
                                }

                                rootNode.AppendChild(record);
                            }
                        }

                        if (xmlDoc != null)
                        {
                            // The path is listed only after Save returns; an exception anywhere in
                            // this block keeps it out of the returned list.
                            xmlDoc.Save(fullFilePath);
                            singleFiles.Add(fullFilePath);
                        }
                    }
                    catch { }
                }
            }
        }

        private void SingleReport(List<ReportData> toExport, string fullFilePath, ReportSettings settings, ANALYSIS_AVAIL_ENUM fraAnalysisAvailable, ref List<string> singleFiles)
        {
            if (toExport != null)
            {
                int totalCount = toExport.Count;
                int i = 0;

                if (totalCount > i && !string.IsNullOrEmpty(fullFilePath))
                {
                    // newName carries over between iterations, so a record whose RecFirst is null
                    // is written under the previous record's name, or under fullFilePath if it is
                    // the first record.
                    string newName = fullFilePath;

                    foreach (ReportData rd in toExport)
                    {
                        MemorySlotLib refMem = rd.RecFirst;
                        // Counts the sample columns, which are the data columns after the unit
                        // column. Example: values in columns MU_COLUMN_INDEX + 1 through
                        // MU_COLUMN_INDEX + 3 give a samplesCount of 3.
                        int samplesCount = rd.DataMatrix.GetLength(1) - (ReportData.MU_COLUMN_INDEX + 1);
                        string frahash = "";

                        if (refMem != null)
                        {
                            // Without timestamps and with several records, the memory number is
                            // appended and the extension becomes .xml, so "report.xml" with Number
                            // 7 gives "report_7.xml". When IsAdERecord is true and there is
                            // exactly one sample, "#" and the value in the data-number row are
                            // appended too, as in "report_7#<number>.xml". A single record without
                            // timestamps keeps fullFilePath.
                            if (toExport.Count > 1 && !settings.ReportAnalyzerTimestamp)
                            {
                                if (MemorySlotLib.IsAdERecord(fraAnalysisAvailable, refMem.Samples) && samplesCount == 1)
                                {
                                    frahash = "#" + rd.DataMatrix[ReportData.DATA_NUMBER_ROW_INDEX, ReportData.MU_COLUMN_INDEX + 1];
                                }

                                newName = Path.Combine(new FileInfo(fullFilePath).Directory.FullName, Path.GetFileNameWithoutExtension(fullFilePath) + "_"
                                                                    + refMem.Number.ToString() + frahash + ".xml");
                            }
                            else if (settings.ReportAnalyzerTimestamp)
                            {
                                // With timestamps, the record's own date and time prefix the
                                // original file name, and for an IsAdERecord record with one
                                // sample the data number followed by "#" sits between them:
                                // "yyyyMMdd_HHmmss_<number>#report.xml".
                                if (MemorySlotLib.IsAdERecord(fraAnalysisAvailable, refMem.Samples) && samplesCount == 1)
                                {
                                    frahash = rd.DataMatrix[ReportData.DATA_NUMBER_ROW_INDEX, ReportData.MU_COLUMN_INDEX + 1] + "#";
                                }

                                newName = Path.Combine(new FileInfo(fullFilePath).Directory.FullName, refMem.Datetime.ToString("yyyyMMdd_HHmmss") + "_"
                                            + frahash + new FileInfo(fullFilePath).Name);
                            }
                        }

                        // Same delete-before-save step as in Report, done for each output file.
                        if (File.Exists(newName))
                        {
                            try
                            {
                                //delete file first
                                File.Delete(newName);
                            }
                            catch { }
                        }

                        try
                        {
                            XmlDocument xmlDoc = null;
                            //start doc
                            xmlDoc = new XmlDocument();
                            XmlNode docNode = xmlDoc.CreateXmlDeclaration("1.0", "UTF-8", null);
                            xmlDoc.AppendChild(docNode);

                            //create root node
                            XmlNode rootNode = xmlDoc.CreateElement("singlerecords");
                            XmlAttribute attRootNode = xmlDoc.CreateAttribute("version");
                            attRootNode.Value = "1.0";
                            rootNode.Attributes.SetNamedItem(attRootNode);

                            xmlDoc.AppendChild(rootNode);

                            if (settings.ReportAnalyzerExportAnalyzerData || settings.ReportAnalyzerExportPlantData
                                || settings.ReportAnalyzerExportSamples || settings.ReportAnalyzerExportPlantMeasures)
                            {
                                //single record
                                XmlNode record = xmlDoc.CreateElement("record");

                                AddSections(rd, xmlDoc, record, settings);
                                AddSamples(rd, xmlDoc, record, settings);
                                if (settings.ReportAnalyzerExportPlantMeasures)
                                {
                                    XMLReport.Instance.AddPlantMeasures(rd, xmlDoc, record);
                                }

                                rootNode.AppendChild(record);
                            }

                            if (xmlDoc != null)
                            {
                                // A failure here or earlier in the block skips only this record's
                                // file; the loop continues with the next record.
                                xmlDoc.Save(newName);
                                singleFiles.Add(newName);
                            }
                        }
                        catch { }
                    }
                }
            }
        }

        private void AddSections(ReportData rd, XmlDocument xmlDoc, XmlNode record, ReportSettings settings)
        {
            string[,] meta = rd.HeaderMatrix;

            // Returns without changes when the document, record or header matrix is null.
            if (xmlDoc == null || record == null || meta == null)
            {
                return;
            }

            for (int row = 0; row < meta.GetLength(0); row++)
            {
                // Rows up to and including HEADER_SERIAL_NUMBER_ROW_INDEX count as analyzer data
                // and the rows after it count as plant data. Each kind is written only when its
                // own flag is on, and each written row becomes one element holding the value from
                // column MU_COLUMN_INDEX + 1.
                bool analyzerRow = settings.ReportAnalyzerExportAnalyzerData && row <= ReportData.HEADER_SERIAL_NUMBER_ROW_INDEX;
                bool plantRow = settings.ReportAnalyzerExportPlantData && row > ReportData.HEADER_SERIAL_NUMBER_ROW_INDEX;

                if (!analyzerRow && !plantRow)
                {
                    continue;
                }

                // A row that throws, such as one whose tag is not a valid XML name, is skipped,
                // and the remaining rows are still added.
                try
                {
                    XmlNode node = XMLReport.Instance.GetNodeData(Data.Utils.Matrix.GetRow(meta, row), ReportData.MU_COLUMN_INDEX + 1, xmlDoc, rd.IsoCodeComplete, false, false);
                    record.AppendChild(node);
                }
                catch { }
            }
        }

        /// <summary>
        /// Writes the data matrix transposed: one data element for each value column after the unit
        /// column, each holding one element per matrix row carrying that column's value. Example: 4
        /// rows with values in 2 columns give a sample node with 2 data nodes of 4 children each.
        /// </summary>
        private void AddSamples(ReportData rd, XmlDocument xmlDoc, XmlNode record, ReportSettings settings)
        {
            if (settings.ReportAnalyzerExportSamples)
            {
                int numsamples = rd.DataMatrix.GetLength(0);

                if (numsamples > 0)
                {
                    //sample
                    string[,] isample = rd.DataMatrix;
                    // When the matrix has no columns after the unit column, the loop below does
                    // not run and an empty sample element is still added.
                    if (xmlDoc != null && record != null && isample != null && isample.GetLength(1) > ReportData.MU_COLUMN_INDEX)
                    {
                        XmlNode samplenode = xmlDoc.CreateElement("sample");


                        int column = ReportData.MU_COLUMN_INDEX + 1;
                        for (; column < isample.GetLength(1); column++)
                        {
                            //data in sample.
                            XmlNode colNode = xmlDoc.CreateElement("data");

                            int row = 0;
                            for (; row < isample.GetLength(0); row++)
                            {
                                try
                                {
                                    // The rows at DATA_DATE_ROW_INDEX and DATA_TIME_ROW_INDEX are
                                    // flagged as date and time. A row that throws is left out of
                                    // this data element only.
                                    XmlNode node = XMLReport.Instance.GetNodeData(Data.Utils.Matrix.GetRow(isample, row), column, xmlDoc, rd.IsoCodeComplete, row == ReportData.DATA_DATE_ROW_INDEX, row == ReportData.DATA_TIME_ROW_INDEX);
                                    colNode.AppendChild(node);
                                }
                                catch { }
                            }

                            samplenode.AppendChild(colNode);
                        }

                        record.AppendChild(samplenode);
                    }
                }
            }
        }
    }
}
