using System;
using System.Collections.Generic;
using System.Threading;
using System.Linq;
using System.Threading.Tasks;
using EllaLio.Core.Utils;
using EllaLio.Core.Data.Models;

namespace EllaLio.Core.Communication
{
    /// <summary>  
    /// [1- List of START_RECORDS components that should be downloaded (excluding their length)] Temp flow control uses StartRecords and its components as flow control gate - it is important to distinct ":empty components" when the request is ack or no. [cond1]
    /// @see <- BDownloader.cs; BDownloader.ProcessInicialRequestAsync; 
    /// [2- List of ALARMS components that should be downloaded (excluding their length)] Temp flow control uses Alarms and its components as flow control gate - it is important to distinct ":empty components" when the request is ack or no. [cond2]
    /// @see <- BDownloader.cs; BDownloader.ProcessInicialRequestAsync; 
    /// </summary>  
    public class Request
    {
        /// <summary>Determine endpoint uri session</summary>
        public enum e_SessionPath
        {
            /// <summary>  
            /// [Xml Requests] Commands oriented to: FW, Routines and Calibration tasks [Commands.cs]  
            /// [AppHttpClient.GetEndPoint().XmlRequestSession]  
            /// </summary>
            Xml,

            /// <summary>  
            /// [SerialNumber Requests] Read/Write Equipment Serial Number.  
            /// [AppHttpClient.GetEndPoint().SerialNumberSession]  
            /// </summary>
            SerialNumber,

            /// <summary>  
            /// [Bootstrap Requests] **Not used**   
            /// [AppHttpClient.GetEndPoint().BootstrapSession]  
            /// </summary>
            Bootstrap,

            /// <summary>  
            /// [Download DL1/DL2 Requests] Read Data Logger records [android].  
            /// [AppHttpClient.GetEndPoint().DownloadCurrentRecordSession]  
            /// </summary> 
            DownloadCurrentRecord,

            /// <summary>  
            /// [Download PC-DL1/PC-DL2 Requests] Read Data Logger records [pc].  
            /// [AppHttpClient.GetEndPoint().DownloadAllRecordsSession]  
            /// </summary>
            DownloadAllRecords,

            /// <summary>  
            /// [Download Specific Records Requests] Read Data Logger records [android].  
            /// [AppHttpClient.GetEndPoint().DownloadOneRecordMobileSession]  
            /// </summary>
            DownloadOneRecordMobile,

            /// <summary>  
            /// [Snap Requests] Read Snap instant data.  
            /// [AppHttpClient.GetEndPoint().SnapSession]  
            /// </summary>
            Snap,

            /// <summary>  
            /// [Update Config Request] **OBSOLETE**   
            /// [AppHttpClient.GetEndPoint().UpdateConfigSession]  
            /// </summary>
            UpdateConfig,

            /// <summary>  
            /// [Fuel Requests] Instrument fuel/calibration gas list.  
            /// [AppHttpClient.GetEndPoint().FuelsSession]  
            /// </summary>
            Fuels,

            /// <summary>  
            /// [Commands related to InfoService] Commands oriented to InfoService  
            /// [AppHttpClient.GetEndPoint().InfoService]  
            /// </summary>
            InfoService,

            /// <summary>  
            /// [H2-Periodic Requests] Read H2-Periodic instant data.  
            /// [AppHttpClient.GetEndPoint().H2PeriodicCleanWaiting]  
            /// </summary>
            H2PeriodicCleanWaiting,

            /// <summary>  
            /// [H2-Periodic Requests] *H2-Periodic Waiting*   
            /// [AppHttpClient.GetEndPoint().H2Periodic]  
            /// </summary>
            H2Periodic,

            /// <summary>  
            /// [H2-DataLogger Requests] **OLD**   
            /// [AppHttpClient.GetEndPoint().H2DataLoggerPC]  
            /// </summary>
            H2DataLoggerPC,

