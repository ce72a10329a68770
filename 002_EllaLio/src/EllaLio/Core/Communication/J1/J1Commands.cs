/*
 * Maps RPC names to one-byte J1 command ids, and builds and parses the 7-byte frame header that
 * wraps protobuf bodies. On the send side, J1BuildHeader takes a fresh copy of the HEADER template
 * and writes the id from J1RpcMap into byte 0. J1BuildPayload then appends the protobuf body and
 * writes its length into bytes 3 and 4. On the receive side, J1GetPayload goes through the
 * response frames in list order, removes each header with CommandExtensions and joins the bodies.
 * Each of the three public builders catches its own exceptions, logs them and returns an empty
 * array instead of throwing, so callers must check for a zero-length result.
 */
using System;
using System.Collections.Generic;
using System.Text;
using static MITEVEX.Utility.Core.Logger;


namespace EllaLio.Core.Communication.J1
{
    /// <summary>
    /// Holds the J1 protocol constants: the header layout, the command ids, and the RPC name
    /// strings that J1RpcMap switches on to choose an id.
    /// </summary>
    public class J1Commands
    {

        /// <summary>
        /// Placed at header byte 1 (CMD_HEADER_VERSION) by the HEADER template, so every header
        /// built here carries this version.
        /// </summary>
        public const byte   CMD_VERSION = 1;

        /// <summary>
        /// Fills header byte 2, which has no offset constant of its own; the code here writes it
        /// only through the template and never reads it back.
        /// </summary>
        public const byte   CMD_FREE = 0xff;
        public const byte   CMD_FAIL = 128;

        /// <summary>
        /// Byte offsets into the 7-byte header. Offset 2 is left out on purpose; it is the CMD_FREE
        /// byte. The length is a two-byte field whose low part sits at offset 3 and high part at
        /// offset 4.
        /// </summary>
        public const int    CMD_HEADER_ID = 0;
        public const int    CMD_HEADER_VERSION = 1;
        public const int    CMD_HEADER_LENGTH_LOW = 3;
        public const int    CMD_HEADER_LENGTH_HIGH = 4;

        /// <summary>
        /// Offsets of the two-byte part number. J1GetPayload reads it from PART_NUM_LOW and drops
        /// any frame whose value is 0xffff. The template sets it to zero, and neither builder here
        /// changes it.
        /// </summary>
        public const int    CMD_HEADER_PART_NUM_LOW=5;
        public const int    CMD_HEADER_PART_NUM_HIGH=6;

        /// <summary>
        /// Command ids, each written as one byte into header byte 0. The type is internal, so code
        /// outside this assembly selects an id only through the string constants and J1RpcMap. The
        /// values have gaps (0x2a–0x2f, 0x4b–0x50 and 0x56–0x5f are unused), and any new id must
        /// fit in a byte. No member has the value 0, so an id byte of 0 means J1RpcMap failed to
        /// find the name.
        /// </summary>
        internal enum e_J1CommCommandId : byte
        {

            /// <summary>
            /// Marked Obsolete, so referencing it compiles with a warning. J1RpcMap still maps the
            /// HEADERSTATEGET name to this id.
            /// </summary>
            [Obsolete]
            PING = 0x01,

            PING_SDK = 0x02,

            CONFIG_INTERNAL_GET = 0x10,
            CONFIG_INTERNAL_SET = 0x11,
            CONFIG_EXTERNAL_GET = 0x12,
            CONFIG_EXTERNAL_SET = 0x13,

            SENSOR_DIAGNOSTIC_GET = 0x14,

            ANALYSIS_SELECTED_MEASURE_LIST_GET = 0x15,

            ANALYSIS_PLAY_STATUS_GET = 0x16,
            ANALYSIS_PLAY_SET = 0x17,
            ANALYSIS_STOP_SET = 0x18,

            ANALYSIS_PAUSE_SET = 0x19,

            PUMP_GAS_SET = 0x1a,

            ANALYSIS_MEASURE_LIST_GET = 0x1b,

            DEVICE_COUNTRY_SET = 0x1c,

            ANALYSIS_PAUSE_RESET_SET = 0x1d,

            INFO_SERVICE_MODEL_GET = 0x1e,

            SENSOR_ID_DETAILS_GET = 0x1f,

            ANALYSIS_DELETE_ALL = 0x20,

            ANALYSIS_AUTOZERO_START = 0x21,
            ANALYSIS_MEASURE_LIST_SET = 0x22,
            PRINT_MEASURE_LIST_SET = 0x23,

            INFO_SERVICE_ADDRESS_GET = 0x24,

            REMINDER_GET = 0x25,
            REMINDER_SET = 0x26,

            SNAPSHOT = 0x27,
            ANALYSIS_DONE = 0x28,
            /// <summary>
            /// This id (0x29) is separate from ANALYSIS_PLAY_STATUS_GET (0x16) and is reached only
            /// through the ANALYSISPLAYSTATUSGETNOSIDEEFFECTS name.
            /// </summary>
            ANALYSIS_PLAY_STATUS_GET_NO_SIDE_EFFECTS = 0x29,

