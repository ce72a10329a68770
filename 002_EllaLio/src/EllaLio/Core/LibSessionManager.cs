/*
 * Runs one export session with an analyzer over a virtual COM link and returns the outcome as an
 * integer ExitCode. ExportFile and ExportMemory connect through LibCommunicationManager and start
 * a worker thread that sends a stop-execution command; when that is answered, a system-info
 * command follows. The product code in the system-info reply picks the analyzer-specific session
 * manager, which carries out the XML export and reports back through callbacks. Meanwhile the
 * public methods block, polling the shared mExitCode field until a callback or the stop-command
 * timeout moves it off Undefined. Their finally blocks then stop the link and clear the
 * per-session fields and the shared analyzer data.
 */
using EllaLio.Core.Communication;
using EllaLio.Core.Data.Analyzer;
using EllaLio.Core.Data.Models;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;

namespace EllaLio.Core
{
    using K0Analyzer = EllaLio.Core.K0.Data.Analyzer;
    using K1Analyzer = EllaLio.Core.K1.Data.Analyzer;
    using K2Analyzer = EllaLio.Core.K2.Data.Analyzer;
    using K6Analyzer = EllaLio.Core.K6.Data.Analyzer;
    using MITEVEX.VCom;
    using MITEVEX.Lang.Core;
    using MITEVEX.Utility.Core;

    /// <summary>
    /// The session fields below are shared between the calling thread and the worker and callback
    /// threads, so one instance should run one export at a time.
    /// </summary>
    public class LibSessionManager
    {
        #region PUBLIC STATIC CONSTANTSe PROPRIETIES

        public static readonly int NODE_SIZE = 1024;
        /// <summary>
        /// SendStopCommand sleeps this many milliseconds after queuing the stop command; if no
        /// reply has arrived by then, it declares COMPortTimeout.
        /// </summary>
        private static readonly int SESSION_START_TIMEOUT = 7500;

        #endregion PUBLIC STATIC CONSTANTS e PROPRIETIES

        #region ENUMERATIONS

        /// <summary>
        /// The public methods cast these members to int, so each value is its position in the list:
        /// Success is 0, GenericError 14, Undefined 15, ProtocolFailure 18 and OperationCancelled
        /// 19. Inserting a member anywhere but the end changes every later number that callers
        /// receive.
        /// </summary>
        public enum ExitCode
        {
            /// <summary>
            /// L’operazione è andata a buon fine
            /// </summary>
            Success,

            /// <summary>
            /// Porta COM errata o assente
            /// </summary>
            COMPortInvalid,

            /// <summary>
            /// Impossibile aprire la porta COM per altre ragioni
            /// </summary>
            COMPortError,

            /// <summary>
            /// Non sono riuscito a connettermi allo strumento sulla porta indicata
            /// </summary>
            COMPortConnectionError,

            /// <summary>
            /// Lo strumento ha smesso di rispondere durante la comunicazione
            /// </summary>
            COMPortTimeout,

            /// <summary>
            /// La versione dei comandi che comunica lo strumento non è reggistrata in libreria
            /// </summary>
            ProtocolVersionError,

            /// <summary>
            /// La versione della struttura dati che comunica lo strumento non è reggistrata in libreria
            /// </summary>
            DataStructsVersionError,

            /// <summary>
            /// Errore durante l’interpretazione di una struttura dati
            /// </summary>
            DataStructsError,

            /// <summary>
            /// Si è tentato di poter esportare un memoria con un formato errato
            /// </summary>
            BadFormattedMemory,

            /// <summary>
            /// Si è tentato di caricare un memoria non in range, non presente sullo strumento
            /// </summary>
            MemoryOutOfRange,

            /// <summary>
            /// Non si è trovato nessuna analisi su una memoria da esportare
            /// </summary>
            NoAnalysisFound,

            /// <summary>
            /// Non è possibile salvare il file in quanto già presente nel path indicato 
            /// </summary>
            FileAlreadyExists,

            /// <summary>
            /// Detto che c’è un file nella directory ne faccio l’overwrite, ma non è andata a buon fine la scrittura
            /// </summary>
            ErrorOnSavingFile,

