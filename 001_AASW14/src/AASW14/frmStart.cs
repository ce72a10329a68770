/*
 * Reads a device's configuration over a serial port, lets the user edit six header text lines, and
 * writes the configuration back in frames before sending a reboot command. The form's Load handler
 * starts _portFind on a worker task, and it runs _portTest for each serial port. That test is a
 * chain of request callbacks: _versionRequest, _versionOk, _readConfig, _readConfigOk. Writing
 * follows a second chain, btnWrite_Click, _write, _writeOk (repeated per frame), then the reboot
 * request. Workers and callbacks share state through plain fields: progress values, the task
 * fields (null means idle) and the current port name. tmrRefresh_Tick polls those fields on the UI
 * thread to update the status strip.
 */
using MITEVEX.Lang.Core;
using SW;
using MITEVEX.Utility.Core;
using MITEVEX.VCom;
using MITEVEX.VComSerial;
using MITEVEX.Winforms;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using EllaLio.Core;
using EllaLio.Core.Communication;
using EllaLio.Core.Data.Analyzer;
using EllaLio.Core.Data.Models;
using EllaLio.Core.K1;
using EllaLio.Core.K1.Data.Analyzer;
using Language = MITEVEX.Lang.Core.Language;

namespace AASW14
{
/// <summary>
/// Main window: device discovery, configuration read, header editing and configuration write all
/// run from this form's fields and handlers.
/// </summary>
public class frmStart : Form
{
    /// <summary>
    /// Serial port in use; an empty string means no device, and _connect and btnWrite_Click refuse
    /// to act on it.
    /// </summary>
    string _portName;
    /// <summary>
    /// Port-scan task; it stays non-null while _portFind runs, which both hides error dialogs from
    /// the test chain and makes lblConnection_Click cancel instead of starting a new scan.
    /// </summary>
    Task _findPortTask;
    /// <summary>
    /// Write task; the field stays non-null from btnWrite_Click until the write chain succeeds or
    /// fails, even after the task's delegate has returned, so it acts as a busy flag.
    /// </summary>
    Task _writeTask;
    /// <summary>
    /// Port-test task; the callbacks at the end of the version/read chain set it back to null, and
    /// _portFind polls for that null to know the test is done.
    /// </summary>
    Task _portTestTask;
    /// <summary>
    /// Set only by _readConfigOk after a full configuration was read; _portFind stops scanning when
    /// it sees it.
    /// </summary>
    bool _portTestFinallyOk;
    /// <summary>
    /// Replaced before each scan step, test and write, so a Cancel reaches whichever operation
    /// created the current source.
    /// </summary>
    CancellationTokenSource _tokenSource;
    LibCommunicationManager _commMngr;
    /// <summary>
    /// Percent for the status bar; tmrRefresh_Tick shows the bar only for values strictly between 0
    /// and 100, so 0 and 100 both mean idle.
    /// </summary>
    int _progress;
    string _progressText;
    /// <summary>
    /// Configuration read from the device; null until _readConfigOk succeeds, and btnWrite_Click
    /// refuses to write while it is null.
    /// </summary>
    EEpConfiguration _eepConfig;
    /// <summary>
    /// Buffer and write position for assembling a multi-frame configuration read in _readConfigOk.
    /// </summary>
    byte[] _readBuffer;
    int _readOffset;
    /// <summary>
    /// Queue of write frames still to send; _write fills it when null or empty and removes the head
    /// on each send.
    /// </summary>
    List<Request> _writeRequests;
    /// <summary>
    /// Set when a typed or pasted character was rejected; tmrRefresh_Tick consumes it to beep and
    /// tint the focused box.
    /// </summary>
    bool _invalidChar;
    List<Language> _languages;
    /// <summary>
    /// Maximum configuration bytes carried in one write frame by _nextFrame.
    /// </summary>
    int _frameSize = 570;