            FUEL_DATA_GET = 0x30,
            FUEL_RECORD_GET = 0x31,
            OPERATOR_LIST_GET = 0x32,
            ANALYSIS_LIST_GET = 0x33,
            /// <summary>
            /// Still reachable at run time, because both obsolete LISTCLIENTESITO names map to
            /// 0x34.
            /// </summary>
            [Obsolete]
            CLIENT_SITO_LIST_GET = 0x34,
            CLIENT_GET = 0x35,
            CLIENT_CREATE = 0x36,
            CLIENT_UPDATE = 0x37,
            SITO_GET = 0x38,
            SITO_CREATE = 0x39,
            SITO_UPDATE = 0x3A,
            INTERVENTO_GET = 0x3B,
            INTERVENTO_CREATE = 0x3C,
            INTERVENTO_UPDATE = 0x3D,
            INTERVENTO_LIST_GET = 0x3E,
            OPERATOR_CREATE = 0x3F,
            OPERATOR_UPDATE = 0x40,
            OPERATOR_DELETE = 0x41,
            ANALYSIS_CREATE = 0x42,
            FUEL_CREATE = 0x43,
            FUEL_UPDATE = 0x44,
            FUEL_DELETE = 0x45,

            /// <summary>
            /// Reached only by DeleteClienteAsync; no synchronous name maps to 0x46.
            /// </summary>
            CLIENTE_DELETE = 0x46,
            CLIENTI_LIST_GET = 0x47,
            SITI_LIST_GET = 0x48,

            ANALYSIS_UPDATE = 0x49,
            OPERATOR_SET = 0x4a,

            PRINTER_HEADER_GET          = 0x51,
            PRINTER_HEADER_SET          = 0x52,

            PRINTER_MEASURE_LIST_GET    = 0x53,

            PRINTER_ARCHIVE_MEASURE_PRINT= 0x54,
            PRINTER_MEASURE_LIST        = 0x55,
            /// <summary>
            /// The only id above 0x55. It is reached by a string literal in J1RpcMap rather than by
            /// its constant.
            /// </summary>
            PRINTER_MEASURE_LIST_AFTER_POPUP = 0x60,
        }


        // rpc supported by this library
        [Obsolete]
        public const string HEADERSTATEGET = "HeaderStateGet";      // 1
        /// <summary>
        /// J1RpcMap compares the string values, not the constant names, and the trailing hex shows
        /// the id each value becomes. A synchronous name and its Async twin map to the same id, so
        /// the frame itself does not show which variant the caller used.
        /// </summary>
        public const string SDKPINGGET = "SDKPingGet";      // 2
        public const string INTERNALCONFIGGET = "InternalConfigGet";      // 0x10
        public const string INTERNALCONFIGGETASYNC = "InternalConfigGetAsync";      // 0x10
        public const string INTERNALCONFIGSET = "InternalConfigSet";      // 0x11
        public const string INTERNALCONFIGSETASYNC = "InternalConfigSetAsync";      // 0x11
        public const string EXTERNALCONFIGGET = "ExternalConfigGet";      // 0x12
        public const string EXTERNALCONFIGGETASYNC = "ExternalConfigGetAsync";      // 0x12
        public const string EXTERNALCONFIGSET = "ExternalConfigSet";      // 0x13
        public const string EXTERNALCONFIGSETASYNC = "ExternalConfigSetAsync";      // 0x13
        public const string DIAGNOSTICSENSORSGET = "DiagnosticSensorsGet";      // 0x14
        public const string DIAGNOSTICSENSORSGETASYNC = "DiagnosticSensorsGetAsync";      // 0x14

        public const string ANALYSISSELECTEDMEASURELISTGETBYAPP = "AnalysisSelectedMeasureListGetByApp";      // 0x15

        public const string ANALYSISPLAYSTATUSGET = "AnalysisPlayStatusGet";      // 0x16

        /// <summary>
        /// The value ends in "NoSideEffect" without the final s that the constant name has. A
        /// caller that passes a literal must use the value exactly, because matching is
        /// case-sensitive and exact.
        /// </summary>
        public const string ANALYSISPLAYSTATUSGETNOSIDEEFFECTS = "AnalysisPlayStatusGetNoSideEffect";      // 0x29
        public const string ANALYSISPLAYSET = "AnalysisPlaySet";      // 0x17

        /// <summary>
        /// Snapshot and AnalysisDone have no Async variant, so only these exact names map to 0x27
        /// and 0x28.
        /// </summary>
        public const string SNAPSHOT = "Snapshot";      // 0x27
        public const string ANALYSISDONE = "AnalysisDone";      // 0x28

        public const string ANALYSISSTOPSET = "AnalysisStopSet";      // 0x18
        public const string ANALYSISSTOPSETASYNC = "AnalysisStopSetAsync";      // 0x18
        public const string ANALYSISPAUSESET = "AnalysisPauseSet";      // 0x19
        public const string ANALYSISPAUSESETASYNC = "AnalysisPauseSetAsync";      // 0x19

        /// <summary>
        /// AnalysisAutozeroStart has only this one name and maps to 0x21.
        /// </summary>
        public const string ANALYSISAUTOZEROSTART = "AnalysisAutozeroStart";      // 0x21

        public const string PUMPGASSET = "PumpGasSet";      // 0x1a

        public const string ANALYSISMEASURELISTGET = "AnalysisMeasureListGet";      // 0x1b
        public const string ANALYSISMEASURELISTGETASYNC = "AnalysisMeasureListGetAsync";      // 0x1b
        public const string ANALYSISMEASURELISTSET = "AnalysisMeasureListSet";      // 0x22
        public const string ANALYSISMEASURELISTSETASYNC = "AnalysisMeasureListSetAsync";      // 0x22
        public const string PRINTMEASURELISTSET = "PrintMeasureListSet";      // 0x23
        public const string PRINTMEASURELISTSETASYNC= "PrintMeasureListSetAsync";      // 0x23