            /// <summary>  
            /// [H2-DataLogger Requests] **OLD**   
            /// [AppHttpClient.GetEndPoint().H2DataLoggerPCAZWaiting]  
            /// </summary>
            H2DataLoggerPCAZWaiting,
        }

        /// <summary>
        /// Delegate used for delivering completed requests and partial responses for asynchronous requests
        /// </summary>
        /// <param name="data">Partial reponse data when aplicable, null otherwise</param>
        /// <param name="request">Request object reference</param> 
        public delegate void Callback(byte[] data, Request request);

        /// <summary>
        /// Delegate used for delivering failed requests for asynchronous requests - is called when the connection or the instrument don't reply
        /// </summary> 
        /// <param name="reason">Reason of the error in text format</param>
        /// <param name="request">Request object reference</param> 
        /// <param name="ex">Exception if available</param>
        /// <param name="h2Stats">H2 Periodic Stats incase of error</param>
        public delegate void CallbackFail(string reason, Request request, Exception ex = null, H2PeriodicStats h2Stats = null);

        private readonly e_SessionPath m_SessionPath;
        private bool m_IsAsync;
        private byte[] m_Command;
        private List<byte[]> m_Responses;
        private byte[] m_CommandOriginal;
        private Callback m_Action;
        private CallbackFail m_ActionFail;
        private int m_TimeoutMs;
        private int m_Retries;
        private object m_UserState;
        private string m_CRCAddon;

        /// <summary>  
        /// @see <- Paragraph: 1
        /// </summary>  
        private SemaphoreSlim m_Fence; 
        private Exception m_Exception;

        /// <summary>  
        /// @see <- Paragraph: 2
        /// </summary>  
        public object BroadcastMessage;

        public bool CRCErrors;

        /// <summary>
        /// Creates a new request instance for synchronous processing
        /// </summary>
        /// <param name="cmd">Command bytes, including session data if needed</param>
        /// <param name="sessionPath">Request session path</param>
        /// <returns>Request instance</returns>
        public static Request New(byte[] cmd, e_SessionPath sessionPath)
        {
            return new Request(cmd, sessionPath) { Responses = new List<byte[]>() };
        }

        /// <summary>
        /// Creates a new request instance for asynchronous processing
        /// </summary>
        /// <param name="cmd">Command bytes, including session data if needed</param>
        /// <returns>Request instance</returns>
        public static Request NewAsync(byte[] cmd)
        {
            return new Request(cmd)
            {
                IsAsync = true,
                Responses = new List<byte[]>(),
                m_Fence = new SemaphoreSlim(0, 1)
            };
        }

        /// <summary>
        /// Original session path value
        /// </summary>
        public e_SessionPath SessionPath => m_SessionPath;

        /// <summary>
        /// Indicates if asynchronous or not
        /// </summary>
        public bool IsAsync { get => m_IsAsync; private set => m_IsAsync = value; }

        /// <summary>
        /// First Command Bytes including session header if any (only class internal operations)
        /// </summary>
        public byte[] Command { get => m_Command; set => m_Command = value; }

        /// <summary>
        /// All the reponses data processed for a given command (no session info)
        /// </summary>
        public List<byte[]> Responses { get => m_Responses; private set => m_Responses = value; }

        /// <summary>
        /// First response of the communication.
        /// </summary>
        public byte[] FirstResponse
        {
            get
            {
                if (Responses is not { Count: > 0 })
                    return null;

                return Responses[0]; 
            }
        }

        /// <summary>
        /// Last response function code byte (no session info)
        /// </summary>
        public byte ResponseFunctionCode
        {
            get
            {
                //now has Responses list
                if (Responses is not { Count: > 0 } || Responses[Responses.Count - 1] is not { Length: > 1 })
                    return 0;

                return Responses[Responses.Count - 1][1];
            }
        }

        /// <summary>
        /// Indicates if the request processing was successfull: no errors  
        /// and response function code is same as original request function code
        /// </summary>
        public bool Success
        {
            get
            {
                if (!string.IsNullOrEmpty(Error))
                    return false;

                if (CommandOriginal is not { Length: > 1 })
                    return false;

                return this.ResponseFunctionCode == CommandOriginal[1];
            }
        }

