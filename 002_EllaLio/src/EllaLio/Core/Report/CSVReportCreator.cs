/*
 * Turns analyzer report records into delimited text files in two layouts. ExportData chooses the
 * layout. MAN mode writes each record as label, unit and value rows, optionally followed by a
 * sample section and a plant-measure section. Depending on the split strategy, it puts all records
 * into one file or gives each record its own file. PC mode appends one record transposed, one
 * matrix column per line, to a file that may already hold earlier lines. WriteCSVToBuilder fills a
 * StringBuilder for MAN output, and WriteCSVToFile or AppendPC then put the text on disk as UTF-8,
 * with every option read from the ReportSettings passed in.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using EllaLio.Core.Data.Analyzer;
using MITEVEX.Lang;
using MITEVEX.Lang.Core;

namespace EllaLio.Core.Report
{
    public class CSVReportCreator : IReportCreator
    {
        //##############################################
        // Singleton
        //##############################################

        public static CSVReportCreator Instance {
            // The instance is created on the first read; the private constructor makes this getter
            // the only way to obtain one.
            get
            {
                if (_Instance == null)
                    _Instance = new CSVReportCreator();
                return _Instance;
            }
        }

        private static CSVReportCreator _Instance;

        private CSVReportCreator() {

        }

        //##############################################

        public List<string> ExportData(List<ReportData> toExport, string fullFilePath, ReportSettings settings, CSV_REPORT_TYPE_FORMAT csvMode, bool notes, string notesValue, List<FuelLib> fuelsForAdE, ANALYSIS_AVAIL_ENUM fraAnalysisAvailable)
        {
            // Collects the paths of files written in MAN mode; the PC branch never adds to it, so
            // a PC export returns an empty list.
            List<string> csvPaths = new List<string>();
            // Any exception from the writers, such as an IO error, is swallowed here, so the
            // caller receives only the paths added before the failure.
            try
            {
                // A null, empty or whitespace path writes nothing and returns the empty list.
                if (!string.IsNullOrWhiteSpace(fullFilePath))
                {
                    switch (csvMode)
                    {
                        case CSV_REPORT_TYPE_FORMAT.MAN:
                            // AUTOMATIC merges all records into one file; SWITCH_MEMORY and any
                            // other value give one file per record.
                            switch (settings.FileSplitStrategy)
                            {
                                case AnalyzerReportFileCreationType.AUTOMATIC:
                                    WriteMANCSV(toExport, fullFilePath, settings, ref csvPaths);
                                    break;
                                case AnalyzerReportFileCreationType.SWITCH_MEMORY:
                                default:
                                    WriteMultipleMANCSV(toExport, fullFilePath, settings, fraAnalysisAvailable, ref csvPaths);
                                    break;
                            }
                            break;
                        case CSV_REPORT_TYPE_FORMAT.PC:
                            if (toExport != null)
                            {
                                // PC output is produced only for exactly one record; an empty list
                                // or several records write nothing.
                                if (toExport.Count == 1)
                                {
                                    // Appends rather than overwrites, so repeated calls with the
                                    // same path add their lines to one growing file.
                                    AppendPC(fullFilePath, WritePCCSVToBuilder(toExport[0], settings, notes, notesValue));
                                }
                            }
                            break;
                    }
                }
            }
            catch (Exception)
            {

            }
            return csvPaths;
        }
        //##############################################

        private void WriteMANCSV(List<ReportData> toExport, string fullFilePath, ReportSettings settings, ref List<string> csvPaths)
        {
            // Writes every record into one file and adds that single path to csvPaths; a null or
            // empty list writes nothing.
            if (toExport != null)
            {
                if (toExport.Count > 0)
                {
                    if (string.IsNullOrEmpty(fullFilePath))
                        return;
                    // Only the first record is used for naming the file.
                    MemorySlotLib mem = toExport[0].RecFirst;
                    StringBuilder sb = new StringBuilder();

                    // With timestamps on, a single record prefixes the file name with its own
                    // recording time as yyyyMMdd_HHmmss and an underscore, while several records
                    // use the current clock time; rep.csv stays in its folder and becomes that
                    // stamp followed by _rep.csv. A single record whose RecFirst is null keeps the
                    // plain name.
                    if (settings.ReportAnalyzerTimestamp)
                    {
                        if (toExport.Count == 1)
                        {
                            if (mem != null)
                            {
                                fullFilePath = Path.Combine(Path.GetDirectoryName(fullFilePath), mem.Datetime.ToString("yyyyMMdd_HHmmss") + "_" + Path.GetFileName(fullFilePath));
                            }
                        }
                        else if (toExport.Count > 1)
                        {
                            fullFilePath = Path.Combine(Path.GetDirectoryName(fullFilePath), DateTime.Now.ToString("yyyyMMdd_HHmmss") + "_" + Path.GetFileName(fullFilePath));
                        }
                    }

                    foreach (var toSave in toExport)
                    {
                        WriteCSVToBuilder(toSave, sb, settings);
                        // The reference comparison with the last element places three blank lines
                        // between records and none after the final one.
                        if (toExport.Count > 1 && toSave != toExport[toExport.Count - 1])
                        {
                            sb.AppendLine();
                            sb.AppendLine();
                            sb.AppendLine();
                        }
                    }
                    // WriteCSVToFile replaces any existing file at this path.
                    WriteCSVToFile(fullFilePath, sb);
                    csvPaths.Add(fullFilePath);
                }
            }
        }

        /// <summary>
        /// Writes each record to its own file and records every written path; records lacking a
        /// header or data matrix are skipped. Names are always rebuilt from fullPath, the untouched
        /// original, so suffixes never pile up from one record to the next.
        /// </summary>
        private void WriteMultipleMANCSV(List<ReportData> toExport, string fullFilePath, ReportSettings settings, ANALYSIS_AVAIL_ENUM fraAnalysisAvailable, ref List<string> csvPaths)
        {
            string fullPath = fullFilePath;
            if (toExport != null)
            {
                if (toExport.Count > 0)
                {
                    if (!string.IsNullOrEmpty(fullFilePath))
                    {
                        foreach (var toSave in toExport)
                        {
                            MemorySlotLib mem = toSave.RecFirst;
                            if (toSave.HeaderMatrix != null && toSave.DataMatrix != null)
                            {
                                StringBuilder sb = new StringBuilder();
                                WriteCSVToBuilder(toSave, sb, settings);
                                // Counts the value columns after the unit column; a result of 1
                                // means the record has a single value column.
                                int maxSchemaLimit = toSave.DataMatrix.GetLength(1) - (ReportData.MU_COLUMN_INDEX + 1);

                                string fixAdESingle = "";
                                if (mem != null)
                                {
                                    // Several records without timestamps get the base name plus
                                    // _Record and the record number: rep.csv for record 3 becomes
                                    // rep_Record3.csv. It becomes rep_Record3_Shot5.csv when
                                    // IsAdERecord holds, there is one value column and its
                                    // number-row cell reads 5.
                                    if (toExport.Count > 1 && !settings.ReportAnalyzerTimestamp)
                                    {
                                        if (MemorySlotLib.IsAdERecord(fraAnalysisAvailable, mem.Samples) && maxSchemaLimit == 1)
                                            fixAdESingle = "_Shot" + toSave.DataMatrix[ReportData.DATA_NUMBER_ROW_INDEX, ReportData.MU_COLUMN_INDEX + 1];
                                        fullFilePath = Path.Combine(Path.GetDirectoryName(fullPath), Path.GetFileNameWithoutExtension(fullPath) + "_Record" + mem.Number + fixAdESingle + Path.GetExtension(fullPath));
                                    }
                                    else if (settings.ReportAnalyzerTimestamp)
                                    {
                                        // With timestamps the name is the record time as
                                        // yyyyMMdd_HHmmss, an underscore, then, in the same
                                        // single-column case, the number-row cell and _Shot, then
                                        // the original name, so it ends in _5_Shotrep.csv.
                                        if (MemorySlotLib.IsAdERecord(fraAnalysisAvailable, mem.Samples) && maxSchemaLimit == 1)
                                            fixAdESingle = toSave.DataMatrix[ReportData.DATA_NUMBER_ROW_INDEX, ReportData.MU_COLUMN_INDEX + 1] + "_Shot";
                                        fullFilePath = Path.Combine(Path.GetDirectoryName(fullPath), mem.Datetime.ToString("yyyyMMdd_HHmmss") + "_" + fixAdESingle + Path.GetFileName(fullPath));
                                    }
                                }
                                // When neither branch applies, as for one record without
                                // timestamps, the file is written under fullFilePath as received.
                                WriteCSVToFile(fullFilePath, sb);
                                csvPaths.Add(fullFilePath);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Funzione che compone una stringa per un report, partendo dalla classe interna ReportData.
        /// </summary>
        private void WriteCSVToBuilder(ReportData toExport, StringBuilder sb, ReportSettings settings)
        {
            // Appends up to three sections to sb: header rows, the sample matrix and plant
            // measures, each switched by its own setting. A null record, header matrix, data
            // matrix or builder adds nothing.
            if (toExport != null)
            {
                if (toExport.HeaderMatrix != null)
                {
                    if (toExport.DataMatrix != null && sb != null)
                    {
                        var separator = settings.ReportDataSeparator;
                        string csvRow;
                        for (int i = 0; i < toExport.HeaderMatrix.GetLength(0); i++)
                        {
                            // Rows up to and including HEADER_SERIAL_NUMBER_ROW_INDEX follow the
                            // analyzer-data setting and later rows the plant-data setting; &&
                            // binds tighter than ||, so each row is tested against one flag only.
                            if (settings.ReportAnalyzerExportAnalyzerData && i <= ReportData.HEADER_SERIAL_NUMBER_ROW_INDEX
                                || settings.ReportAnalyzerExportPlantData && i > ReportData.HEADER_SERIAL_NUMBER_ROW_INDEX)
                            {
                                csvRow = "";
                                // Each header row becomes label, unit and value fields, each
                                // followed by the separator, with an empty label or unit kept as
                                // an empty field so the columns line up. With ';' a row T, °C, 20
                                // gives T;°C;20; and a row without unit gives T;;20;
                                if (!string.IsNullOrEmpty(toExport.HeaderMatrix[i, ReportData.LABEL_COLUMN_INDEX]))
                                {
                                    csvRow += toExport.HeaderMatrix[i, ReportData.LABEL_COLUMN_INDEX] + separator;
                                }
                                else
                                    csvRow += separator;
                                if (!string.IsNullOrEmpty(toExport.HeaderMatrix[i, ReportData.MU_COLUMN_INDEX]))
                                    csvRow += toExport.HeaderMatrix[i, ReportData.MU_COLUMN_INDEX] + separator + toExport.HeaderMatrix[i, ReportData.MU_COLUMN_INDEX + 1] + separator;
                                else
                                    csvRow += separator + toExport.HeaderMatrix[i, ReportData.MU_COLUMN_INDEX + 1] + separator;
                                sb.AppendLine(csvRow);
                            }
                        }

                        // Samples are written only when the data matrix has at least one column
                        // beyond the unit column.
                        if (settings.ReportAnalyzerExportSamples && toExport.DataMatrix.GetLength(1) > ReportData.MU_COLUMN_INDEX + 1)
                        {
                            // The two blank lines depend on the settings, not on whether the
                            // header section actually produced rows.
                            if (settings.ReportAnalyzerExportAnalyzerData || settings.ReportAnalyzerExportPlantData)
                            {
                                sb.AppendLine();
                                sb.AppendLine();
                            }
                            for (int i = 0; i < toExport.DataMatrix.GetLength(0); i++)
                            {
                                csvRow = "";
                                // Every cell from the label column to the last column is written
                                // with a trailing separator, empty cells included.
                                for (int j = ReportData.LABEL_COLUMN_INDEX; j < toExport.DataMatrix.GetLength(1); j++)
                                {
                                    csvRow += toExport.DataMatrix[i, j] + separator;
                                }
                                sb.AppendLine(csvRow);
                            }
                        }

                        if (settings.ReportAnalyzerExportPlantMeasures && toExport.PlantMeasures != null)
                        {
                            if (toExport.PlantMeasures.Count > 0)
                            {
                                if (settings.ReportAnalyzerExportAnalyzerData || settings.ReportAnalyzerExportPlantData || settings.ReportAnalyzerExportSamples)
                                {
                                    sb.AppendLine();
                                    sb.AppendLine();
                                }
                                foreach (var plantMeasure in toExport.PlantMeasures)
                                {
                                    for (int i = 0; i < plantMeasure.GetLength(0); i++)
                                    {
                                        csvRow = "";
                                        // Plant-measure rows with an empty label are dropped; the
                                        // others use the same label, unit and value layout as the
                                        // header rows.
                                        if (!string.IsNullOrEmpty(plantMeasure[i, ReportData.LABEL_COLUMN_INDEX]))
                                        {
                                            csvRow += plantMeasure[i, ReportData.LABEL_COLUMN_INDEX] + separator;
                                            if (!string.IsNullOrEmpty(plantMeasure[i, ReportData.MU_COLUMN_INDEX]))
                                                csvRow += plantMeasure[i, ReportData.MU_COLUMN_INDEX] + separator + plantMeasure[i, ReportData.MU_COLUMN_INDEX + 1] + separator;
                                            else
                                                csvRow += separator + plantMeasure[i, ReportData.MU_COLUMN_INDEX + 1] + separator;
                                            sb.AppendLine(csvRow);
                                        }
                                    }
                                    // One blank line separates consecutive measure blocks, placed
                                    // by reference comparison with the last block.
                                    if (plantMeasure != toExport.PlantMeasures[toExport.PlantMeasures.Count - 1])
                                        sb.AppendLine();
                                }
                            }
                        }
                    }
                }
            }
        }

        private void WriteCSVToFile(string outFilePath, StringBuilder sb)
        {
            // An empty path or a null builder writes nothing.
            if (string.IsNullOrEmpty(outFilePath))
                return;
            if (sb != null)
            {
                // A failed delete is ignored; WriteAllText then creates or overwrites the file
                // anyway, and its own exceptions reach the catch in ExportData.
                if (File.Exists(outFilePath))
                {
                    try { File.Delete(outFilePath); }
                    catch { }
                }
                File.WriteAllText(outFilePath, sb.ToString(), Encoding.UTF8);
                return;
            }
        }

        private void AppendPC(string outFilePath, StringBuilder sb)
        {
            if (string.IsNullOrEmpty(outFilePath))
                return;
            if (sb != null)
            {
                // Unlike WriteCSVToFile, this keeps existing content and adds the text at the end,
                // creating the file if it is absent.
                File.AppendAllText(outFilePath, sb.ToString(), Encoding.UTF8);
                return;
            }
        }

        /// <summary>
        /// Builds the PC layout by transposing the data matrix: each output line is one column i,
        /// starting at the unit column, and each field is one matrix row j. The unit column yields
        /// a header line only when VolatileColumnsNameCSV is set, and every later column yields one
        /// line of values.
        /// </summary>
        private StringBuilder WritePCCSVToBuilder(ReportData toExport, ReportSettings settings, bool notes, string notesValue)
        {
            StringBuilder sb = new StringBuilder();

            string[,] dataMatrix = null;

            if (toExport != null)
                dataMatrix = toExport.DataMatrix;

            // A missing record or matrix returns an empty builder, which AppendPC then appends as
            // nothing.
            if (dataMatrix == null)
                return sb;

            var separator = settings.ReportDataSeparator;
            string csvRow;
            int i = ReportData.MU_COLUMN_INDEX;
            while (i < toExport.DataMatrix.GetLength(1))
            {
                csvRow = "";
                for (int j = 0; j < toExport.DataMatrix.GetLength(0); j++)
                {
                    if (i != ReportData.MU_COLUMN_INDEX)
                    {
                        // The date row and the row after it are merged into one field joined by ':
                        // ', and j skips past the second row; when the date row is the last row it
                        // is written alone.
                        if (j == ReportData.DATA_DATE_ROW_INDEX && toExport.DataMatrix.GetLength(0) > j + 1)
                        {
                            csvRow += toExport.DataMatrix[j, i] + ": ";
                            j++;
                            csvRow += toExport.DataMatrix[j, i] + separator;
                        }
                        else
                            csvRow += toExport.DataMatrix[j, i] + separator;
                        continue;
                    }

                    // In the unit column with header names disabled, every field is skipped, so
                    // the line stays empty.
                    if (!settings.VolatileColumnsNameCSV)
                        continue;

                    // A header field is the label, the translated string at index 465 and the unit
                    // when a unit is present, otherwise the bare label; the date row and the next
                    // row are merged as in value lines.
                    if (!string.IsNullOrEmpty(toExport.DataMatrix[j, i]))
                    {
                        csvRow += toExport.DataMatrix[j, ReportData.LABEL_COLUMN_INDEX] + LanguageManager.Instance[465] + toExport.DataMatrix[j, i] + separator;
                    }
                    else
                    {
                        if (j == ReportData.DATA_DATE_ROW_INDEX && toExport.DataMatrix.GetLength(0) > j + 1)
                        {
                            csvRow += toExport.DataMatrix[j, ReportData.LABEL_COLUMN_INDEX] + ": ";
                            j++;
                            csvRow += toExport.DataMatrix[j, ReportData.LABEL_COLUMN_INDEX] + separator;
                        }
                        else
                            csvRow += toExport.DataMatrix[j, ReportData.LABEL_COLUMN_INDEX] + separator;
                    }
                }
                // The notes column gets the translated string as its header and notesValue on each
                // value line; with the header line disabled nothing is added, so that line stays
                // empty.
                if (notes)
                {
                    if (i == ReportData.MU_COLUMN_INDEX && settings.VolatileColumnsNameCSV)
                        csvRow += LanguageManager.Instance[465] + separator;
                    else if (i != ReportData.MU_COLUMN_INDEX)
                        csvRow += notesValue + separator;
                }

                // The suppressed header line is empty and is not written, so an appended file gets
                // a header only on the calls that enable VolatileColumnsNameCSV.
                if (!string.IsNullOrEmpty(csvRow))
                {
                    sb.AppendLine(csvRow);
                }

                i++;
            }
            return sb;
        }
    }
}