        public const string DEVICECOUNTRYSET = "DeviceCountrySet";      // 0x1c
        public const string DEVICECOUNTRYSETASYNC = "DeviceCountrySetAsync";      // 0x1c
        
        public const string ANALYSISPAUSERESETSET = "AnalysisPauseResetSet";      // 0x1d
        public const string ANALYSISPAUSERESETSETASYNC = "AnalysisPauseResetSetAsync";      // 0x1d

        public const string INFOSERVICEMODELGET = "InfoServiceModelGet";      // 0x1e
        public const string INFOSERVICEMODELGETASYNC = "InfoServiceModelGetAsync";      // 0x1e
        public const string INFOSERVICEADDRESSGET = "InfoServiceAddressGet";      // 0x24
        public const string INFOSERVICEADDRESSGETASYNC = "InfoServiceAddressGetAsync";      // 0x24

        public const string INFOREMINDERGET = "InfoReminderGet";      // 0x25
        public const string INFOREMINDERGETASYNC = "InfoReminderGetAsync";      // 0x25
        public const string INFOREMINDERSET = "InfoReminderSet";      // 0x26
        public const string INFOREMINDERSETASYNC = "InfoReminderSetAsync";      // 0x26

        public const string DIAGNOSTICSENSORIDDETAILSGET = "DiagnosticSensorIdDetailsGet";      //0x1f
        public const string DIAGNOSTICSENSORIDDETAILSGETASYNC = "DiagnosticSensorIdDetailsGetAsync";      //0x1f

        public const string ANALYSISDELETEALL = "AnalysisDeleteAll";      // 0x20
        public const string ANALYSISDELETEALLASYNC = "AnalysisDeleteAllAsync";      // 0x20

        public const string FUELDATAGET = "FuelDataGet";      // 0x30
        public const string FUELDATAGETASYNC = "FuelDataGetAsync";      // 0x30

        public const string FUELGETRECORD = "FuelGetRecord";      // 0x31
        public const string FUELGETRECORDASYNC = "FuelGetRecordAsync";      // 0x31

        /// <summary>
        /// These constants carry no id comment. Per J1RpcMap: ListOperatore and its Async form map
        /// to 0x32, ListAnalysis to 0x33, ListCliente and its Async form to 0x47, and ListSito and
        /// its Async form to 0x48. Only ListAnalysis lacks an Async form.
        /// </summary>
        public const string LISTOPERATORE = "ListOperatore";
        public const string LISTOPERATOREASYNC = "ListOperatoreAsync";
        public const string LISTANALYSIS = "ListAnalysis";
        public const string LISTCLIENTE = "ListCliente";
        public const string LISTCLIENTEASYNC = "ListClienteAsync";
        public const string LISTSITO = "ListSito";
        public const string LISTSITOASYNC = "ListSitoAsync";
        /// <summary>
        /// The obsolete pair still resolves in J1RpcMap to CLIENT_SITO_LIST_GET (0x34), so existing
        /// callers keep working but get a compile warning.
        /// </summary>
        [Obsolete]
        public const string LISTCLIENTESITO = "ListClienteSito";
        [Obsolete]
        public const string LISTCLIENTESITOASYNC = "ListClienteSitoAsync";
        /// <summary>
        /// In J1RpcMap, GetCliente maps to 0x35, CreateCliente to 0x36, UpdateCliente to 0x37,
        /// GetSito to 0x38, CreateSito to 0x39 and UpdateSito to 0x3A. Only the Get names have
        /// Async forms.
        /// </summary>
        public const string GETCLIENTE = "GetCliente";
        public const string GETCLIENTEASYNC = "GetClienteAsync";
        public const string CREATECLIENTE = "CreateCliente";
        public const string UPDATECLIENTE = "UpdateCliente";
        /// <summary>
        /// This is the only name for 0x46; there is no synchronous DeleteCliente constant.
        /// </summary>
        public const string DELETECLIENTEASYNC = "DeleteClienteAsync";
        public const string GETSITO = "GetSito";
        public const string GETSITOASYNC = "GetSitoAsync";
        public const string CREATESITO = "CreateSito";
        public const string UPDATESITO = "UpdateSito";
        /// <summary>
        /// The Intervento names map to 0x3B (get), 0x3C (create), 0x3D (update) and 0x3E (list).
        /// CreateIntervento is the only one here without an Async form.
        /// </summary>
        public const string GETINTERVENTO = "GetIntervento";
        public const string GETINTERVENTOASYNC = "GetInterventoAsync";
        public const string CREATEINTERVENTO = "CreateIntervento";
        public const string UPDATEINTERVENTO = "UpdateIntervento";
        public const string UPDATEINTERVENTOASYNC="UpdateInterventoAsync";
        public const string LISTINTERVENTO = "ListIntervento";
        public const string LISTINTERVENTOASYNC = "ListInterventoAsync";
        /// <summary>
        /// The Operatore names and their Async forms map to 0x3F (create), 0x40 (update) and 0x41
        /// (delete).
        /// </summary>
        public const string CREATEOPERATORE = "CreateOperatore";
        public const string CREATEOPERATOREASYNC = "CreateOperatoreAsync";
        public const string UPDATEOPERATORE = "UpdateOperatore";
        public const string UPDATEOPERATOREASYNC = "UpdateOperatoreAsync";
        public const string DELETEOPERATORE = "DeleteOperatore";
        public const string DELETEOPERATOREASYNC = "DeleteOperatoreAsync";
        /// <summary>
        /// CreateAnalysis maps to 0x42 and UpdateAnalysis to 0x49; neither has an Async form.
        /// </summary>
        public const string CREATEANALYSIS = "CreateAnalysis";
        public const string UPDATEANALYSIS = "UpdateAnalysis";
        /// <summary>
        /// Maps to OPERATOR_SET (0x4a) in J1RpcMap.
        /// </summary>
        public const string OPERATORCURRENTSET = "OperatorCurrentSet";