            /// <summary>
            /// Non è possibile esportare le proprietà in file xml, è probabilmente esistente il folder di destinazione
            /// </summary>
            ErrorOnExportingFile,

            /// <summary>
            /// Altri errori generici non previsti
            /// </summary>
            GenericError,

            /// <summary>
            /// Stato indefinito
            /// </summary>
            Undefined,

            /// <summary>
            /// Il produttore dello strumento non corrisponde a quello della libreria compilata
            /// </summary>
            DataStructsManufacturerMismatch,

            /// <summary>
            /// Il commerciante del tool non corrisponde a quello con cui la libreria è stata compilata
            /// </summary>
            DataStructsDealerMismatch,

            /// <summary>
            /// Il protocollo ha riscontrato un errore nelle comunicazioni o nel parsing dei dati
            /// </summary>
            ProtocolFailure,

            /// <summary>
            /// L'operazione è stata annullata dall'utente
            /// </summary>
            OperationCancelled,
            /// <summary>
            /// An alias rather than a new member, so it shares value 17 with
            /// DataStructsDealerMismatch and does not shift any number.
            /// </summary>
            InvalidDealer = DataStructsDealerMismatch
        }

        #endregion ENUMERATIONS

        #region CLASS VARIABLES

        /// <summary>
        /// Created once in the constructor and reused for every session; each export ends by
        /// stopping it with the virtual COM disconnected.
        /// </summary>
        private readonly LibCommunicationManager lcom;

        /// <summary>
        /// Undefined means the session is still running: the wait loops spin on it, and the first
        /// callback or timeout that assigns another value ends the wait.
        /// </summary>
        private ExitCode mExitCode;

        /// <summary>
        /// This value is passed unchanged to the analyzer session manager; ExportMemory always sets
        /// it to an empty string.
        /// </summary>
        private string mFilenamewXml;
        /// <summary>
        /// Progress sink supplied by ExportMemory; it is null during ExportFile, so
        /// CBKprogressReport then forwards nothing.
        /// </summary>
        private Action<string> mReportProgress;

        /// <summary>
        /// Null means no numeric memory was requested; a non-null value is the parsed argument cast
        /// to ushort.
        /// </summary>
        private ushort? mMemoryIndex;
        /// <summary>
        /// Set true just before the worker thread starts and cleared by the stop-command reply, so
        /// SendStopCommand can tell after its sleep whether an answer came.
        /// </summary>
        private bool stopExecution;
        /// <summary>
        /// Holds the most recent stop request, so a sleeping SendStopCommand can tell whether a
        /// newer session has replaced its own.
        /// </summary>
        private Request stopRequest;
        /// <summary>
        /// The system-info reply with the protocol header removed, the bytes from which the version
        /// structure is built.
        /// </summary>
        private byte[] receivedVComVersionSystemT;

        /// <summary>
        /// Set only when the memory argument is exactly "live", and reset to false at the start and
        /// end of every export.
        /// </summary>
        bool mExportMemoryIfNotExported;

        #endregion CLASS VARIABLES

        #region BASIClass LIFE CYCLE (Constructors e Destructors)

        public LibSessionManager(IVCom vcom)
        {
            lcom = new LibCommunicationManager(vcom);
            // Starts as Undefined so that nothing reads as a finished session before an export
            // runs.
            mExitCode = ExitCode.Undefined;
        }

        #endregion BASIClass LIFE CYCLE (Constructors e Destructors)

        #region PUBLIC CLASS INTERFACE

