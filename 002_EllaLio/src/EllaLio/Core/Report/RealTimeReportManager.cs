/*
 * Keeps one process-wide realtime CSV writer, chosen by analyzer family, that buffers analyzer
 * responses in a fixed-size queue and periodically appends one of them to a rolling series of
 * files. Init creates or reconfigures the shared Instance, EnqueueRealtimeResponse feeds the
 * queue, and StartCSVWriting and StopCsv switch output on and off. A System.Threading.Timer fires
 * every TickTimeSeconds; only for K2 does its callback write, numbering each sample, choosing a
 * file through GetCSVFilePath and passing one record to CSVReportCreator in PC mode. Instance is
 * null until Init runs and again after Dispose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using MITEVEX.Utility.Core;
using System.IO;
using EllaLio.Core.Data.Analyzer;
using EllaLio.Core.Data.Utils;
using EllaLio.Core.K6.Report;
using EllaLio.Core.K0.Report;
using EllaLio.Core.K1.Report;
using EllaLio.Core.K2.Report;

namespace EllaLio.Core.Report
{
    public abstract class RealTimeReportManager
    {
        /// <summary>
        /// Disposes the timer when the object is finalized, as a fallback to Dispose.
        /// </summary>
        ~RealTimeReportManager()
        {
            _TimerCSVFileWriter?.Dispose();
        }

        private static RealTimeReportManager _Instance;

        public static RealTimeReportManager Instance
        {
            get {
                return _Instance;
            }
            private set
            {
                _Instance = value;
            }
        }

        public abstract e_AnalyzerType Family { get; }

        /// <summary>
        /// Metodo di inizializzazione:
        /// 1. se l'istanza presente è della stessa famiglia ne vengono aggiornate le impostazioni
        /// 2. altrimenti l'istanza presente viene distrutta e ne viene instanziata una nuova a seconda del e_AnalyzerType specificato in aData
        /// </summary>
        public static void Init(ReportSettings settings, int samplesLimitMemory, AnalyzerData aData, bool h2periodic)
        {
            // On the first call Instance is null, so the lifted comparison is false and a new
            // manager is created. With the same family the existing manager keeps its writing
            // state and counters, takes the new data, limit and settings, and Change(0, ...) fires
            // the timer at once and then every period, for example 5000 ms for TickTimeSeconds 5.
            if(aData.Family == Instance?.Family)
            {
                D("RealTimeReportManager - Init", "Aggiornate le impostazioni");
                Instance._AData = aData;
                Instance._QueueRealtimeData.Limit = samplesLimitMemory;
                Instance._ReportSettings = settings;
                Instance._TimerCSVFileWriter.Change(0, settings.TickTimeSeconds * 1000);
            }
            else
            {
                // The old manager is disposed first, which disposes its timer and sets Instance to
                // null; a family without a subclass then throws NotImplementedException and leaves
                // Instance null.
                Instance?.Dispose();

                switch (aData.Family)
                {
                    case e_AnalyzerType.K0:
                        Instance = new K0RealTimeReportManager(settings, samplesLimitMemory, aData);
                        D("RealTimeReportManager - Init", "Creato " + Instance?.ToString());
                        break;
                    case e_AnalyzerType.K2:
                        Instance = new K2RealTimeReportManager(settings, samplesLimitMemory, aData);
                        D("RealTimeReportManager - Init", "Creato " + Instance?.ToString());
                        break;
                    case e_AnalyzerType.K6:
                        Instance = new K6RealTimeReportManager(settings, samplesLimitMemory, aData);
                        D("RealTimeReportManager - Init", "Creato " + Instance?.ToString());
                        break;
                    case e_AnalyzerType.K1:
                        Instance = new K1RealTimeReportManager(settings, samplesLimitMemory, aData);
                        D("RealTimeReportManager - Init", "Creato " + Instance?.ToString());
                        break;
                    default:
                        throw new NotImplementedException("RealTimeReportManager Init. DataType not manager. " + aData.Family.ToString());
                }
            }
            // Runs for both branches; clearing the queue drops responses buffered under the
            // previous configuration.
            Instance.H2Periodic = h2periodic;
            Instance._QueueRealtimeData?.Clear();
        }

        public bool CsvWriting
        {
            get
            {
                return _CsvWriting;
            }
            protected set
            {
                _CsvWriting = value;
            }
        }

        public string CsvReportPath
        {
            get
            {
                return _CsvReportPath;
            }
        }
        

        protected ReportStringsManager reportStringsManager;
        protected ReportSettings _ReportSettings;
        protected ReportManager _ReportManager;
        /// <summary>
        /// Bounded buffer of timestamped responses sized by samplesLimitMemory; the timer reads
        /// only the element returned by Last().
        /// </summary>
        protected FixedSizedQueue<(DateTime timestamp, DataOutput response, string notes)> _QueueRealtimeData;

        /// <summary>
        /// Samples written in the current session; it is incremented before each write, so the
        /// first sample is 1, and it is reset when writing starts and by StopCsv.
        /// </summary>
        protected int _CsvSampleCounter;

        protected AnalyzerData _AData;
        private bool _CsvWriting;
        protected string _CsvReportPath;
        protected string _Notes;
        /// <summary>
        /// When true, the timer ignores the StartDate and EndDate window in the settings.
        /// </summary>
        private bool H2Periodic;

        protected Timer _TimerCSVFileWriter;

        /// <summary>
        /// Index that CorrectFilePath inserts into the file name; it is 0 until the first sample
        /// raises it to 1.
        /// </summary>
        protected int fileCounter = 0;

        /// <summary>
        /// The timer starts at once with due time 0 and a period of TickTimeSeconds * 1000 ms; for
        /// K2 the callback returns early until CsvWriting is set.
        /// </summary>
        protected RealTimeReportManager(ReportSettings settings, int samplesLimitMemory, AnalyzerData aData)
        {
            _AData = aData;
            _ReportSettings = settings;
            _QueueRealtimeData = new FixedSizedQueue<(DateTime timestamp, DataOutput response, string notes)>(samplesLimitMemory);
            _TimerCSVFileWriter = new Timer(OnTimerCSVFileWriter, null, 0, settings.TickTimeSeconds * 1000);
        }

        /// <summary>
        /// Funzione che comanda lo start del csv writing
        /// </summary>
        public bool StartCSVWriting(string csvFullPath, string notes)
        {
            D("StartCSVWriting", "Creato il file " + csvFullPath);
            // The queue is cleared and the path and notes are stored before the path is checked,
            // so a blank path still replaces the stored one and then returns false.
            _QueueRealtimeData?.Clear();
            _CsvReportPath = csvFullPath;
            _Notes = notes;
            if (string.IsNullOrWhiteSpace(_CsvReportPath))
                return false;
            // A call while already writing keeps the counters, so numbering and file rollover
            // carry on under the new path.
            if (CsvWriting)
                return true;

            fileCounter = 0;
            _CsvSampleCounter = 0;
            CsvWriting = true;

            return true;
        }

        /// <summary>
        /// Funzione che comanda lo stop del csv reporting
        /// </summary>
        public void StopCsv()
        {
            fileCounter = _CsvSampleCounter = 0;
            CsvWriting = false;
            D("StopCsv", "Richiesto lo stop del csv");
        }

        /// <summary>
        /// Funzione di dispose dell'intera classe
        /// </summary>
        public void Dispose()
        {
            D("RealTimeReportManager - Dispose", "DISPOSE TIMER");
            _TimerCSVFileWriter.Dispose();
            _QueueRealtimeData?.Clear();
            // Clearing the shared Instance makes the next Init build a new manager even for the
            // same family.
            Instance = null;
        }

        /// <summary>
        /// Inserts an underscore and fileCounter before the extension in the same folder;
        /// logs\rt.csv with fileCounter 2 gives logs\rt_2.csv.
        /// </summary>
        private string CorrectFilePath()
        {
            string fileName = Path.GetFileNameWithoutExtension(_CsvReportPath);

            fileName += "_" + fileCounter.ToString();
            
            fileName += Path.GetExtension(_CsvReportPath);
            
            fileName = Path.Combine(Path.GetDirectoryName(_CsvReportPath), fileName);
            
            return fileName;
        }

        protected string GetCSVFilePath(out bool newFileCreated)
        {
                // A new file starts whenever the sample counter modulo SamplesPerFile is 1: with
                // SamplesPerFile 100, samples 1, 101 and 201 move to files _1, _2 and _3. Any
                // existing file of that name is deleted first, ignoring delete errors, and
                // newFileCreated tells the caller that this sample opens the file.
                int limit = _CsvSampleCounter % _ReportSettings.SamplesPerFile;
                if (limit == 1)
                {
                    fileCounter++;
                    var url = CorrectFilePath();
                    try
                    {
                        if (File.Exists(url))
                            File.Delete(url);
                    }
                    catch { }
                    newFileCreated = true;
                    return url;
                }
                else
                {
                    newFileCreated = false;
                }
            
            return CorrectFilePath();
        }

        /// <summary>
        /// Accoda una risposta realtime con il timestamp corrente e le eventuali note.
        /// </summary>
        /// <param name="dt">Risposta dell'analizzatore da accodare.</param>
        /// <param name="notes">Note associate alla risposta.</param>
        public void EnqueueRealtimeResponse(DataOutput dt, string notes = null)
        {
            _QueueRealtimeData?.Enqueue((DateTime.Now, dt, notes));
        }

        //
        // REAL TIME REPORT
        //
        DateTime lastTSus = new DateTime();

        /// <summary>
        /// Runs on a thread-pool thread each period; any exception is logged and that tick writes
        /// nothing further.
        /// </summary>
        private void OnTimerCSVFileWriter(object _)
        {
            try
            {
                switch (_AData.Family)
                {
                    case e_AnalyzerType.K2:

                        if (CsvWriting == false) {
                            return;
                        }

                        // Without H2Periodic, ticks outside the optional StartDate to EndDate
                        // window write nothing.
                        if (!H2Periodic) {
                            if (_ReportSettings.StartDate != null) { if (DateTime.Now < ((DateTime)_ReportSettings.StartDate)) { return; } }
                            if (_ReportSettings.EndDate != null) { if (DateTime.Now > ((DateTime)_ReportSettings.EndDate)) { return; } }
                        }

                        if (_QueueRealtimeData != null) {
                            var el = _QueueRealtimeData.Last();
                            // An all-default element, or a timestamp equal to the last one written
                            // (kept in lastTSus), ends the tick, so each response is written at
                            // most once even when several ticks see it.
                            if (el.timestamp == default(DateTime) && el.response == null && el.notes == null || el.timestamp == lastTSus) break;
                            // Only the first sample of a session enables the header line in
                            // WritePCCSVToBuilder; this changes the shared settings object itself.
                            if (_CsvSampleCounter > 0) {
                                _ReportSettings.VolatileColumnsNameCSV = false;
                            }
                            else {
                                _ReportSettings.VolatileColumnsNameCSV = true;
                            }

                            lastTSus = el.timestamp;

                            // The counter is incremented before GetCSVFilePath reads it and is
                            // written into the record's number cell, so the lines are numbered 1,
                            // 2, 3 and so on.
                            el.response.PrintReportData.DataMatrix[ReportData.DATA_NUMBER_ROW_INDEX, ReportData.MU_COLUMN_INDEX + 1] = (++_CsvSampleCounter).ToString();

                            string filename = GetCSVFilePath(out var newFileCreated);
                            string notesString = null;
                            // The first line of a new file carries the session notes from
                            // StartCSVWriting; other lines carry the notes queued with their own
                            // response.
                            if (newFileCreated)
                                notesString = _Notes;
                            else
                                notesString = el.notes;

                            List<ReportData> export = new List<ReportData>
                            {
                                el.response.PrintReportData
                            };

                            // PC mode with a single record makes CSVReportCreator append this
                            // sample's lines to filename.
                            CSVReportCreator.Instance.ExportData(export,
                              filename,
                              _ReportSettings,
                              CSV_REPORT_TYPE_FORMAT.PC,
                              true,
                              notesString,
                              _AData.FuelsAll.ToList(),
                              ANALYSIS_AVAIL_ENUM.ANALYSIS_AVAIL_ITA);
                        }

                        break;


                    default:
                        break;
                }
            }
            catch(Exception ex)
            {
                E("RealTimeReportManager", "OnTimerCSVFileWriter", ex);
            }
        }

        /// <summary>
        /// Both helpers log under the tag DEBUG: with the text caller | message, and E also passes
        /// the exception.
        /// </summary>
        protected static void D(string caller, string message)
        {
            Logger.D("DEBUG: ", caller + " | " + message);
        }
        protected static void E(string caller, string message, Exception ex = null)
        {
            Logger.E("DEBUG: ", ex, caller + " | " + message);
        }
    }
}