        /// <summary>
        /// The Fuel names and their Async forms map to 0x43 (create), 0x44 (update) and 0x45
        /// (delete).
        /// </summary>
        public const string FUELCREATE = "FuelCreate";
        public const string FUELCREATEASYNC = "FuelCreateAsync";
        public const string FUELUPDATE = "FuelUpdate";
        public const string FUELUPDATEASYNC = "FuelUpdateAsync";
        public const string FUELDELETE = "FuelDelete";
        public const string FUELDELETEASYNC = "FuelDeleteAsync";

        /// <summary>
        /// The Async forms in this group have no trailing id, but J1RpcMap gives each one the same
        /// id as its synchronous name.
        /// </summary>
        public const string PRINTHEADERGET = "PrintHeaderGet";                      // 0x51
        public const string PRINTHEADERGETASYNC = "PrintHeaderGetAsync";
        public const string PRINTHEADERSET = "PrintHeaderSet";                      // 0x52
        public const string PRINTHEADERSETASYNC = "PrintHeaderSetAsync";

        public const string PRINTMEASURELISTGET = "PrintMeasureListGet";                      // 0x53
        public const string PRINTMEASURELISTGETASYNC = "PrintMeasureListGetAsync";

        /// <summary>
        /// Neither name has an Async form; they map to 0x54 and 0x55.
        /// </summary>
        public const string ARCHIVEMEASUREPRINT = "ArchiveMeasurePrint";        // 0x54
        public const string PRINTMEASURELIST = "PrintMeasureList";              // 0x55

        /// <summary>
        /// J1RpcMap matches this value through a literal string, not through this constant, so the
        /// two must stay identical for the name to map to 0x60.
        /// </summary>
        public const string PRINTMEASURELISTAFTERPOPUP = "PrintMeasureListAfterPopup";              // 0x60

        /// <summary>
        /// Returns a new array on every read, so writing into one result never changes the template
        /// or any other header.
        /// </summary>
        public static byte[]    HEADER {
            // Byte 2 holds CMD_FREE. Bytes 3 to 6 start at zero, so a header sent with no body
            // carries length 0 and part number 0.
            get => new byte[] { // 0: ID CMD, 1: VERSION, 3..4: payload len, 5..6: part number
                0x00, 
                CMD_VERSION,
                CMD_FREE, 
                0x00, 
                0x00, 
                0x00, 
                0x00
            };
        }

        /// <summary>
        /// Builds a throwaway header on every read just to measure it; the value is 7 unless the
        /// template changes.
        /// </summary>
        public static int   HEADER_LEN { get => HEADER.Length; }

    }

    /// <summary>
    /// Extension methods that turn an RPC name into a header, wrap a body in a frame, and rebuild a
    /// body from received frames, all using the offsets in J1Commands.
    /// </summary>
    public static class J1CommandsExtensions
    {

        /// <summary>
        /// set the correct rpc id
        /// </summary>
        public static byte[]  J1BuildHeader(this string rpc)
        {
            // b starts as an empty array so that the catch and finally blocks always have an array
            // to use. An unknown or null rpc does not reach the catch: J1RpcMap logs the problem
            // and returns 0, and the header comes back with id byte 0 and the rest of the template
            // unchanged.
            byte[]  b = new byte[0];

            try
            {

                b = CommandExtensions.Clona(J1Commands.HEADER);
                // For example, "InternalConfigSetAsync" maps to 0x11, so the result is 11 01 FF 00
                // 00 00 00.
                b[J1Commands.CMD_HEADER_ID] = J1RpcMap(rpc);

                return b;

            } catch (Exception e) {

                // Logs b, which is still the empty starting array if the clone itself failed. The
                // method then returns a new empty array.
                J1EXT_E($"error building header for {rpc}", b, e);

                return new byte[0];

            } finally {

                // Array.Resize only points the local b at a new zero-length array. The return
                // value was already evaluated, so the caller still receives the full header.
                Array.Resize(ref b, 0);
            }
        }

        /// <summary>
        /// Build a J1Comm payload
        /// </summary>
        public static byte[]  J1BuildPayload(this byte[] header, byte[] protobuf)
        {
            // Joins a header from J1BuildHeader with a protobuf body into one frame and records
            // the body length in bytes 3 and 4 of that frame. The code here reads header but does
            // not write to it.
            byte[] b = new byte[0];

            try
            {

                // An empty body returns the header as it is, with whatever length bytes it already
                // holds (0 for a fresh template). A null protobuf throws here, lands in the catch,
                // and yields an empty array.
                if (protobuf.Length != 0)
                {

                    // The frame is header plus body: a 7-byte header with a 300-byte body gives
                    // 307 bytes, with the body starting at offset 7.
                    Array.Resize(ref b, header.Length + protobuf.Length);

                    Array.Copy(header, 0, b, 0, header.Length);
                    Array.Copy(protobuf, 0, b, header.Length, protobuf.Length);

                    // The cast keeps only the low 16 bits, so a 70000-byte body records a length
                    // of 4464. BitConverter uses the host byte order; on a little-endian host, 300
                    // gives t = {0x2C, 0x01}.
                    byte[] t = BitConverter.GetBytes((UInt16)protobuf.Length);

                    // These writes go to fixed offsets 3 and 4 of the combined frame. They land
                    // inside the header only when the header is at least 5 bytes long.
                    b[J1Commands.CMD_HEADER_LENGTH_LOW] = t[0];
                    b[J1Commands.CMD_HEADER_LENGTH_HIGH] = t[1];

                    // Returns a result built by Clona; the finally block then releases only the
                    // local reference.
                    return CommandExtensions.Clona(b);

                } else {

                    return CommandExtensions.Clona(header);

                }

            } catch (Exception e) {

                // Logs the header bytes only, not the body. A failed build returns an empty array,
                // never a partial frame.
                J1EXT_E($"error building payload", header, e);

                return new byte[0];

            } finally {

                Array.Resize(ref b, 0);
            }
        }