        /// <summary>
        /// Blocks until the session ends; it returns early with COMPortInvalid (1) on an empty
        /// port, or with COMPortConnectionError (3) if the link does not open. The wait has no time
        /// limit of its own and relies on the callbacks or the stop-command timeout to leave
        /// Undefined.
        /// </summary>
        public async Task<int> ExportFile(string comPort, string memoryIndex1based, string filenamewXml)
        {
            try
            {
                // The reset comes first, because the wait loop below ends as soon as this field
                // holds anything else.
                mExitCode = ExitCode.Undefined;

                // Cambio lingua di default
                List<Language> languages = new List<Language>
                {
                    new Language(e_Languages.English),
                    new Language(e_Languages.Italian),
                };
                // Re-initialises the shared language manager on every call, with the first list
                // entry (English) as current and both languages available.
                LanguageManager.Instance.Init(languages[0].ISOCodeComplete, languages);

                if (string.IsNullOrEmpty(comPort))
                {
                    mExitCode = LibSessionManager.ExitCode.COMPortInvalid;
                    return (int)mExitCode;
                }
                else
                {
                    mExportMemoryIfNotExported = false;
                    mFilenamewXml = filenamewXml;
                    // "live" is matched exactly, so "Live" or " live" falls through to the numeric
                    // parse. A value such as "abc" or "-1" sets neither field, leaving the memory
                    // index null.
                    if (memoryIndex1based == "live")
                    {
                        mExportMemoryIfNotExported = true;
                    }
                    else if (!string.IsNullOrEmpty(memoryIndex1based) && int.TryParse(memoryIndex1based, out int mi) && (mi >=0))
                    {
                        // In the default unchecked context a value above 65535 wraps; for example,
                        // 65537 becomes 1.
                        mMemoryIndex = (ushort)mi;
                    }

                    await lcom.Connect(comPort, 3000, 3000, 3, 15000);

                    if (!lcom.IsOpen)
                    {
                        mExitCode = ExitCode.COMPortConnectionError;
                        return (int)mExitCode;
                    }

                    // Returns at once after starting the worker thread, so the loop below is what
                    // makes this method wait for the result.
                    StartSessionExportFile();
                    while (mExitCode == ExitCode.Undefined)
                    {
                        // The thread is blocked here even though the method is async, because the
                        // wait is a synchronous sleep.
                        Thread.Sleep(50);
                    }
                }
            }
            catch (FormatException ex)
            {
                // Each exception type maps to a fixed code, and any other exception becomes
                // GenericError (14).
                mExitCode = ExitCode.BadFormattedMemory;
            }
            catch (UnauthorizedAccessException ex)
            {
                mExitCode = ExitCode.COMPortError;
            }
            catch (IOException ex)
            {
                mExitCode = ExitCode.COMPortConnectionError;
            }
            catch (Exception ex)
            {
                mExitCode = ExitCode.GenericError;
            }
            finally
            {
                // Runs on every path, including the early returns, so the link is always stopped
                // with the virtual COM disconnected.
                lcom.Stop(disconnectVcom: true);

                // Marks the stop-command wait as pending again, and the lines after it clear the
                // session inputs so the next call starts from null and empty values.
                stopExecution = true;
                mExportMemoryIfNotExported = false;
                mFilenamewXml = string.Empty;
                mMemoryIndex = null;

                // Clears the analyzer data that the system-info callback installed, so no later
                // session sees this one's data.
                if (AnalyzerDataProvider.AnalyzerData != null)
                    AnalyzerDataProvider.AnalyzerData.Reset();
            }
            return (int)mExitCode;
        }