        /// <summary>
        /// Indicates if a communication error occurred in text format
        /// </summary>
        public string Error => m_Exception?.ToString();

        /// <summary>
        /// Used for cloned requests to identify the command of the source request
        /// </summary>
        public byte[] CommandOriginal { get => m_CommandOriginal; private set => m_CommandOriginal = value; }

        /// <summary>
        /// Callback function for valid received responses
        /// </summary>
        public Callback Action { private get => m_Action; set => m_Action = value; }

        /// <summary>
        /// Callback function for error indication
        /// </summary>
        public CallbackFail ActionFail { private get => m_ActionFail; set => m_ActionFail = value; }

        /// <summary>
        /// Request Communication Timeout
        /// </summary>
        public int TimeoutMs { get => m_TimeoutMs; set => m_TimeoutMs = value; }

        /// <summary>
        /// Number of retries if timeout
        /// </summary>
        public int Retries { get => m_Retries; set => m_Retries = value; }

        /// <summary>
        /// Used to identify this Request among all incoming responses from any device
        /// </summary>
        public object UserState { get => m_UserState; set => m_UserState = value; }

        /// <summary>
        /// Communication CRC last calculated value
        /// </summary>
        public string CRCAddon { get => m_CRCAddon; set => m_CRCAddon = value; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="cmd">Command bytes including session content</param>
        /// <param name="sessionPath">Session path</param>
        public Request(byte[] cmd = null, e_SessionPath sessionPath = e_SessionPath.Xml)
        {
            m_SessionPath = sessionPath;
            IsAsync = false;
            Responses = null;
            m_Fence = null;
            
            TimeoutMs = 0;
            Retries = 0;

            Command = cmd;
            m_Exception = null;
            CRCErrors = false;
        }

        /// <summary>
        /// Used for synchronous requests
        /// </summary>
        /// <param name="timeoutMs">Timeout in milliseconds</param>
        /// <param name="ct">CancellationToken</param>
        /// <returns></returns>
        internal Task<bool> WaitAsync(int timeoutMs, CancellationToken ct)
        {
            return m_Fence?.WaitAsync(timeoutMs, ct);
        }

        /// <summary>
        /// Valid Response arrived
        /// </summary>
        /// <param name="response">Response received </param>
        internal void AddResponse(byte[] response)
        {
            //Async or made by New?
            if (Responses != null)
            {
                //Add response to list
                Responses.Add(response);
                //Acumulative
                Action?.Invoke(response, this);
                //Can go? [to app user can send all or only the partials - 
                //for aplicational gui can be a parameter also]
                if (m_Fence != null && CommunicationUtils.GetRemainingFrames(response, false) <= 0)
                {
                    //Signal end of communication
                    m_Fence.Release();
                }
            }
            else
            {
                //Store response to Command only if running synchronously - next layer are wait's until done
                Command = response;
            }
        }
 
        /// <summary>
        /// Failed Response arrived
        /// </summary>
        /// <param name="reason">Reason of the failure</param>
        internal void AddResponseFail(string reason)
        {
            Responses?.Clear();

            //Set exception to indicate Task that operation not successfull.
            m_Exception = new Exception(reason);

            //Action fail?
            ActionFail?.Invoke(reason, this);

            //Can go? [to app user can send all or only the partials - 
            //for aplicational gui can be a parameter also]
            m_Fence?.Release();
        }

        /// <summary>
        /// Used by the communication manager to wait for the end of an asynchronous request
        /// </summary>
        internal Task<bool> WaitForFinish(int timeoutMs, CancellationToken ct)
        {
            return WaitAsync(timeoutMs, ct) ?? Task.FromResult(false);
        }

        /// <summary>
        /// A frame of the answer arrived: asynchronous requests and those made by New collect it, the others hand every frame,
        /// partial ones included, to their Action (the command stays as sent, for a retry)
        /// </summary>
        /// <param name="data">Answer frame without CRC</param>
        internal void FillWithData(byte[] data)
        {
            if (Responses != null)
                AddResponse(data);
            else
                Action?.Invoke(data, this);
        }

        /// <summary>
        /// The request is given up
        /// </summary>
        /// <param name="reason">Reason of the failure</param>
        internal void NotifyFailed(string reason)
        {
            AddResponseFail(reason);
        }

        /// <summary>
        /// No answer in time: the command goes out again, so the answer to come is a new one
        /// </summary>
        internal void MarkTimeout()
        {
            UnSetErrorCRC();
        }

        /// <summary>
        /// An answer frame with a wrong CRC or encoding arrived
        /// </summary>
        internal void MarkCRCError()
        {
            SetErrorCRC();
        }

        /// <summary>
        /// The command is re-encoded for the wire (COBS and CRC) into the given buffer; the plain command is kept as the original
        /// </summary>
        /// <param name="buffer">Buffer that the encoded command is copied into</param>
        internal void EditBufferForCOBS(byte[] buffer)
        {
            if (CommandOriginal == null)
                CommandOriginal = Command;
            Command = buffer;
        }

        /// <summary>
        /// The session is over: keeps its exception, if any, and frees the wait handle of an asynchronous request
        /// </summary>
        /// <param name="ex">Exception that ended the session</param>
        public void Dispose(Exception ex = null)
        {
            AddException(ex);
            m_Fence?.Dispose();
        }

        /// <summary>
        /// Communication Error Exception
        /// </summary>
        /// <param name="ex">Error Exception</param>
        internal void AddException(Exception ex)
        {
            if (ex is not null)
                m_Exception = ex;
        }

        /// <summary>
        /// Add session command bytes to request  
        /// </summary>
        /// <param name="command">Command frame bytes including session</param>
        internal void AddSessionCommand(byte[] command)
        {
            //Duplicate command to preserve original (usefull for analysing communications errors on upper layers)
            var cmdSource = new byte[Command.Length];
            Array.Copy(Command, cmdSource, Command.Length);
            CommandOriginal = cmdSource;

            //Add session to command now
            Command = command;
        }

        #region Helper Public Api Methods

        /// <summary>
        /// Helper method - Inline Set operation for add parameters to number os commands [Commands.cs]  
        /// [indifferent of privilege related or only from Xml session]  
        /// </summary>
        /// <param name="index">Start byte index</param>
        /// <param name="value">Value to add as a byte</param>
        /// <returns></returns>
        public Request Set(int index, byte value)
        {
            Command[index] = value;
            return this;
        }

        /// <summary>
        /// Helper method - Inline Set operation for privilege related parameters to similar commands [Commands.cs]  
        /// [indifferent of privilege related or only from Xml session]
        /// </summary>
        /// <param name="privilege">Privilege parameter value as byte</param>
        /// <returns></returns>
        public Request SetPrivilege(byte privilege)
        {
            Command[Commands.PRIVILEGES_LEVEL_INDEX] = privilege;
            return this;
        }

        /// <summary>
        /// Helper method - Inline Set operation for add an 16 bit parameter to number os commands [Commands.cs]  
        /// [indifferent of privilege related or only from Xml session]  
        /// </summary>
        /// <param name="index">Start byte index</param>
        /// <param name="value">Value to add as a short integer</param>
        /// <returns></returns>
        public Request SetInt(int index, int value)
        {
            var bytes = BitConverter.GetBytes(value); 

            Command[index] = bytes[0];
            Command[index + 1] = bytes[1];
            
            return this;
        }

        #endregion

        #region Weird invokation

        /// <summary>  
        /// The response detected a CRC error  
        /// </summary>  
        internal void SetErrorCRC()
        {
            this.CRCErrors = true;
        }

        /// <summary>  
        /// The response detected didn't a CRC error  
        /// </summary>  
        internal void UnSetErrorCRC()
        {
            this.CRCErrors = false;
        }

        #endregion
    }
}