        /// <summary>
        /// Rebuilds a response body by appending each frame's body in list order. For example,
        /// frames with 120-byte and 40-byte bodies give a 160-byte result. Part numbers are not
        /// used to sort or remove duplicates, so frames in the wrong order or repeated frames go
        /// into the result as they are. An empty list returns an empty array.
        /// </summary>
        public static byte[]    J1GetPayload(this List<byte[]> responses)
        {
            byte[] rb = new byte[0];    // response buffer

            try
            {
                // The ! only silences the nullable warning. A null list still throws at Count,
                // which the catch turns into an empty result.
                for (int i = 0; i < responses!.Count; i++)
                {

                    // CommandExtensions.GetPayload receives the header length (7) and the offset
                    // of the low length byte. A frame for which it returns no bytes is skipped
                    // without reading its part number.
                    byte[] t = CommandExtensions.GetPayload(responses[i], J1Commands.HEADER_LEN, J1Commands.CMD_HEADER_LENGTH_LOW);

                    if (t.Length != 0)
                    {

                        UInt16 c = CommandExtensions.GetPartNumber(responses[i], J1Commands.CMD_HEADER_PART_NUM_LOW);

                        J1EXT_D($"payloading frame {c}, length={t.Length}");

                        // A part number of 0xffff is logged like any other, but that frame's body
                        // is left out of the result.
                        if (c != 0xffff)
                        {

                            int oldl = rb.Length;
                            // Each append reallocates rb to the old length plus this body and
                            // copies the body to the old end, so earlier bytes keep their
                            // positions.
                            Array.Resize(ref rb, oldl + t.Length);
                            Array.Copy(t, 0, rb, oldl, t.Length);

                        }

                    }

                }

                return CommandExtensions.Clona(rb);

            } catch (Exception e) {
                
                // responses?.Count prints nothing when the list is null. No raw bytes are passed,
                // so only the message and the exception are logged.
                J1EXT_E($"error getting payload, #responses={responses?.Count}", null, e);

                return new byte[0];

            } finally {

                // As in the builders, this only rebinds the local rb; it does not affect the array
                // already returned.
                Array.Resize(ref rb, 0);
            }

        }