        /// <summary>
        /// Like ExportFile, but the timeoutMs value also serves as both connect timeouts and as the
        /// total wait budget, and progress messages go to fileXml. It does not check the port for
        /// empty.
        /// </summary>
        public async Task<int> ExportMemory(string comPort, string memory, 
            Action<string> fileXml, 
            int timeoutMs)
        {
            Stopwatch sw = null;
            try
            {
                mExitCode = ExitCode.Undefined;

                // Cambio lingua di default
                List<Language> languages = new List<Language>
                {
                    new Language(e_Languages.English),
                    new Language(e_Languages.Italian),
                };
                LanguageManager.Instance.Init(languages[0].ISOCodeComplete, languages);

                mExportMemoryIfNotExported = false;
                if (memory == "live")
                {
                    mExportMemoryIfNotExported = true;
                }
                else if (!string.IsNullOrEmpty(memory) && int.TryParse(memory, out int mi) && (mi >= 0))
                {
                    mMemoryIndex = (ushort)mi;
                }
                mFilenamewXml = string.Empty;
                mReportProgress = fileXml;

                debug("Step1: request connect", "");
                // The stopwatch starts before Connect, so connection time counts against
                // timeoutMs. For example, with timeoutMs 8000 and a 3000 ms connect, only about
                // 5000 ms remain for the session.
                sw = Stopwatch.StartNew();
                int cnt = await lcom.Connect(comPort, timeoutMs, timeoutMs, 3, 10000);
                debug("Step1: request connect ends with cnt[" + cnt.ToString(), "");

                if (!lcom.IsOpen)
                {
                    error("Step1: connection refused", null, "");
                    mExitCode = ExitCode.COMPortConnectionError;
                    return (int)mExitCode;
                }
                debug("Step2: Started session", "");

                StartSessionExportFile();
                // Exits either on a status change or when the budget runs out; in the second case
                // the method returns Undefined (15) while the worker thread may still be running.
                while (mExitCode == ExitCode.Undefined && sw.ElapsedMilliseconds < timeoutMs)
                {
                    Thread.Sleep(200);
                }
                debug("Step2: Stopped session", "");

                sw = null;
            }
            catch (FormatException ex)
            {
                mExitCode = ExitCode.BadFormattedMemory;
            }
            catch (UnauthorizedAccessException ex)
            {
                mExitCode = ExitCode.COMPortError;
            }
            catch (IOException ex)
            {
                mExitCode = ExitCode.COMPortConnectionError;
            }
            catch (Exception ex)
            {
                mExitCode = ExitCode.GenericError;
            }
            finally
            {
                // Exit 
                lcom.Stop(disconnectVcom: true);

                // The same cleanup as in ExportFile, plus dropping the progress sink so that later
                // callbacks cannot reach the caller.
                mMemoryIndex = null;
                mExportMemoryIfNotExported = false;
                mFilenamewXml = string.Empty;
                mReportProgress = null;

                stopExecution = true;

                if (AnalyzerDataProvider.AnalyzerData != null)
                    AnalyzerDataProvider.AnalyzerData.Reset();
            }

            return (int)mExitCode;
        }

        #endregion

        #region CALLBACKS FROM LOWER LEVEL

        /// <summary>
        /// A public entry point that lets other code set the session result directly; any value
        /// other than Undefined ends the wait in the export methods.
        /// </summary>
        public void ChangeStatus(ExitCode newStatus)
        {
            debug("" + newStatus.ToString(), "");
            mExitCode = newStatus;
        }

        /// <summary>
        /// All arguments are ignored and the result is always ProtocolFailure (18). The parameter
        /// list matches what Request.ActionFail accepts, which is why this method can be assigned
        /// to it.
        /// </summary>
        public void ProtocolActionFailed(string reason,
            Request callerRequest = null,
            Exception ex = null,
            H2PeriodicStats h2stats = null)
        {
            ChangeStatus(ExitCode.ProtocolFailure);
        }

        #endregion CALLBACKS FROM LOWER LEVEL

        #region PRIVATE CLASS INTERFACE

        private void StartSessionExportFile()
        {
            try
            {
                debug("", "");
                // Arms the timeout check before the thread exists, so a reply that arrives early
                // can never be overwritten by a stale true value.
                stopExecution = true;
                // A dedicated thread is used because SendStopCommand sleeps for
                // SESSION_START_TIMEOUT and must not block the caller's wait loop.
                Thread t = new Thread(RunSessionExportFile);
                t.Start();
            }
            catch (Exception ex)
            {
                error("", ex, "");
                ProtocolActionFailed("" + ex.Message);
            }
        }

        private void RunSessionExportFile()
        {
            SendStopCommand();
        }