    /// <summary>
    /// Static keys passed to the CRC addon utility in _getLog.
    /// </summary>
    static readonly ulong _key1 = 0x0UL;
    static readonly ulong _key2 = 0x0UL;
//*****************************************************
    public frmStart()
    {
        // Designer setup must run first so the controls exist before Load touches them.
        InitializeComponent();
        ISave save = new SaveW10();
        ISerilogCreator serilogCreator = new SeriloggerW10Single();
        // Logger is set up with Fatal as both level arguments before any other code that logs.
        Logger.Init(StringDecoder.GetString("", 60176), save.LogDirectory(AASW14Constants.PRJ, StringDecoder.GetString("", 59471)), StringDecoder.GetString("", 62197), StringDecoder.GetString("", 59962), serilogCreator, SerilogConfig.e_LogEventLevel.Fatal, SerilogConfig.e_LogEventLevel.Fatal, null);
        // Language initialization
        _languages = new List<Language>()
        {
            new Language(e_Languages.PT),
            new Language(e_Languages.EN),
            new Language(e_Languages.ES),
            new Language(e_Languages.FR),
            new Language(e_Languages.TR),
            new Language(e_Languages.ZH),
            new Language(e_Languages.AR)
        };
        LanguageManager.Instance.Init(_languages[0].ISOCodeComplete, _languages, Application.StartupPath);
    }
//*****************************************************
    void ShowError(string message, Exception exception = null)
    {
        // Logs the error with its exception before showing a modal error box; worker threads and
        // request callbacks also call this, so the box can appear from a non-UI thread.
        Logger.E(StringDecoder.GetString("", 61403), exception, message);
        MessageBox.Show(message, LanguageManager.Instance[702], MessageBoxButtons.OK, MessageBoxIcon.Hand);
    }
//*****************************************************
static string _getLog() { return MITEVEX.Utility.Core.Utility.Log(new ulong[] { _key1, _key2 }); }
//*****************************************************
    private void frmStart_Load(object sender, EventArgs e)
    {
        try
        {
            try
            {
                // A missing or unreadable logo file is not an error: the picture box is simply
                // left empty.
                pbxLogo.Image = Image.FromFile("logo.png");
            }
            catch
            {
                pbxLogo.Image = null;
            }
            System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.InstalledUICulture;
            // The installed UI culture's two-letter code is compared against two decoded codes; a
            // match selects PT or ES, and any other culture falls back to EN.
            if (culture.TwoLetterISOLanguageName.ToUpperInvariant() == StringDecoder.GetString("", 58415))
                Language_Set(e_Languages.PT);
            else if (culture.TwoLetterISOLanguageName.ToUpperInvariant() == StringDecoder.GetString("", 63680))
                Language_Set(e_Languages.ES);
            else
                Language_Set(e_Languages.EN);

            // Each header box carries its counter label in Tag; txtHeader_TextChanged casts Tag to
            // Label, so these must be set before any text change fires.
            txtHeaderLine_L1.Tag = lblCount_L1;
            txtHeaderLine_L2.Tag = lblCount_L2;
            txtHeaderLine_L3.Tag = lblCount_L3;
            txtHeaderLine_L4.Tag = lblCount_L4;
            txtHeaderLine_L5.Tag = lblCount_L5;
            txtHeaderLine_L6.Tag = lblCount_L6;
            // Starts with no port and empty header lines so btnWrite_Click refuses to write until
            // a device is found.
            _portName = "";
            HeaderLines_Set();
            // Drivers are installed before the USB watcher and port scan start, so the scan can
            // see ports the drivers create.
            InstallDrivers();
            // USB_Changed runs on plug and unplug events and can start a port test on its own.
            USBDetector.Register(USB_Changed, s => Logger.i(s));
            _tokenSource = new CancellationTokenSource();
            // Port scanning runs off the UI thread because _portFind blocks for up to 10 seconds
            // per port.
            _findPortTask = Task.Factory.StartNew(_portFind);
            // The refresh timer is enabled last, after the fields it reads have been set.
            tmrRefresh.Enabled = true;
        }
        catch (Exception ex)
        {
            ShowError(StringDecoder.GetString("", 63518), ex);
        }
    }
//*****************************************************
    void InstallDrivers()
    {
        try
        {
            // The installer runs once per user settings store; after a run that finishes in time,
            // the saved flag skips it on later starts.
            if (Properties.Settings.Default.DriversInstalled)
            {
                Logger.D(StringDecoder.GetString("", 62318), StringDecoder.GetString("", 61581));
                return;
            }
            Process process;
            // Picks one of two installer commands by OS bitness.
            if (Environment.Is64BitOperatingSystem)
                process = Process.Start(StringDecoder.GetString("", 62620));
            else
                process = Process.Start(StringDecoder.GetString("", 60786));
            Logger.D(StringDecoder.GetString("", 62318), StringDecoder.GetString("", 61212));
            // Waits at most 30 seconds; the flag is saved only if the process exited within that
            // time, whatever its exit code, so a slow install is retried on the next start.
            if (process.WaitForExit(30000))
            {
                Properties.Settings.Default.DriversInstalled = true;
                Properties.Settings.Default.Save();
            }
        }
        catch (Exception ex)
        {
            ShowError(StringDecoder.GetString("", 60935), ex);
        }
    }
//*****************************************************
    void Language_Set(e_Languages language)
    {
        try
        {
            // Re-initializes the manager with the matching language's ISO code; an ID not in the
            // list leaves the current language unchanged.
            foreach (var l in LanguageManager.Instance.Languages)
                if (l.ID == language)
                    LanguageManager.Instance.Init(l.ISOCodeComplete, _languages, Application.StartupPath);

            // Window title combines a translated caption, project and protocol constants, the
            // build value and a _BETA suffix when BETA_VERSION is set.
            Text = LanguageManager.Instance[3006] + " - " + AASW14Constants.PRJ + LibConstants.PRJ_ADD + " - " + AASW14Constants.PROTOCOL + " - " + AASW14Constants.SVN_BUILD + (AASW14Constants.BETA_VERSION ? "_BETA" : "");
            lblFlash.Text = LanguageManager.Instance[531];
            btnWrite.Text = LanguageManager.Instance[47].ToUpperInvariant();
            btnLanguages.ToolTipText = LanguageManager.Instance[770];
            // Clearing the cached state tag forces the next tmrRefresh_Tick to rewrite the
            // connection label in the new language.
            lblConnectionIcon.Tag = null;

            // Menu build
            foreach (var l in LanguageManager.Instance.Languages)
                switch (l.ID)
                {
                    case MITEVEX.Lang.Core.e_Languages.AR:
                        {
                            // The flag bytes are wrapped in a stream only for decoding into an
                            // Image.
                            using (MemoryStream ms = new MemoryStream(l.Flag))
                                mniAR.Image = Image.FromStream(ms);
                            mniAR.Text = l.ID.ToString();
                            mniAR.Tag = l.ID;
                            break;
                        }
                    case MITEVEX.Lang.Core.e_Languages.EN:
                        {
                            using (MemoryStream ms = new MemoryStream(l.Flag))
                                mniEN.Image = Image.FromStream(ms);
                            mniEN.Text = l.ID.ToString();
                            mniEN.Tag = l.ID;
                            break;
                        }
                    case MITEVEX.Lang.Core.e_Languages.ES:
                        {
                            using (MemoryStream ms = new MemoryStream(l.Flag))
                                mniES.Image = Image.FromStream(ms);
                            mniES.Text = l.ID.ToString();
                            mniES.Tag = l.ID;
                            break;
                        }
                    case MITEVEX.Lang.Core.e_Languages.FR:
                        {
                            using (MemoryStream ms = new MemoryStream(l.Flag))
                                mniFR.Image = Image.FromStream(ms);
                            mniFR.Text = l.ID.ToString();
                            mniFR.Tag = l.ID;
                            break;
                        }
                    case MITEVEX.Lang.Core.e_Languages.PT:
                        {
                            using (MemoryStream ms = new MemoryStream(l.Flag))
                                mniPT.Image = Image.FromStream(ms);
                            mniPT.Text = l.ID.ToString();
                            mniPT.Tag = l.ID;
                            break;
                        }
                    case MITEVEX.Lang.Core.e_Languages.TR:
                        {
                            using (MemoryStream ms = new MemoryStream(l.Flag))
                                mniTR.Image = Image.FromStream(ms);
                            mniTR.Text = l.ID.ToString();
                            mniTR.Tag = l.ID;
                            break;
                        }
                }
        }
        catch (Exception ex)
        {
            ShowError(StringDecoder.GetString("", 57552), ex);
        }
    }
//*****************************************************
    void _portFind()
    {
        try
        {
            // Runs on a worker task; it reports progress through fields that tmrRefresh_Tick
            // polls.
            _progress = 1;
            _progressText = LanguageManager.Instance[761];
            // With no serial ports the loop is skipped and _portName is cleared below.
            string[] ports = MITEVEX.VComSerial.VComSerial.GetSerialPorts();
            for (int i = 0; i < ports.Length; i++)
            {
                // lblConnection_Click cancels the source created for the port under test, and this
                // check sees that cancel at the start of the next iteration.
                if (_tokenSource != null && _tokenSource.IsCancellationRequested) break;

                _portName = ports[i];
                // Drops any manager from the previous port so _connect opens a new one on this
                // port.
                disconnect();
                _portTestFinallyOk = false;
                // Percent of ports visited, e.g. with 4 ports: 25, 50, 75, 100; the last value
                // hides the bar in tmrRefresh_Tick.
                _progress = (i + 1) * 100 / ports.Length;
                _progressText = LanguageManager.Instance[761] + StringDecoder.GetString("", 62484) + _portName;

                _tokenSource = new CancellationTokenSource();
                // The test task only sends a request; the result comes back through callbacks,
                // which clear _portTestTask when the chain ends.
                _portTestTask = Task.Factory.StartNew(_portTest);

                Stopwatch sw = Stopwatch.StartNew();
                // Polls every 100 ms for up to 10 seconds for the callback chain to set
                // _portTestTask to null.
                while (_portTestTask != null && sw.ElapsedMilliseconds < 10000)
                    System.Threading.Thread.Sleep(100);

                // A full configuration read on this port ends the scan with _portName left on it.
                if (_portTestFinallyOk) break;

                // Clears the field after a timeout too, so the next port and USB_Changed do not
                // treat a stalled test as still running.
                _portTestTask = null;
            }
            // No port passed, so btnWrite_Click and the refresh logic treat the device as absent.
            if (!_portTestFinallyOk)
                _portName = "";
        }
        catch (Exception ex)
        {
            ShowError(LanguageManager.Instance[61], ex);
        }
        finally
        {
            // Clearing this field lets later test errors show dialogs again, and lets
            // tmrRefresh_Tick leave the scanning display.
            _findPortTask = null;
            _progress = 100;
        }
    }
//*****************************************************
    void USB_Changed(bool plugged, string portName)
    {
        try
        {
            // On plug, a test starts only when neither a test nor a write is running; otherwise
            // only the port name changes.
            if (plugged)
            {
                _portName = portName;
                if (_portTestTask == null && _writeTask == null)
                {
                    _tokenSource = new CancellationTokenSource();
                    _portTestTask = Task.Factory.StartNew(_portTest);
                }
            }
            else
            {
                _portName = "";
                // On unplug, cancels the running operation's source and resets the progress
                // display to idle.
                if (_tokenSource != null)
                    _tokenSource.Cancel();
                _portTestTask = null;
                _progress = 0;
                _progressText = "";
            }
        }
        catch (Exception ex)
        {
            ShowError(StringDecoder.GetString("", 60895), ex);
        }
    }
//*****************************************************
    void HeaderLines_Set(string line1 = "", string line2 = "", string line3 = "", string line4 = "", string line5 = "", string line6 = "")
    {
        try
        {
            // Callers include worker threads and callbacks; Invoke marshals the update onto the UI
            // thread and waits for it.
            if (statusStrip.InvokeRequired)
            {
                // Every call replaces all six lines; calling with no arguments clears them.
                statusStrip.Invoke(new MethodInvoker(() =>
                {
                    txtHeaderLine_L1.Text = line1;
                    txtHeaderLine_L2.Text = line2;
                    txtHeaderLine_L3.Text = line3;
                    txtHeaderLine_L4.Text = line4;
                    txtHeaderLine_L5.Text = line5;
                    txtHeaderLine_L6.Text = line6;
                }));
            }
            else
            {
                txtHeaderLine_L1.Text = line1;
                txtHeaderLine_L2.Text = line2;
                txtHeaderLine_L3.Text = line3;
                txtHeaderLine_L4.Text = line4;
                txtHeaderLine_L5.Text = line5;
                txtHeaderLine_L6.Text = line6;
            }
        }
        catch { }
    }
//*****************************************************
    void Controls_Enable(bool enabled)
    {
        try
        {
            // Same marshalling as HeaderLines_Set; enables or disables the six header boxes and
            // the write button together.
            if (statusStrip.InvokeRequired)
            {
                statusStrip.Invoke(new MethodInvoker(() =>
                {
                    txtHeaderLine_L1.Enabled = txtHeaderLine_L2.Enabled = txtHeaderLine_L3.Enabled = txtHeaderLine_L4.Enabled = txtHeaderLine_L5.Enabled = txtHeaderLine_L6.Enabled = btnWrite.Enabled = enabled;
                }));
            }
            else
            {
                txtHeaderLine_L1.Enabled = txtHeaderLine_L2.Enabled = txtHeaderLine_L3.Enabled = txtHeaderLine_L4.Enabled = txtHeaderLine_L5.Enabled = txtHeaderLine_L6.Enabled = btnWrite.Enabled = enabled;
            }
        }
        catch { }
    }
//*****************************************************
    private void btnWrite_Click(object sender, EventArgs e)
    {
        try
        {
            // A write needs both a port and a configuration from _readConfigOk, because _write
            // edits that configuration.
            if (string.IsNullOrEmpty(_portName) || _eepConfig == null)
            {
                MessageBox.Show(LanguageManager.Instance[60], LanguageManager.Instance[2900], MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            // At least one header line must be non-empty.
            if (txtHeaderLine_L1.Text.Length == 0 && txtHeaderLine_L2.Text.Length == 0 && txtHeaderLine_L3.Text.Length == 0 &&
                txtHeaderLine_L4.Text.Length == 0 && txtHeaderLine_L5.Text.Length == 0 && txtHeaderLine_L6.Text.Length == 0)
            {
                txtHeaderLine_L1.Focus();
                MessageBox.Show(LanguageManager.Instance[2912], LanguageManager.Instance[2900], MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            // Refuses to start while a test or write chain is still marked busy.
            if (_writeTask != null || _portTestTask != null)
            {
                MessageBox.Show(LanguageManager.Instance[2954], LanguageManager.Instance[2900], MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            btnWrite.BackColor = SystemColors.Control;
            // A fresh source for this write; _write does not check it.
            _tokenSource = new CancellationTokenSource();
            _writeTask = Task.Factory.StartNew(_write);
        }
        catch (Exception ex)
        {
            ShowError(LanguageManager.Instance[61], ex);
        }
    }
//*****************************************************
    byte[] _readConfigCommand()
    {
        // Fixed 14-byte read request using the same header layout as _nextFrame: bytes 8 and 9
        // hold the frame count (0) and bytes 10 and 11 hold the size (2).
        return new byte[] { 0x01, EllaLio.Core.Communication.Commands.READ_CONFIGURATION_FUNCTION, EllaLio.Core.Communication.Commands.PRIV_MANUFACT, 0xFF, EllaLio.Core.Communication.Commands.PROTOCOL_MINOR, EllaLio.Core.Communication.Commands.PROTOCOL_MAJOR, 0xFF, 0xFF, 0x00, 0x00, 0x02, 0x00, 0x00, 0x00 };
    }
//*****************************************************
    byte[] _nextFrame(byte[] data, int frameSize, out short frameCount, out byte[] command)
    {
        // Frame count field is data.Length / frameSize by integer division; with 1200 bytes and
        // frames of 570 the three calls give 2, 1, 0, the frames still to follow.
        byte[] count = BitConverter.GetBytes((short)(data.Length / frameSize));
        frameCount = (short)(data.Length / frameSize);

        // The frame holds frameSize bytes, or all that is left if fewer.
        short length = (short)frameSize;
        if (data.Length < frameSize)
            length = (short)data.Length;

        byte[] frame = new byte[length];
        Array.Copy(data, frame, frame.Length);
        // Size field is payload length plus 2; BitConverter uses host byte order, and only the low
        // two bytes of the int are used.
        byte[] size = BitConverter.GetBytes(length + 2);
        // 14-byte header; bytes 8 and 9 carry the count and 10 and 11 the size, as in
        // _readConfigCommand.
        byte[] header = { 0x01, EllaLio.Core.Communication.Commands.WRITE_CONFIGURATION_FUNCTION, EllaLio.Core.Communication.Commands.PRIV_MANUFACT, 0xFF, EllaLio.Core.Communication.Commands.PROTOCOL_MINOR, EllaLio.Core.Communication.Commands.PROTOCOL_MAJOR, 0xFF, 0xFF, count[0], count[1], size[0], size[1], 0x00, 0x00 };

        command = new byte[header.Length + frame.Length];
        Array.Copy(header, command, header.Length);
        Array.Copy(frame, 0, command, header.Length, frame.Length);

        // Returns the unsent remainder; the caller loops until it is empty. With 1200 bytes: 630,
        // then 60, then 0.
        byte[] rest = new byte[data.Length - length];
        if (rest.Length != 0)
            Array.Copy(data, length, rest, 0, rest.Length);
        return rest;
    }
//*****************************************************
    void _write()
    {
        try
        {
            // The frame list is built once per write; later calls from _writeOk reuse it to send
            // the next frame.
            if (_writeRequests == null || _writeRequests.Count == 0)
            {
                _writeRequests = new List<Request>();
                // The configuration is a struct, so it is copied, its header set, and assigned
                // back for the change to take effect.
                K1DataStructs.EEPCONFIGURATION config = _eepConfig.Instance;
                config.printerUser.header = _headerBytes();
                _eepConfig.Instance = config;

                // Only the first STRUCT_K1_EEPCONFIGURATION_LENGTH_4 bytes of the raw
                // configuration are sent.
                byte[] data = new byte[K1DataStructs.STRUCT_K1_EEPCONFIGURATION_LENGTH_4];
                Array.Copy(_eepConfig.ToRawByte(), data, data.Length);
                short frameCount;
                byte[] command;
                do
                {
                    data = _nextFrame(data, _frameSize, out frameCount, out command);
                    // Every frame shares the same callbacks; _writeOk calls _write again while
                    // frames remain.
                    Request request = new Request(null, default(Request.e_SessionPath));
                    request.Command = command;
                    request.Action = _writeOk;
                    request.ActionFail = _writeFail;
                    _writeRequests.Add(request);
                } while (data.Length != 0);
            }

            _progressText = LanguageManager.Instance[100];
            // Progress is 100 / (frames left + 1); with 3 frames the calls give 25, 33, 50, and
            // the reboot step sets 90.
            _progress = 100 / (_writeRequests.Count + 1);
            // _connect returns an open manager or throws; false here means the port name is empty.
            if (_connect())
            {
                // Each send takes the head of the queue and gives it the CRC addon, so every frame
                // is sent with one.
                _writeRequests[0].CRCAddon = _getLog();
                Request first = _writeRequests[0];
                _writeRequests.RemoveAt(0);
                _commMngr.AddRequest(first, false);
            }
            else
            {
                MessageBox.Show(string.Format(LanguageManager.Instance[90], _portName), LanguageManager.Instance[702], MessageBoxButtons.OK, MessageBoxIcon.Hand);
                _writeTask = null;
            }
        }
        catch (Exception ex)
        {
            // On an exception the queue is dropped so the next write rebuilds it from the current
            // text boxes.
            _writeTask = null;
            _writeRequests = null;
            ShowError(LanguageManager.Instance[2950] + StringDecoder.GetString("", 58272), ex);
        }
    }
//*****************************************************
    byte[] _headerBytes()
    {
        // Builds a fixed-size block of six rows, each STRUCT_HEADER_ROW_LENGTH bytes.
        List<byte> header = new List<byte>();
        foreach (TextBox txt in new[] { txtHeaderLine_L1, txtHeaderLine_L2, txtHeaderLine_L3, txtHeaderLine_L4, txtHeaderLine_L5, txtHeaderLine_L6 })
        {
            // UTF-8 encodes characters 128 to 255 as two bytes, so a row's byte count can exceed
            // its character count; e.g. "Café" is 5 bytes.
            byte[] line = Encoding.UTF8.GetBytes(txt.Text);
            for (int i = 0; i < DataStructs.STRUCT_HEADER_ROW_LENGTH; i++)
                header.Add(i < line.Length ? line[i] : (byte)0);
        }
        return header.ToArray();
    }
//*****************************************************
    void _writeFail(string message, Request request, Exception exception = null, H2PeriodicStats stats = null)
    {
        // Any failed frame ends the write: the connection is dropped and the queue cleared, so a
        // retry starts again from the first frame.
        _progress = 100;
        disconnect();
        ShowError(LanguageManager.Instance[2950] + StringDecoder.GetString("", 61270), null);
        _writeTask = null;
        _writeRequests = null;
    }
//*****************************************************
    void _writeOk(byte[] answer, object state)
    {
        try
        {
            // The answer's function code must echo the write function; any other code ends the
            // write as an error.
            if (answer[EllaLio.Core.Communication.Commands.WRITE_FUNCTION_CODE_INDEX] == EllaLio.Core.Communication.Commands.WRITE_CONFIGURATION_FUNCTION)
            {
                // More frames queued: send the next one and wait for its answer.
                if (_writeRequests != null && _writeRequests.Count > 0)
                {
                    _write();
                    return;
                }

                byte[] reboot = EllaLio.Core.Communication.Commands.REBOOT;
                // Sets the privilege level in the reboot command before sending it.
                reboot[EllaLio.Core.Communication.Commands.PRIVILEGES_LEVEL_INDEX] = EllaLio.Core.Communication.Commands.PRIV_MANUFACT;
                Request request = new Request(null, default(Request.e_SessionPath));
                request.Command = reboot;
                request.Action = _rebootOk;
                request.ActionFail = _rebootFail;
                request.CRCAddon = _getLog();
                _progress = 90;
                _progressText = LanguageManager.Instance[224];
                _commMngr.AddRequest(request, false);
                // Waits 1.5 seconds after queueing the reboot, then reports success without
                // waiting for its answer.
                for (int i = 0; i < 15; i++)
                    System.Threading.Thread.Sleep(100);

                _writeTask = null;
                _progress = 100;
                // Clears the header boxes after a successful write.
                HeaderLines_Set();
                MessageBox.Show(LanguageManager.Instance[102] + StringDecoder.GetString("", 58739) + LanguageManager.Instance[180], LanguageManager.Instance[102], MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                // The error text includes the answer byte at HEADER_LENGTH, formatted with a
                // decoded format string.
                ShowError(LanguageManager.Instance[2950] + StringDecoder.GetString("", 60995) + answer[EllaLio.Core.Communication.Commands.HEADER_LENGTH].ToString(StringDecoder.GetString("", 63368)), null);
                _progress = 100;
                disconnect();
                _writeTask = null;
                _writeRequests = null;
            }
        }
        catch (Exception ex)
        {
            ShowError(LanguageManager.Instance[2950] + StringDecoder.GetString("", 62351), ex);
            _progress = 100;
            disconnect();
            _writeTask = null;
        }
    }
//*****************************************************
    void _rebootFail(string message, Request request, Exception exception = null, H2PeriodicStats stats = null)
    {
        // A failed reboot is handled the same way as a successful one.
        _rebootOk(null, null);
    }
//*****************************************************
    void _rebootOk(byte[] answer, object state)
    {
    }
//*****************************************************
    bool _connect()
    {
        // An empty port name is the only case that returns false; connection failures throw
        // instead.
        if (string.IsNullOrEmpty(_portName))
            return false;
        // Reuses an already open manager.
        if (_commMngr != null && _commMngr.IsOpen)
            return true;
        // A manager that exists but is closed is stopped and replaced.
        if (_commMngr != null)
            _commMngr.Stop(true);

        if (_commMngr?.IsOpen != true)
        {
            IVCom vcom = new MITEVEX.VComSerial.VComSerial();
            _commMngr = new LibCommunicationManager(vcom);
        }
        // Blocks the calling worker or callback thread until the connect call completes; a
        // non-zero result or a port that is not open throws below.
        int result = _commMngr.Connect(_portName, 2000, 2000, 3, 2000, default(CancellationToken), false, null).GetAwaiter().GetResult();
        if (!_commMngr.IsOpen || result != 0)
            throw new Exception(StringDecoder.GetString("", 61578) + _portName + StringDecoder.GetString("", 57908) + result.ToString());

        Logger.D(StringDecoder.GetString("", 60878) + _portName, StringDecoder.GetString("", 60696));
        return result == 0;
    }
//*****************************************************
    void disconnect()
    {
        try
        {
            // Errors while stopping are ignored, and the field is cleared so the next _connect
            // builds a new manager.
            if (_commMngr != null)
                _commMngr.Stop(true);
            _commMngr = null;
        }
        catch { }
    }
//*****************************************************
    void _portTest()
    {
        try
        {
            // Locks editing and clears the previous configuration and text, so a write cannot use
            // stale data during the test.
            Controls_Enable(false);
            _eepConfig = null;
            HeaderLines_Set();
            _progress = 10;
            _progressText = LanguageManager.Instance[75];
            _versionRequest();
        }
        catch (Exception ex)
        {
            // Errors stay silent during a port scan, where a failing port is expected; the field
            // is cleared so _portFind moves on.
            if (_findPortTask == null)
                ShowError(LanguageManager.Instance[61], ex);
            _portTestTask = null;
        }
    }
//*****************************************************
    void _versionRequest()
    {
        // Sets the operator privilege level in the version command before sending it.
        byte[] command = EllaLio.Core.Communication.Commands.VERSION;
        command[EllaLio.Core.Communication.Commands.PRIVILEGES_LEVEL_INDEX] = EllaLio.Core.Communication.Commands.OPERATOR;
        Request request = new Request(null, default(Request.e_SessionPath));
        request.Command = command;
        request.Action = _versionOk;
        request.ActionFail = _requestFail;

        if (_connect())
        {
            // A cancel that arrives while connecting ends the test before the request is queued.
            if (_tokenSource != null && _tokenSource.IsCancellationRequested)
            {
                _progress = 100;
                _portTestTask = null;
                return;
            }
            _progress = 20;
            _progressText = LanguageManager.Instance[75];
            _commMngr.AddRequest(request, false);
            return;
        }

        // Failure here also ends the test; the dialog appears only outside a scan.
        if (_findPortTask == null)
            MessageBox.Show(string.Format(LanguageManager.Instance[90], _portName), LanguageManager.Instance[702], MessageBoxButtons.OK, MessageBoxIcon.Hand);
        _progress = 100;
        _portTestTask = null;
    }
//*****************************************************
    void _versionOk(byte[] answer, object state)
    {
        try
        {
            e_VersionDataValidation validation = e_VersionDataValidation.NoData;
            // A null answer keeps NoData; an answer with fewer than 139 data bytes is WrongLength.
            if (answer != null)
            {
                if (CommunicationUtils.GetDataLength(answer) < 139)
                    validation = e_VersionDataValidation.WrongLength;
                else
                {
                    byte[] data = new byte[139];
                    // Copies 139 bytes starting after the protocol header for validation.
                    Array.Copy(answer, EllaLio.Core.Communication.Commands.HEADER_LENGTH, data, 0, 139);
                    validation = new K1VComVersionDataT(data).Validation;
                    // On success the chain continues with the configuration read; _portTestTask
                    // stays set until _readConfigOk finishes.
                    if (validation == e_VersionDataValidation.OK)
                        _readConfig();
                }
            }
            // Any result other than OK is reported with its numeric validation code.
            if (validation != e_VersionDataValidation.OK)
                ShowError(string.Concat(LanguageManager.Instance[88], Environment.NewLine, LanguageManager.Instance[702], StringDecoder.GetString("", 58860), ((byte)validation).ToString()), null);
        }
        catch (Exception ex)
        {
            ShowError(StringDecoder.GetString("", 63342), ex);
        }
    }
//*****************************************************
    void _readConfig()
    {
        // Resets the assembly state so the answers of this read start at offset 0.
        _readBuffer = null;
        _readOffset = 0;
        byte[] command = _readConfigCommand();
        Request request = new Request(null, default(Request.e_SessionPath));
        request.Command = command;
        request.Action = _readConfigOk;
        request.ActionFail = _requestFail;
        request.CRCAddon = _getLog();

        if (_connect())
        {
            // Same cancel check as in _versionRequest before the request is queued.
            if (_tokenSource != null && _tokenSource.IsCancellationRequested)
            {
                _progress = 100;
                _portTestTask = null;
                return;
            }
            _progress = 40;
            _progressText = LanguageManager.Instance[75];
            _commMngr.AddRequest(request, false);
            return;
        }

        if (_findPortTask == null)
            MessageBox.Show(string.Format(LanguageManager.Instance[90], _portName), LanguageManager.Instance[702], MessageBoxButtons.OK, MessageBoxIcon.Hand);
        _progress = 100;
        _portTestTask = null;
    }
//*****************************************************
    void _requestFail(string message, Request request, Exception exception = null, H2PeriodicStats stats = null)
    {
        // Shared failure callback for the version and configuration reads: it disconnects and ends
        // the test, showing a dialog only outside a scan.
        _progress = 100;
        disconnect();
        if (_findPortTask == null)
            MessageBox.Show(LanguageManager.Instance[61], LanguageManager.Instance[702], MessageBoxButtons.OK, MessageBoxIcon.Hand);
        _portTestTask = null;
    }
//*****************************************************
    void _readConfigOk(byte[] answer, object state)
    {
        try
        {
            if (answer != null)
            {
                try
                {
                    // The remaining-frames count in each answer decides whether this is the last
                    // part of the configuration.
                    int remainingFrames = CommunicationUtils.GetRemainingFrames(answer, false);
                    int length = CommunicationUtils.GetDataLength(answer);
                    int offset = EllaLio.Core.Communication.Commands.HEADER_LENGTH;
                    // Last frame: its data is copied at the current offset and the whole buffer
                    // becomes the configuration; a single-frame reply goes straight here with
                    // offset 0.
                    if (remainingFrames == 0)
                    {
                        if (_readBuffer == null)
                        {
                            _readOffset = 0;
                            _readBuffer = new byte[K1DataStructs.STRUCT_K1_EEPCONFIGURATION_LENGTH_4];
                        }
                        Array.Copy(answer, offset, _readBuffer, _readOffset, length);
                        _eepConfig = new EEpConfiguration(_readBuffer);
                        Array.Resize(ref _readBuffer, 0);
                        _readOffset = 0;
                        _readBuffer = null;

                        // Six rows of 48 bytes at offsets 0, 49, 98, 147, 196 and 245; NUL padding
                        // decoded here is stripped by txtHeader_TextChanged when the text is
                        // assigned.
                        string line1 = Encoding.UTF8.GetString(_eepConfig.Instance.printerUser.header, 0, 48);
                        string line2 = Encoding.UTF8.GetString(_eepConfig.Instance.printerUser.header, 49, 48);
                        string line3 = Encoding.UTF8.GetString(_eepConfig.Instance.printerUser.header, 98, 48);
                        string line4 = Encoding.UTF8.GetString(_eepConfig.Instance.printerUser.header, 147, 48);
                        string line5 = Encoding.UTF8.GetString(_eepConfig.Instance.printerUser.header, 196, 48);
                        string line6 = Encoding.UTF8.GetString(_eepConfig.Instance.printerUser.header, 245, 48);
                        HeaderLines_Set(line1, line2, line3, line4, line5, line6);
                        // Editing is enabled only once a full configuration exists.
                        Controls_Enable(true);
                        _progress = 100;
                        _portTestTask = null;
                        // Signals _portFind that this port passed; _portTestTask set to null ends
                        // its wait.
                        _portTestFinallyOk = true;
                    }
                    else
                    {
                        // A middle frame: appends its data and advances the offset for the next
                        // answer.
                        if (_readBuffer == null)
                        {
                            _readOffset = 0;
                            _readBuffer = new byte[K1DataStructs.STRUCT_K1_EEPCONFIGURATION_LENGTH_4];
                        }
                        Array.Copy(answer, offset, _readBuffer, _readOffset, length);
                        _readOffset += length;
                    }
                }
                catch (Exception ex)
                {
                    ShowError(StringDecoder.GetString("", 59383), ex);
                }
            }
            else
                ShowError(StringDecoder.GetString("", 58420), null);
        }
        catch (Exception ex)
        {
            // An outer failure ends the test and drops the connection.
            if (_findPortTask == null)
                ShowError(LanguageManager.Instance[61], ex);
            _progress = 100;
            disconnect();
            _portTestTask = null;
        }
    }
//*****************************************************
    private void txtHeader_TextChanged(object sender, EventArgs e)
    {
        TextBox txt = (TextBox)sender;
        try
        {
            // Unhooks the handler so assigning the filtered text below does not re-enter it;
            // finally hooks it back.
            txt.TextChanged -= txtHeader_TextChanged;
            bool invalid = false;
            string text = "";
            string original = txt.Text;
            for (int i = 0; i < original.Length; i++)
            {
                char c = original[i];
                // Keeps characters 32 to 255 and drops the rest, flagging that something was
                // dropped.
                if (c < 32 || c > 255)
                    invalid = true;
                else
                    text += c.ToString();
            }
            _invalidChar = invalid;
            txt.Text = text;

            Label counter = (Label)txt.Tag;
            // Counter shows characters left out of 24; e.g. 20 characters shows 4, and text over
            // 24 turns it red.
            counter.Text = (24 - text.Length).ToString();
            if (text.Length > 24)
                counter.ForeColor = Color.Red;
            else
                counter.ForeColor = SystemColors.ControlDark;
        }
        catch { }
        finally
        {
            txt.TextChanged += txtHeader_TextChanged;
        }
    }
//*****************************************************
    private void txtHeader_KeyPress(object sender, KeyPressEventArgs e)
    {
        try
        {
            // Enter moves focus to the next control in tab order.
            if (e.KeyChar == 13)
                SelectNextControl((Control)sender, true, false, false, false);
            // Backspace is let through before the character range check.
            if (e.KeyChar == 8)
                return;
            // Blocks control characters and anything above 255 at keystroke time, matching the
            // filter in txtHeader_TextChanged.
            if (e.KeyChar < ' ' || e.KeyChar > 255)
            {
                e.Handled = true;
                _invalidChar = true;
            }
        }
        catch (Exception ex)
        {
            ShowError(StringDecoder.GetString("", 61672), ex);
        }
    }
//*****************************************************
    private void frmStart_FormClosing(object sender, FormClosingEventArgs e)
    {
        try
        {
            // Closing is refused while a write is marked busy, unless its task ended Canceled or
            // Faulted.
            if (_writeTask != null &&
                _writeTask.Status != TaskStatus.Canceled &&
                _writeTask.Status != TaskStatus.Faulted)
            {
                MessageBox.Show(LanguageManager.Instance[2954], LanguageManager.Instance[2900], MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                e.Cancel = true;
                return;
            }
            disconnect();
        }
        catch { }
    }
//*****************************************************
    private void tmrRefresh_Tick(object sender, EventArgs e)
    {
        // The timer stops itself during the tick and restarts in finally, so a modal error dialog
        // cannot cause overlapping ticks.
        tmrRefresh.Enabled = false;
        try
        {
            tmrRefresh.Interval = 200;
            // Progress bar and label show only for values strictly between 0 and 100.
            if (_progress > 0 && _progress < 100)
            {
                if (!pbProgress.Visible) pbProgress.Visible = true;
                if (!lblProgress.Visible) lblProgress.Visible = true;
                if (pbProgress.Value != _progress) pbProgress.Value = _progress;
                if (lblProgress.Text != _progressText) lblProgress.Text = _progressText;
            }
            else
            {
                if (lblProgress.Text != "") lblProgress.Text = "";
                if (lblProgress.Visible) lblProgress.Visible = false;
                if (pbProgress.Visible) pbProgress.Visible = false;
            }

            // While scanning, the error icon stays and the label names the port being tried.
            if (_findPortTask != null)
            {
                lblConnectionIcon.Image = Properties.Resources.ErrorBitmap;
                if (!string.IsNullOrEmpty(_portName))
                {
                    lblConnectionIcon.Tag = StringDecoder.GetString("", 58876);
                    lblConnection.Text = LanguageManager.Instance[5] + StringDecoder.GetString("", 59603) + _portName;
                }
            }
            else if (!string.IsNullOrEmpty(_portName) && _commMngr != null && _commMngr.IsOpen)
            {
                // The Tag holds the last displayed state, so the icon and text are rewritten only
                // when the state changes or Language_Set cleared it.
                if (lblConnectionIcon.Tag == null || lblConnectionIcon.Tag.ToString() != StringDecoder.GetString("", 58915))
                {
                    lblConnectionIcon.Image = Properties.Resources.SplashBitmap;
                    lblConnectionIcon.Tag = StringDecoder.GetString("", 58915);
                    lblConnection.Text = LanguageManager.Instance[7] + StringDecoder.GetString("", 60366) + _portName;
                }
            }
            else if (lblConnectionIcon.Tag == null || lblConnectionIcon.Tag.ToString() != StringDecoder.GetString("", 59915))
            {
                lblConnectionIcon.Image = Properties.Resources.ErrorBitmap;
                lblConnectionIcon.Tag = StringDecoder.GetString("", 59915);
                lblConnection.Text = LanguageManager.Instance[2956];
                // Entering the disconnected state also clears the header boxes.
                HeaderLines_Set();
            }

            // A rejected character beeps once and tints only the focused header box orange; the
            // next tick turns it white again.
            Color backColor = _invalidChar ? Color.DarkOrange : Color.White;
            if (_invalidChar)
            {
                _invalidChar = false;
                Console.Beep(1500, 50);
            }
            foreach (TextBox txt in new[] { txtHeaderLine_L1, txtHeaderLine_L2, txtHeaderLine_L3, txtHeaderLine_L4, txtHeaderLine_L5, txtHeaderLine_L6 })
                if (txt.Focused)
                    txt.BackColor = backColor;

            string languageId = LanguageManager.Instance.ID?.ToString();
            // Updates the language button only when the current language ID differs from its text
            // and a flag image exists.
            if (!string.IsNullOrWhiteSpace(languageId) && btnLanguages.Text != languageId && LanguageManager.Instance.Flag != null)
            {
                using (MemoryStream ms = new MemoryStream(LanguageManager.Instance.Flag))
                    btnLanguages.Image = Image.FromStream(ms);
                btnLanguages.Text = LanguageManager.Instance.ID.ToString();
            }
        }
        catch (Exception ex)
        {
            // After an error the next tick waits 10 seconds, so a repeating failure does not open
            // a dialog every 200 ms.
            tmrRefresh.Interval = 10000;
            ShowError(StringDecoder.GetString("", 57410), ex);
        }
        finally
        {
            tmrRefresh.Enabled = true;
        }
    }
//*****************************************************
    private void lblConnection_Click(object sender, EventArgs e)
    {
        try
        {
            // Clicking during a scan cancels it; otherwise it starts a new scan.
            if (_findPortTask != null)
                _tokenSource.Cancel();
            else
            {
                _tokenSource = new CancellationTokenSource();
                _findPortTask = Task.Factory.StartNew(_portFind);
            }
        }
        catch (Exception ex)
        {
            ShowError(StringDecoder.GetString("", 59188), ex);
        }
    }
//*****************************************************
    private void mniLanguage_Click(object sender, EventArgs e)
    {
        try
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            // Tag holds the language ID set by Language_Set.
            Language_Set((e_Languages)item.Tag);
        }
        catch (Exception ex)
        {
            ShowError(StringDecoder.GetString("", 57516), ex);
        }
    }
//*****************************************************
    private void frmStart_HelpButtonClicked(object sender, CancelEventArgs e)
    {
        // Cancels the default help mode and shows the about box instead.
        e.Cancel = true;
        btnAbout_Click(sender, e);
    }
//************************************************
    private void btnAbout_Click(object sender, EventArgs e)
    {
        try
        {
            // The about dialog is modal and disposed when it closes.
            using (var f = new frmAbout())
                f.ShowDialog();
        }
        catch (Exception ex)
        {
            ShowError(StringDecoder.GetString("", 57828), ex);
        }
    }
//*****************************************************
    protected override void Dispose(bool disposing)
    {
        // Disposes the designer's component container, which holds the refresh timer.
        if (disposing && components != null)
            components.Dispose();
        base.Dispose(disposing);
    }
//*****************************************************
    private System.ComponentModel.IContainer components;
    /// <summary>
    /// Designer-created controls; the six header boxes pair with the six lblCount labels through
    /// Tag in frmStart_Load.
    /// </summary>
    private System.Windows.Forms.TextBox txtHeaderLine_L1;
    private System.Windows.Forms.StatusStrip statusStrip;
    private System.Windows.Forms.ToolStripStatusLabel lblConnectionIcon;
    private System.Windows.Forms.ToolStripStatusLabel lblConnection;
    private System.Windows.Forms.ToolStripProgressBar pbProgress;
    private System.Windows.Forms.Button btnWrite;
    private System.Windows.Forms.ToolStripStatusLabel lblProgress;
    private System.Windows.Forms.ToolStripStatusLabel lblStatus;
    private System.Windows.Forms.Timer tmrRefresh;
    private System.Windows.Forms.ToolStripDropDownButton btnLanguages;
    private System.Windows.Forms.ToolStripMenuItem mniPT;
    private System.Windows.Forms.ToolStripMenuItem mniES;
    private System.Windows.Forms.ToolStripMenuItem mniEN;
    private System.Windows.Forms.ToolStripDropDownButton btnAbout;
    private System.Windows.Forms.ToolStripMenuItem mniAR;
    private System.Windows.Forms.ToolStripMenuItem mniFR;
    private System.Windows.Forms.PictureBox pbxLogo;
    private System.Windows.Forms.Label lblFlash;
    private System.Windows.Forms.TextBox txtHeaderLine_L2;
    private System.Windows.Forms.TextBox txtHeaderLine_L3;
    private System.Windows.Forms.TextBox txtHeaderLine_L6;
    private System.Windows.Forms.TextBox txtHeaderLine_L5;
    private System.Windows.Forms.TextBox txtHeaderLine_L4;
    private System.Windows.Forms.Label lblCount_L1;
    private System.Windows.Forms.Label lblCount_L2;
    private System.Windows.Forms.Label lblCount_L4;
    private System.Windows.Forms.Label lblCount_L3;
    private System.Windows.Forms.Label lblCount_L6;
    private System.Windows.Forms.Label lblCount_L5;
    private System.Windows.Forms.ToolStripMenuItem mniTR;
//*****************************************************
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmStart));
        this.txtHeaderLine_L1 = new System.Windows.Forms.TextBox();
        this.statusStrip = new System.Windows.Forms.StatusStrip();
        this.lblConnectionIcon = new System.Windows.Forms.ToolStripStatusLabel();
        this.lblConnection = new System.Windows.Forms.ToolStripStatusLabel();
        this.lblStatus = new System.Windows.Forms.ToolStripStatusLabel();
        this.lblProgress = new System.Windows.Forms.ToolStripStatusLabel();
        this.pbProgress = new System.Windows.Forms.ToolStripProgressBar();
        this.btnAbout = new System.Windows.Forms.ToolStripDropDownButton();
        this.btnLanguages = new System.Windows.Forms.ToolStripDropDownButton();
        this.mniES = new System.Windows.Forms.ToolStripMenuItem();
        this.mniEN = new System.Windows.Forms.ToolStripMenuItem();
        this.mniPT = new System.Windows.Forms.ToolStripMenuItem();
        this.mniAR = new System.Windows.Forms.ToolStripMenuItem();
        this.mniFR = new System.Windows.Forms.ToolStripMenuItem();
        this.mniTR = new System.Windows.Forms.ToolStripMenuItem();
        this.btnWrite = new System.Windows.Forms.Button();
        this.tmrRefresh = new System.Windows.Forms.Timer(this.components);
        this.lblFlash = new System.Windows.Forms.Label();
        this.txtHeaderLine_L2 = new System.Windows.Forms.TextBox();
        this.txtHeaderLine_L3 = new System.Windows.Forms.TextBox();
        this.txtHeaderLine_L6 = new System.Windows.Forms.TextBox();
        this.txtHeaderLine_L5 = new System.Windows.Forms.TextBox();
        this.txtHeaderLine_L4 = new System.Windows.Forms.TextBox();
        this.pbxLogo = new System.Windows.Forms.PictureBox();
        this.lblCount_L1 = new System.Windows.Forms.Label();
        this.lblCount_L2 = new System.Windows.Forms.Label();
        this.lblCount_L4 = new System.Windows.Forms.Label();
        this.lblCount_L3 = new System.Windows.Forms.Label();
        this.lblCount_L6 = new System.Windows.Forms.Label();
        this.lblCount_L5 = new System.Windows.Forms.Label();
        this.statusStrip.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.pbxLogo)).BeginInit();
        this.SuspendLayout();
        // 
        // txtHeaderLine_L1
        // 
        this.txtHeaderLine_L1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.txtHeaderLine_L1.Enabled = false;
        this.txtHeaderLine_L1.Font = new System.Drawing.Font(StringDecoder.GetString("", 62480), 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.txtHeaderLine_L1.Location = new System.Drawing.Point(12, 149);
        this.txtHeaderLine_L1.Margin = new System.Windows.Forms.Padding(0);
        this.txtHeaderLine_L1.MaxLength = 24;
        this.txtHeaderLine_L1.Name = StringDecoder.GetString("", 63140);
        this.txtHeaderLine_L1.Size = new System.Drawing.Size(392, 38);
        this.txtHeaderLine_L1.TabIndex = 0;
        this.txtHeaderLine_L1.Text = StringDecoder.GetString("", 57449);
        this.txtHeaderLine_L1.TextChanged += new System.EventHandler(this.txtHeader_TextChanged);
        this.txtHeaderLine_L1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtHeader_KeyPress);
        // 
        // statusStrip
        // 
        this.statusStrip.AutoSize = false;
        this.statusStrip.ImageScalingSize = new System.Drawing.Size(20, 20);
        this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.lblConnectionIcon,
        this.lblConnection,
        this.lblStatus,
        this.lblProgress,
        this.pbProgress,
        this.btnAbout,
        this.btnLanguages});
        this.statusStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
        this.statusStrip.Location = new System.Drawing.Point(0, 490);
        this.statusStrip.Name = StringDecoder.GetString("", 59165);
        this.statusStrip.Padding = new System.Windows.Forms.Padding(1, 0, 19, 0);
        this.statusStrip.Size = new System.Drawing.Size(983, 32);
        this.statusStrip.SizingGrip = false;
        this.statusStrip.TabIndex = 2;
        // 
        // lblConnectionIcon
        // 
        this.lblConnectionIcon.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.lblConnectionIcon.Image = global::AASW14.Properties.Resources.ErrorBitmap;
        this.lblConnectionIcon.Name = StringDecoder.GetString("", 63463);
        this.lblConnectionIcon.Size = new System.Drawing.Size(20, 26);
        this.lblConnectionIcon.Text = StringDecoder.GetString("", 58436);
        this.lblConnectionIcon.Click += new System.EventHandler(this.lblConnection_Click);
        // 
        // lblConnection
        // 
        this.lblConnection.Name = StringDecoder.GetString("", 57983);
        this.lblConnection.Size = new System.Drawing.Size(99, 26);
        this.lblConnection.Text = StringDecoder.GetString("", 60129);
        this.lblConnection.Click += new System.EventHandler(this.lblConnection_Click);
        // 
        // lblStatus
        // 
        this.lblStatus.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Left;
        this.lblStatus.Name = StringDecoder.GetString("", 62745);
        this.lblStatus.Size = new System.Drawing.Size(60, 26);
        this.lblStatus.Text = StringDecoder.GetString("", 59486);
        this.lblStatus.Visible = false;
        // 
        // lblProgress
        // 
        this.lblProgress.BorderSides = ((System.Windows.Forms.ToolStripStatusLabelBorderSides)((System.Windows.Forms.ToolStripStatusLabelBorderSides.Left | System.Windows.Forms.ToolStripStatusLabelBorderSides.Right)));
        this.lblProgress.Name = StringDecoder.GetString("", 60302);
        this.lblProgress.Size = new System.Drawing.Size(77, 26);
        this.lblProgress.Text = StringDecoder.GetString("", 58556);
        this.lblProgress.Visible = false;
        // 
        // pbProgress
        // 
        this.pbProgress.Name = StringDecoder.GetString("", 63249);
        this.pbProgress.Size = new System.Drawing.Size(267, 24);
        this.pbProgress.Visible = false;
        // 
        // btnAbout
        // 
        this.btnAbout.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
        this.btnAbout.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.btnAbout.Image = global::AASW14.Properties.Resources.StartBitmap;
        this.btnAbout.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.btnAbout.Name = StringDecoder.GetString("", 62271);
        this.btnAbout.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
        this.btnAbout.ShowDropDownArrow = false;
        this.btnAbout.Size = new System.Drawing.Size(34, 30);
        this.btnAbout.Text = StringDecoder.GetString("", 62062);
        this.btnAbout.Click += new System.EventHandler(this.btnAbout_Click);
        // 
        // btnLanguages
        // 
        this.btnLanguages.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
        this.btnLanguages.BackColor = System.Drawing.SystemColors.Control;
        this.btnLanguages.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.mniES,
        this.mniEN,
        this.mniPT,
        this.mniAR,
        this.mniFR,
        this.mniTR});
        this.btnLanguages.Image = ((System.Drawing.Image)(resources.GetObject(StringDecoder.GetString("", 61921))));
        this.btnLanguages.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.btnLanguages.Name = StringDecoder.GetString("", 62147);
        this.btnLanguages.Size = new System.Drawing.Size(111, 30);
        this.btnLanguages.Text = StringDecoder.GetString("", 63107);
        this.btnLanguages.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
        this.btnLanguages.ToolTipText = StringDecoder.GetString("", 59845);
        // 
        // mniES
        // 
        this.mniES.Name = StringDecoder.GetString("", 61115);
        this.mniES.Size = new System.Drawing.Size(156, 26);
        this.mniES.Text = StringDecoder.GetString("", 61348);
        this.mniES.Click += new System.EventHandler(this.mniLanguage_Click);
        // 
        // mniEN
        // 
        this.mniEN.Name = StringDecoder.GetString("", 63208);
        this.mniEN.Size = new System.Drawing.Size(156, 26);
        this.mniEN.Text = StringDecoder.GetString("", 61080);
        this.mniEN.Click += new System.EventHandler(this.mniLanguage_Click);
        // 
        // mniPT
        // 
        this.mniPT.Name = StringDecoder.GetString("", 59327);
        this.mniPT.Size = new System.Drawing.Size(156, 26);
        this.mniPT.Text = StringDecoder.GetString("", 61422);
        this.mniPT.Click += new System.EventHandler(this.mniLanguage_Click);
        // 
        // mniAR
        // 
        this.mniAR.Name = StringDecoder.GetString("", 63446);
        this.mniAR.Size = new System.Drawing.Size(156, 26);
        this.mniAR.Text = StringDecoder.GetString("", 61078);
        this.mniAR.Click += new System.EventHandler(this.mniLanguage_Click);
        // 
        // mniFR
        // 
        this.mniFR.Name = StringDecoder.GetString("", 57457);
        this.mniFR.Size = new System.Drawing.Size(156, 26);
        this.mniFR.Text = StringDecoder.GetString("", 61444);
        this.mniFR.Click += new System.EventHandler(this.mniLanguage_Click);
        // 
        // mniTR
        // 
        this.mniTR.Name = StringDecoder.GetString("", 57702);
        this.mniTR.Size = new System.Drawing.Size(156, 26);
        this.mniTR.Text = StringDecoder.GetString("", 58521);
        this.mniTR.Click += new System.EventHandler(this.mniLanguage_Click);
        // 
        // btnWrite
        // 
        this.btnWrite.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.btnWrite.Font = new System.Drawing.Font(StringDecoder.GetString("", 62179), 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.btnWrite.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.btnWrite.Location = new System.Drawing.Point(445, 149);
        this.btnWrite.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
        this.btnWrite.Name = StringDecoder.GetString("", 58249);
        this.btnWrite.Size = new System.Drawing.Size(520, 297);
        this.btnWrite.TabIndex = 6;
        this.btnWrite.Text = StringDecoder.GetString("", 58306);
        this.btnWrite.UseVisualStyleBackColor = true;
        this.btnWrite.Click += new System.EventHandler(this.btnWrite_Click);
        // 
        // tmrRefresh
        // 
        this.tmrRefresh.Interval = 200;
        this.tmrRefresh.Tick += new System.EventHandler(this.tmrRefresh_Tick);
        // 
        // lblFlash
        // 
        this.lblFlash.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.lblFlash.AutoSize = true;
        this.lblFlash.Font = new System.Drawing.Font(StringDecoder.GetString("", 62179), 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lblFlash.Location = new System.Drawing.Point(7, 113);
        this.lblFlash.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this.lblFlash.Name = StringDecoder.GetString("", 58491);
        this.lblFlash.Size = new System.Drawing.Size(129, 25);
        this.lblFlash.TabIndex = 14;
        this.lblFlash.Text = StringDecoder.GetString("", 58364);
        // 
        // txtHeaderLine_L2
        // 
        this.txtHeaderLine_L2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.txtHeaderLine_L2.Enabled = false;
        this.txtHeaderLine_L2.Font = new System.Drawing.Font(StringDecoder.GetString("", 62480), 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.txtHeaderLine_L2.Location = new System.Drawing.Point(12, 199);
        this.txtHeaderLine_L2.Margin = new System.Windows.Forms.Padding(0);
        this.txtHeaderLine_L2.MaxLength = 24;
        this.txtHeaderLine_L2.Name = StringDecoder.GetString("", 61922);
        this.txtHeaderLine_L2.Size = new System.Drawing.Size(392, 38);
        this.txtHeaderLine_L2.TabIndex = 1;
        this.txtHeaderLine_L2.TextChanged += new System.EventHandler(this.txtHeader_TextChanged);
        this.txtHeaderLine_L2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtHeader_KeyPress);
        // 
        // txtHeaderLine_L3
        // 
        this.txtHeaderLine_L3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.txtHeaderLine_L3.Enabled = false;
        this.txtHeaderLine_L3.Font = new System.Drawing.Font(StringDecoder.GetString("", 62480), 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.txtHeaderLine_L3.Location = new System.Drawing.Point(12, 252);
        this.txtHeaderLine_L3.Margin = new System.Windows.Forms.Padding(0);
        this.txtHeaderLine_L3.MaxLength = 24;
        this.txtHeaderLine_L3.Name = StringDecoder.GetString("", 63206);
        this.txtHeaderLine_L3.Size = new System.Drawing.Size(392, 38);
        this.txtHeaderLine_L3.TabIndex = 2;
        this.txtHeaderLine_L3.TextChanged += new System.EventHandler(this.txtHeader_TextChanged);
        this.txtHeaderLine_L3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtHeader_KeyPress);
        // 
        // txtHeaderLine_L6
        // 
        this.txtHeaderLine_L6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.txtHeaderLine_L6.Enabled = false;
        this.txtHeaderLine_L6.Font = new System.Drawing.Font(StringDecoder.GetString("", 62480), 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.txtHeaderLine_L6.Location = new System.Drawing.Point(12, 406);
        this.txtHeaderLine_L6.Margin = new System.Windows.Forms.Padding(0);
        this.txtHeaderLine_L6.MaxLength = 24;
        this.txtHeaderLine_L6.Name = StringDecoder.GetString("", 62825);
        this.txtHeaderLine_L6.Size = new System.Drawing.Size(392, 38);
        this.txtHeaderLine_L6.TabIndex = 5;
        this.txtHeaderLine_L6.TextChanged += new System.EventHandler(this.txtHeader_TextChanged);
        this.txtHeaderLine_L6.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtHeader_KeyPress);
        // 
        // txtHeaderLine_L5
        // 
        this.txtHeaderLine_L5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.txtHeaderLine_L5.Enabled = false;
        this.txtHeaderLine_L5.Font = new System.Drawing.Font(StringDecoder.GetString("", 62480), 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.txtHeaderLine_L5.Location = new System.Drawing.Point(12, 354);
        this.txtHeaderLine_L5.Margin = new System.Windows.Forms.Padding(0);
        this.txtHeaderLine_L5.MaxLength = 24;
        this.txtHeaderLine_L5.Name = StringDecoder.GetString("", 58499);
        this.txtHeaderLine_L5.Size = new System.Drawing.Size(392, 38);
        this.txtHeaderLine_L5.TabIndex = 4;
        this.txtHeaderLine_L5.TextChanged += new System.EventHandler(this.txtHeader_TextChanged);
        this.txtHeaderLine_L5.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtHeader_KeyPress);
        // 
        // txtHeaderLine_L4
        // 
        this.txtHeaderLine_L4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.txtHeaderLine_L4.Enabled = false;
        this.txtHeaderLine_L4.Font = new System.Drawing.Font(StringDecoder.GetString("", 62480), 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.txtHeaderLine_L4.Location = new System.Drawing.Point(12, 304);
        this.txtHeaderLine_L4.Margin = new System.Windows.Forms.Padding(0);
        this.txtHeaderLine_L4.MaxLength = 24;
        this.txtHeaderLine_L4.Name = StringDecoder.GetString("", 61073);
        this.txtHeaderLine_L4.Size = new System.Drawing.Size(392, 38);
        this.txtHeaderLine_L4.TabIndex = 3;
        this.txtHeaderLine_L4.TextChanged += new System.EventHandler(this.txtHeader_TextChanged);
        this.txtHeaderLine_L4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtHeader_KeyPress);
        // 
        // pbxLogo
        // 
        this.pbxLogo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
        this.pbxLogo.Location = new System.Drawing.Point(0, 0);
        this.pbxLogo.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
        this.pbxLogo.Name = StringDecoder.GetString("", 63728);
        this.pbxLogo.Size = new System.Drawing.Size(987, 73);
        this.pbxLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        this.pbxLogo.TabIndex = 24;
        this.pbxLogo.TabStop = false;
        // 
        // lblCount_L1
        // 
        this.lblCount_L1.AutoSize = true;
        this.lblCount_L1.Font = new System.Drawing.Font(StringDecoder.GetString("", 62480), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lblCount_L1.ForeColor = System.Drawing.SystemColors.ControlDark;
        this.lblCount_L1.Location = new System.Drawing.Point(409, 162);
        this.lblCount_L1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this.lblCount_L1.Name = StringDecoder.GetString("", 60643);
        this.lblCount_L1.Size = new System.Drawing.Size(24, 18);
        this.lblCount_L1.TabIndex = 25;
        this.lblCount_L1.Text = StringDecoder.GetString("", 59348);
        // 
        // lblCount_L2
        // 
        this.lblCount_L2.AutoSize = true;
        this.lblCount_L2.Font = new System.Drawing.Font(StringDecoder.GetString("", 62480), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lblCount_L2.ForeColor = System.Drawing.SystemColors.ControlDark;
        this.lblCount_L2.Location = new System.Drawing.Point(409, 213);
        this.lblCount_L2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this.lblCount_L2.Name = StringDecoder.GetString("", 63632);
        this.lblCount_L2.Size = new System.Drawing.Size(24, 18);
        this.lblCount_L2.TabIndex = 26;
        this.lblCount_L2.Text = StringDecoder.GetString("", 59348);
        // 
        // lblCount_L4
        // 
        this.lblCount_L4.AutoSize = true;
        this.lblCount_L4.Font = new System.Drawing.Font(StringDecoder.GetString("", 62480), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lblCount_L4.ForeColor = System.Drawing.SystemColors.ControlDark;
        this.lblCount_L4.Location = new System.Drawing.Point(409, 318);
        this.lblCount_L4.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this.lblCount_L4.Name = StringDecoder.GetString("", 62576);
        this.lblCount_L4.Size = new System.Drawing.Size(24, 18);
        this.lblCount_L4.TabIndex = 28;
        this.lblCount_L4.Text = StringDecoder.GetString("", 59348);
        // 
        // lblCount_L3
        // 
        this.lblCount_L3.AutoSize = true;
        this.lblCount_L3.Font = new System.Drawing.Font(StringDecoder.GetString("", 62480), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lblCount_L3.ForeColor = System.Drawing.SystemColors.ControlDark;
        this.lblCount_L3.Location = new System.Drawing.Point(409, 266);
        this.lblCount_L3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this.lblCount_L3.Name = StringDecoder.GetString("", 58442);
        this.lblCount_L3.Size = new System.Drawing.Size(24, 18);
        this.lblCount_L3.TabIndex = 27;
        this.lblCount_L3.Text = StringDecoder.GetString("", 59348);
        // 
        // lblCount_L6
        // 
        this.lblCount_L6.AutoSize = true;
        this.lblCount_L6.Font = new System.Drawing.Font(StringDecoder.GetString("", 62480), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lblCount_L6.ForeColor = System.Drawing.SystemColors.ControlDark;
        this.lblCount_L6.Location = new System.Drawing.Point(409, 420);
        this.lblCount_L6.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this.lblCount_L6.Name = StringDecoder.GetString("", 57901);
        this.lblCount_L6.Size = new System.Drawing.Size(24, 18);
        this.lblCount_L6.TabIndex = 30;
        this.lblCount_L6.Text = StringDecoder.GetString("", 59348);
        // 
        // lblCount_L5
        // 
        this.lblCount_L5.AutoSize = true;
        this.lblCount_L5.Font = new System.Drawing.Font(StringDecoder.GetString("", 62480), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lblCount_L5.ForeColor = System.Drawing.SystemColors.ControlDark;
        this.lblCount_L5.Location = new System.Drawing.Point(409, 368);
        this.lblCount_L5.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this.lblCount_L5.Name = StringDecoder.GetString("", 61489);
        this.lblCount_L5.Size = new System.Drawing.Size(24, 18);
        this.lblCount_L5.TabIndex = 29;
        this.lblCount_L5.Text = StringDecoder.GetString("", 59348);
        // 
        // frmStart
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(983, 522);
        this.Controls.Add(this.lblCount_L6);
        this.Controls.Add(this.lblCount_L5);
        this.Controls.Add(this.lblCount_L4);
        this.Controls.Add(this.lblCount_L3);
        this.Controls.Add(this.lblCount_L2);
        this.Controls.Add(this.lblCount_L1);
        this.Controls.Add(this.txtHeaderLine_L6);
        this.Controls.Add(this.txtHeaderLine_L5);
        this.Controls.Add(this.txtHeaderLine_L4);
        this.Controls.Add(this.txtHeaderLine_L3);
        this.Controls.Add(this.txtHeaderLine_L2);
        this.Controls.Add(this.pbxLogo);
        this.Controls.Add(this.lblFlash);
        this.Controls.Add(this.btnWrite);
        this.Controls.Add(this.statusStrip);
        this.Controls.Add(this.txtHeaderLine_L1);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
        this.HelpButton = true;
        this.Icon = ((System.Drawing.Icon)(resources.GetObject(StringDecoder.GetString("", 62676))));
        this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = StringDecoder.GetString("", 63681);
        this.Text = StringDecoder.GetString("", 58069);
        this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.frmStart_HelpButtonClicked);
        this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmStart_FormClosing);
        this.Load += new System.EventHandler(this.frmStart_Load);
        this.statusStrip.ResumeLayout(false);
        this.statusStrip.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.pbxLogo)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
}