        /// <summary>
        /// Turns an RPC name into its one-byte command id. The C# string switch matches exactly and
        /// is case-sensitive, and synchronous and Async names share an id. A null name matches no
        /// case and goes to default.
        /// </summary>
        static internal byte    J1RpcMap(string rpcName)
        {

            try
            {

                switch (rpcName)
                {
                    // HeaderStateGet      = 0x01,

                    case J1Commands.HEADERSTATEGET:
                        return (byte)J1Commands.e_J1CommCommandId.PING;

                    // SDKPingGet      = 0x02,

                    case J1Commands.SDKPINGGET:
                        return (byte)J1Commands.e_J1CommCommandId.PING_SDK;

                    // InternalConfigGet      = 0x10,
                    // InternalConfigGetAsync      = 0x10,

                    case J1Commands.INTERNALCONFIGGET:
                    case J1Commands.INTERNALCONFIGGETASYNC:
                        return (byte)J1Commands.e_J1CommCommandId.CONFIG_INTERNAL_GET;

                    // InternalConfigSet      = 0x11,
                    // InternalConfigSetAsync      = 0x11,

                    case J1Commands.INTERNALCONFIGSET:
                    case J1Commands.INTERNALCONFIGSETASYNC:
                        return (byte)J1Commands.e_J1CommCommandId.CONFIG_INTERNAL_SET;

                    // ExternalConfigGet      = 0x12,
                    // ExternalConfigGetAsync      = 0x12,
                    case J1Commands.EXTERNALCONFIGGET:
                    case J1Commands.EXTERNALCONFIGGETASYNC:
                        return (byte)J1Commands.e_J1CommCommandId.CONFIG_EXTERNAL_GET;

                    // ExternalConfigSet      = 0x13,
                    // ExternalConfigSetAsync      = 0x13,
                    case J1Commands.EXTERNALCONFIGSET:
                    case J1Commands.EXTERNALCONFIGSETASYNC:
                        return (byte)J1Commands.e_J1CommCommandId.CONFIG_EXTERNAL_SET;

                    // DiagnosticSensorsGet      = 0x14,
                    // DiagnosticSensorsGetAsync      = 0x14,
                    case J1Commands.DIAGNOSTICSENSORSGET:
                    case J1Commands.DIAGNOSTICSENSORSGETASYNC:
                        return (byte)J1Commands.e_J1CommCommandId.SENSOR_DIAGNOSTIC_GET;

                    // AnalysisSelectedMeasureListGetByApp      = 0x15,
                    case J1Commands.ANALYSISSELECTEDMEASURELISTGETBYAPP:
                        return (byte)J1Commands.e_J1CommCommandId.ANALYSIS_SELECTED_MEASURE_LIST_GET;

                    // AnalysisPlayStatusGet      = 0x16,
                    case J1Commands.ANALYSISPLAYSTATUSGET:
                        return (byte)J1Commands.e_J1CommCommandId.ANALYSIS_PLAY_STATUS_GET;

                    // AnalysisPlayStatusGetNoSideEffect      = 0x29,
                    case J1Commands.ANALYSISPLAYSTATUSGETNOSIDEEFFECTS:
                        return (byte)J1Commands.e_J1CommCommandId.ANALYSIS_PLAY_STATUS_GET_NO_SIDE_EFFECTS;

                    // AnalysisPlaySet      = 0x17,
                    case J1Commands.ANALYSISPLAYSET:
                        return (byte)J1Commands.e_J1CommCommandId.ANALYSIS_PLAY_SET;

                    // AnalysisStopSetAsync      = 0x18,
                    // AnalysisStopSet      = 0x18,
                    case J1Commands.ANALYSISSTOPSETASYNC:
                    case J1Commands.ANALYSISSTOPSET:
                        return (byte)J1Commands.e_J1CommCommandId.ANALYSIS_STOP_SET;


                    // AnalysisPauseSetAsync      = 0x19,
                    // AnalysisPauseSet      = 0x19,
                    case J1Commands.ANALYSISPAUSESETASYNC:
                    case J1Commands.ANALYSISPAUSESET:
                        return (byte)J1Commands.e_J1CommCommandId.ANALYSIS_PAUSE_SET;

                    // Snapshot      = 0x27,
                    case J1Commands.SNAPSHOT:
                        return (byte)J1Commands.e_J1CommCommandId.SNAPSHOT;

                    // AnalysisDone      = 0x28,
                    case J1Commands.ANALYSISDONE:
                        return (byte)J1Commands.e_J1CommCommandId.ANALYSIS_DONE;

                    // PumpGasSet      = 0x1a,
                    case J1Commands.PUMPGASSET:
                        return (byte)J1Commands.e_J1CommCommandId.PUMP_GAS_SET;

                    // AnalysisMeasureListGet      = 0x1b,
                    // AnalysisMeasureListGetAsync      = 0x1b,
                    case J1Commands.ANALYSISMEASURELISTGET:
                    case J1Commands.ANALYSISMEASURELISTGETASYNC:
                        return (byte)J1Commands.e_J1CommCommandId.ANALYSIS_MEASURE_LIST_GET;

                    // AnalysisMeasureListSet      = 0x22,
                    // AnalysisMeasureListSetAsync      = 0x22,
                    case J1Commands.ANALYSISMEASURELISTSET:
                    case J1Commands.ANALYSISMEASURELISTSETASYNC:
                        return (byte)J1Commands.e_J1CommCommandId.ANALYSIS_MEASURE_LIST_SET;

                    // PrintMeasureListSet      = 0x23,
                    // PrintMeasureListSetAsync      = 0x23,
                    case J1Commands.PRINTMEASURELISTSET:
                    case J1Commands.PRINTMEASURELISTSETASYNC:
                        return (byte)J1Commands.e_J1CommCommandId.PRINT_MEASURE_LIST_SET;
                           
                    // DeviceCountrySetAsync      = 0x1c,
                    // DeviceCountrySet      = 0x1c,
                    case J1Commands.DEVICECOUNTRYSETASYNC:
                    case J1Commands.DEVICECOUNTRYSET:
                        return (byte)J1Commands.e_J1CommCommandId.DEVICE_COUNTRY_SET;

                    // AnalysisPauseResetSet      = 0x1d,
                    // AnalysisPauseResetSetAsync      = 0x1d,
                    case J1Commands.ANALYSISPAUSERESETSET:
                    case J1Commands.ANALYSISPAUSERESETSETASYNC:
                        return (byte)J1Commands.e_J1CommCommandId.ANALYSIS_PAUSE_RESET_SET;

                    // InfoServiceModelGet      = 0x1e,
                    // InfoServiceModelGetAsync      = 0x1e,
                    case J1Commands.INFOSERVICEMODELGET:
                    case J1Commands.INFOSERVICEMODELGETASYNC:
                        return (byte)J1Commands.e_J1CommCommandId.INFO_SERVICE_MODEL_GET;

                    // InfoServiceAddressGet      = 0x24,
                    // InfoServiceAddressGetAsync      = 0x24,
                    case J1Commands.INFOSERVICEADDRESSGET:
                    case J1Commands.INFOSERVICEADDRESSGETASYNC:
                        return (byte)J1Commands.e_J1CommCommandId.INFO_SERVICE_ADDRESS_GET;

                    // InfoReminderGetAsync      = 0x25,
                    // InfoReminderGet      = 0x25,
                    case J1Commands.INFOREMINDERGETASYNC:
                    case J1Commands.INFOREMINDERGET:
                        return (byte)J1Commands.e_J1CommCommandId.REMINDER_GET;

                    // InfoReminderSetAsync      = 0x26,
                    // InfoReminderSet      = 0x26,
                    case J1Commands.INFOREMINDERSETASYNC:
                    case J1Commands.INFOREMINDERSET:
                        return (byte)J1Commands.e_J1CommCommandId.REMINDER_SET;

                    // DiagnosticSensorIdDetailsGetAsync      = 0x1f,
                    // DiagnosticSensorIdDetailsGet      = 0x1f,
                    case J1Commands.DIAGNOSTICSENSORIDDETAILSGETASYNC:
                    case J1Commands.DIAGNOSTICSENSORIDDETAILSGET:
                        return (byte)J1Commands.e_J1CommCommandId.SENSOR_ID_DETAILS_GET;

                    // AnalysisDeleteAllAsync      = 0x20,
                    // AnalysisDeleteAll      = 0x20,
                    case J1Commands.ANALYSISDELETEALL:
                    case J1Commands.ANALYSISDELETEALLASYNC:
                        return (byte)J1Commands.e_J1CommCommandId.ANALYSIS_DELETE_ALL;

                    // AnalysisAutozeroStart      = 0x21,
                    case J1Commands.ANALYSISAUTOZEROSTART:
                        return (byte)J1Commands.e_J1CommCommandId.ANALYSIS_AUTOZERO_START;

                    // FuelDataGetAsync      = 0x30,
                    // FuelDataGet      = 0x30,
                    case J1Commands.FUELDATAGETASYNC:
                    case J1Commands.FUELDATAGET:
                        return (byte)J1Commands.e_J1CommCommandId.FUEL_DATA_GET;

                    // FuelGetRecordAsync      = 0x31,
                    // FuelGetRecord      = 0x31,
                    case J1Commands.FUELGETRECORDASYNC:
                    case J1Commands.FUELGETRECORD:
                        return (byte)J1Commands.e_J1CommCommandId.FUEL_RECORD_GET;

                    // ListOperatoreAsync      = 0x32,
                    // ListOperatore      = 0x32,
                    case J1Commands.LISTOPERATOREASYNC:
                    case J1Commands.LISTOPERATORE:
                        return (byte)J1Commands.e_J1CommCommandId.OPERATOR_LIST_GET;

                    // ListAnalysis      = 0x33,
                    case J1Commands.LISTANALYSIS:
                        return (byte)J1Commands.e_J1CommCommandId.ANALYSIS_LIST_GET;

                    // ListClienteAsync      = 0x47,
                    // ListCliente      = 0x47,
                    case J1Commands.LISTCLIENTEASYNC:
                    case J1Commands.LISTCLIENTE:
                        return (byte)J1Commands.e_J1CommCommandId.CLIENTI_LIST_GET;

                    // ListSitoAsync      = 0x48,
                    // ListSito      = 0x48,
                    case J1Commands.LISTSITOASYNC:
                    case J1Commands.LISTSITO:
                        return (byte)J1Commands.e_J1CommCommandId.SITI_LIST_GET;

                    // ListClienteSitoAsync      = 0x34,
                    // ListClienteSito      = 0x34,
                    case J1Commands.LISTCLIENTESITOASYNC:
                    case J1Commands.LISTCLIENTESITO:
                        return (byte)J1Commands.e_J1CommCommandId.CLIENT_SITO_LIST_GET;

                    // GetClienteAsync      = 0x35,
                    // GetCliente      = 0x35,
                    case J1Commands.GETCLIENTEASYNC:
                    case J1Commands.GETCLIENTE:
                        return (byte)J1Commands.e_J1CommCommandId.CLIENT_GET;

                    // CreateCliente      = 0x36,
                    case J1Commands.CREATECLIENTE:
                        return (byte)J1Commands.e_J1CommCommandId.CLIENT_CREATE;

                    // UpdateCliente      = 0x37,
                    case J1Commands.UPDATECLIENTE:
                        return (byte)J1Commands.e_J1CommCommandId.CLIENT_UPDATE;

                    // GetSitoAsync      = 0x38,
                    // GetSito      = 0x38,
                    case J1Commands.GETSITOASYNC:
                    case J1Commands.GETSITO:
                        return (byte)J1Commands.e_J1CommCommandId.SITO_GET;

                    // CreateSito      = 0x39,
                    case J1Commands.CREATESITO:
                        return (byte)J1Commands.e_J1CommCommandId.SITO_CREATE;

                    // UpdateSito      = 0x3A,
                    case J1Commands.UPDATESITO:
                        return (byte)J1Commands.e_J1CommCommandId.SITO_UPDATE;

                    // GetIntervento      = 0x3B,
                    // GetInterventoAsync      = 0x3B,
                    case J1Commands.GETINTERVENTO:
                    case J1Commands.GETINTERVENTOASYNC:
                        return (byte)J1Commands.e_J1CommCommandId.INTERVENTO_GET;

                    // CreateIntervento      = 0x3C,
                    case J1Commands.CREATEINTERVENTO:
                        return (byte)J1Commands.e_J1CommCommandId.INTERVENTO_CREATE;

                    // UpdateIntervento      = 0x3D,
                    // UpdateInterventoAsync = 0x3D
                    case J1Commands.UPDATEINTERVENTOASYNC:
                    case J1Commands.UPDATEINTERVENTO:
                        return (byte)J1Commands.e_J1CommCommandId.INTERVENTO_UPDATE;

                    // ListIntervento      = 0x3E,
                    // ListInterventoAsync      = 0x3E,
                    case J1Commands.LISTINTERVENTO:
                    case J1Commands.LISTINTERVENTOASYNC:
                        return (byte)J1Commands.e_J1CommCommandId.INTERVENTO_LIST_GET;

                    // CreateOperatoreAsync      = 0x3F,
                    // CreateOperatore      = 0x3F,
                    case J1Commands.CREATEOPERATORE:
                    case J1Commands.CREATEOPERATOREASYNC:
                        return (byte)J1Commands.e_J1CommCommandId.OPERATOR_CREATE;

                    // UpdateOperatoreAsync      = 0x40,
                    // UpdateOperatore      = 0x40,
                    case J1Commands.UPDATEOPERATORE:
                    case J1Commands.UPDATEOPERATOREASYNC:
                        return (byte)J1Commands.e_J1CommCommandId.OPERATOR_UPDATE;

                    // DeleteOperatoreAsync      = 0x41,
                    // DeleteOperatore      = 0x41,
                    case J1Commands.DELETEOPERATORE:
                    case J1Commands.DELETEOPERATOREASYNC:
                        return (byte)J1Commands.e_J1CommCommandId.OPERATOR_DELETE;

                    // CreateAnalysis      = 0x42,
                    case J1Commands.CREATEANALYSIS:
                        return (byte)J1Commands.e_J1CommCommandId.ANALYSIS_CREATE;

                    // UpdateAnalysis      = 0x49,
                    case J1Commands.UPDATEANALYSIS:
                        return (byte)J1Commands.e_J1CommCommandId.ANALYSIS_UPDATE;

                    // OperatorCurrentSet      = 0x4a,
                    case J1Commands.OPERATORCURRENTSET:
                        return (byte)J1Commands.e_J1CommCommandId.OPERATOR_SET;

                    // FuelCreate      = 0x43,
                    case J1Commands.FUELCREATE:
                    case J1Commands.FUELCREATEASYNC:
                        return (byte)J1Commands.e_J1CommCommandId.FUEL_CREATE;

                    // FuelUpdate      = 0x44,
                    case J1Commands.FUELUPDATE:
                    case J1Commands.FUELUPDATEASYNC:
                        return (byte)J1Commands.e_J1CommCommandId.FUEL_UPDATE;

                    // FuelDelete      = 0x45,
                    case J1Commands.FUELDELETE:
                    case J1Commands.FUELDELETEASYNC:
                        return (byte)J1Commands.e_J1CommCommandId.FUEL_DELETE;

                    // DeleteClienteAsync      = 0x46,
                    case J1Commands.DELETECLIENTEASYNC:
                        return (byte)J1Commands.e_J1CommCommandId.CLIENTE_DELETE;

                    // PrinterHeaderGet          = 0x51
                    case J1Commands.PRINTHEADERGET:
                    case J1Commands.PRINTHEADERGETASYNC:
                        return (byte)J1Commands.e_J1CommCommandId.PRINTER_HEADER_GET;

                    // PrinterHeaderSet          = 0x52
                    case J1Commands.PRINTHEADERSET:
                    case J1Commands.PRINTHEADERSETASYNC:
                        return (byte)J1Commands.e_J1CommCommandId.PRINTER_HEADER_SET;

                    // PrinterMeasureListGet    = 0x53
                    case J1Commands.PRINTMEASURELISTGET:
                    case J1Commands.PRINTMEASURELISTGETASYNC:
                        return (byte)J1Commands.e_J1CommCommandId.PRINTER_MEASURE_LIST_GET;

                    // PrinterArchiveMeasurePrint    = 0x54
                    case J1Commands.ARCHIVEMEASUREPRINT:
                        return (byte)J1Commands.e_J1CommCommandId.PRINTER_ARCHIVE_MEASURE_PRINT;

                    // PrinterMeasureList        = 0x55
                    case J1Commands.PRINTMEASURELIST:
                        return (byte)J1Commands.e_J1CommCommandId.PRINTER_MEASURE_LIST;

                    // PrinterMeasureListAfterPopup = 0x60
                    case "PrintMeasureListAfterPopup":
                        return (byte)J1Commands.e_J1CommCommandId.PRINTER_MEASURE_LIST_AFTER_POPUP;

                    // Reached by any name not listed above, including null, and names that differ
                    // only in case, such as "snapshot".
                    default:
                        throw new Exception($"RPC {rpcName} not valid");
                }

            } catch (Exception e) {

                // Logs through Logger.E directly. The rejected name appears only inside the
                // exception message.
                MITEVEX.Utility.Core.Logger.E($"J1COMM rpc mapping error", e);

                // 0 is not a value of e_J1CommCommandId, so J1BuildHeader returns a header with id
                // byte 0 instead of failing.
                return 0;
            }
        }


        // log util method
        static void J1EXT_D(string message,  [System.Runtime.CompilerServices.CallerMemberName] string caller = "J1EXT_I") => MITEVEX.Utility.Core.Logger.DS(message,null,null, caller);
        /// <summary>
        /// Like J1EXT_D above, this forwards to the shared Logger, here its WS method, with
        /// optional raw bytes and no exception. CallerMemberName makes the compiler pass the
        /// calling method's name as caller.
        /// </summary>
        static void J1EXT_W(string message,byte[] raw=null, [System.Runtime.CompilerServices.CallerMemberName] string caller = "J1EXT_W") => MITEVEX.Utility.Core.Logger.WS(message,raw,null, caller);
        /// <summary>
        /// Passes both the raw bytes and the exception to Logger.ES. raw and ex may be null, as in
        /// the J1GetPayload catch.
        /// </summary>
        static void J1EXT_E(string message, byte[]? raw = null, Exception ex = null, [System.Runtime.CompilerServices.CallerMemberName] string caller = "J1EXT_E") => MITEVEX.Utility.Core.Logger.ES(message,raw,ex, caller);

    }


}