        private void SendStopCommand()
        {
            try
            {
                debug("", "");

                Request r = new Request(null, Request.e_SessionPath.Xml);
                r.Command = Commands.STOP_EXECUTION;
                // Writes the operator privilege byte into the command array at its fixed index
                // before the request is queued.
                r.Command[Commands.PRIVILEGES_LEVEL_INDEX] = Commands.OPERATOR; // Set Privileges to Operator in case it's set to Manufacturer
                r.Action = new Request.Callback(CBK_SendStopCommand);
                r.ActionFail = ProtocolActionFailed;

                // The request is recorded before it is queued, so the identity check after the
                // sleep compares against this exact object.
                stopRequest = r;
                lcom.AddRequest(r, false);
                Thread.Sleep(SESSION_START_TIMEOUT);
                // COMPortTimeout (4) is set only if no reply has cleared stopExecution, no newer
                // stop request has replaced this one, and no other status has already been set.
                if (stopExecution && stopRequest == r && mExitCode == ExitCode.Undefined)
                {
                    mExitCode = ExitCode.COMPortTimeout;
                }
            }
            catch (Exception ex)
            {
                error("", ex, "");
                ProtocolActionFailed("" + ex.Message);
            }
        }

        private void CBK_SendStopCommand(byte[] data, object userdata)
        {
            try
            {
                debug("", "");
                // A null payload means no answer, which is reported as ProtocolFailure. A reply
                // clears stopExecution first so that the pending timeout check stays quiet.
                if (data != null)
                {
                    stopExecution = false;
                    SendChangeStatusOperatorCommand();
                }
                else
                {
                    ProtocolActionFailed(Strings.ANSWER_NOT_RECEIVED);
                }
            }
            catch (Exception ex)
            {
                error("", ex, "");
                ProtocolActionFailed("" + ex.Message);
            }
        }

        /// <summary>
        /// Queues the system-info request; the session continues only in its callback.
        /// </summary>
        private void SendChangeStatusOperatorCommand()
        {
            try
            {
                debug("", "");
                Request r = new Request(null, Request.e_SessionPath.Xml);
                r.Command = Commands.SYS_INFO;
                r.Command[Commands.PRIVILEGES_LEVEL_INDEX] = Commands.OPERATOR; // Set Privileges to Operator in case it's set to Manufacturer
                r.Action = new Request.Callback(CBK_SendChangeStatusOperator);
                r.ActionFail = ProtocolActionFailed;
                lcom.AddRequest(r, false);

            }
            catch (Exception ex)
            {
                error("", ex, "");
                ProtocolActionFailed("" + ex.Message);
            }
        }

        private void CBK_SendChangeStatusOperator(byte[] data, object userdata)
        {
            try
            {
                if (data != null)
                {
                    debug("", "");
                    // The reply is assumed to be longer than the header. A shorter one gives a
                    // negative array size, which throws, and the catch below reports it as
                    // ProtocolFailure.
                    receivedVComVersionSystemT = new byte[data.Length - Commands.HEADER_LENGTH];
                    Array.Copy(data, Commands.HEADER_LENGTH, receivedVComVersionSystemT, 0, receivedVComVersionSystemT.Length);
                    VComVersionSystemT vcomVersionSystemT = new VComVersionSystemT(receivedVComVersionSystemT);
                    // The prefixes are tested in the order K0, K2, K6, K1, and the first match
                    // wins, so if two codes share a prefix the earlier branch takes the device.
                    if (vcomVersionSystemT.ProductCodeS.StartsWith(K0Analyzer.K0VComVersionDataT.PRODUCT_CODE))
                    {
                        // The analyzer data sits in a static provider that the export methods
                        // reset in their finally blocks, so it lives only for this session.
                        AnalyzerDataProvider.AnalyzerData = new K0Analyzer.K0AnalyzerData();
                        AnalyzerDataProvider.AnalyzerData.VComVersionSystemT = vcomVersionSystemT; // Must be first deserialized

                        K0Analyzer.K0LibSessionManager l = new K0Analyzer.K0LibSessionManager(this.lcom);
                        // Hands the session state to the matching session manager together with
                        // two callbacks: one for the status, which ends the wait, and one for
                        // progress messages.
                        l.StartSessionXML(
                            CBKChangeStatusFromLib,
                            mMemoryIndex,
                            mFilenamewXml,
                            CBKprogressReport,
                            mExportMemoryIfNotExported);
                    }
                    else if (vcomVersionSystemT.ProductCodeS.StartsWith(K2Analyzer.K2VComVersionDataT.PRODUCT_CODE))
                    {
                        AnalyzerDataProvider.AnalyzerData = new K2Analyzer.K2AnalyzerData();
                        AnalyzerDataProvider.AnalyzerData.VComVersionSystemT = vcomVersionSystemT; // Must be first deserialized

                        K2Analyzer.K2LibSessionManager l = new K2Analyzer.K2LibSessionManager(this.lcom);
                        l.StartSessionXML(
                            CBKChangeStatusFromLib,
                            mMemoryIndex,
                            mFilenamewXml,
                            CBKprogressReport,
                            mExportMemoryIfNotExported);
                    }
                    else if (vcomVersionSystemT.ProductCodeS.StartsWith(K6Analyzer.K6VComVersionDataT.PRODUCT_CODE))
                    {
                        AnalyzerDataProvider.AnalyzerData = new K6Analyzer.K6AnalyzerData();
                        AnalyzerDataProvider.AnalyzerData.VComVersionSystemT = vcomVersionSystemT; // Must be first deserialized

                        K6Analyzer.K6LibSessionManager l = new K6Analyzer.K6LibSessionManager(this.lcom);
                        l.StartSessionXML(
                            CBKChangeStatusFromLib,
                            mMemoryIndex,
                            mFilenamewXml,
                            CBKprogressReport,
                            mExportMemoryIfNotExported);
                    }
                    else if (vcomVersionSystemT.ProductCodeS.StartsWith(K1Analyzer.K1VComVersionDataT.PRODUCT_CODE))
                    {
                        AnalyzerDataProvider.AnalyzerData = new K1Analyzer.K1AnalyzerData();
                        AnalyzerDataProvider.AnalyzerData.VComVersionSystemT = vcomVersionSystemT; // Must be first deserialized

                        K1Analyzer.K1LibSessionManager l = new K1Analyzer.K1LibSessionManager(this.lcom);
                        l.StartSessionXML(
                            CBKChangeStatusFromLib,
                            mMemoryIndex,
                            mFilenamewXml,
                            CBKprogressReport,
                            mExportMemoryIfNotExported);
                    }
                    else
                    {
                        // Unrecognised product codes end the session with ProtocolFailure instead
                        // of an export.
                        ProtocolActionFailed(Strings.ACTUATOR_NOT_SUPPORTED + vcomVersionSystemT.ProductCodeS);
                    }
                }
                else
                {
                    // A null system-info reply ends the session with ProtocolFailure.
                    ProtocolActionFailed("");
                }
            }
            catch (Exception ex)
            {
                error("", ex, "");
                ProtocolActionFailed("" + ex.Message);
            }
        }

        /// <summary>
        /// This callback is passed to the analyzer session manager, and the status it assigns is
        /// what the export methods finally return.
        /// </summary>
        private void CBKChangeStatusFromLib(ExitCode pNewStatus)
        {
            debug("" + pNewStatus.ToString(), "");
            mExitCode = pNewStatus;
        }

        private void CBKprogressReport(string pProgressMessage)
        {
            debug("" + pProgressMessage, "");
            // Does nothing when no sink is set, as during ExportFile.
            mReportProgress?.Invoke(pProgressMessage);
        }

        /// <summary>
        /// Every call in this class passes an empty tag explicitly, so the caller's name is not
        /// filled in and the message is passed to Logger.D as it is.
        /// </summary>
        private void debug(string message, [CallerMemberName] string tag = "LSM|")
        {
            Logger.D(tag + "" + message, "");
        }

        /// <summary>
        /// As with debug, callers here pass an empty tag, so only the message and the optional
        /// exception reach Logger.E.
        /// </summary>
        private void error(string message, Exception ex = null, [CallerMemberName] string tag = "LSM_ERR|")
        {
            Logger.E(tag + "" + message, ex, "");
        }

        #endregion PRIVATE CLASS INTERFACE
    }
}
