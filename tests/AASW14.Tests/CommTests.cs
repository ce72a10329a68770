/*
 * Each test builds frmStart, connects a LibCommunicationManager to a K1AnalyzerStandIn on port SIM
 * and plugs it in through USB_Changed. It then checks what the form shows, which dialogs appeared,
 * and the function codes the analyzer received in order. Connected and FindAndRead are the shared
 * setup; the failure tests set flags on the analyzer to get silent, invalid or unexpected answers.
 * A few tests check lower-level pieces directly: a hand-built configuration frame, the CRC helper,
 * version data validation and the USB arrival name.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows.Forms;
using AASW14;
using EllaLio.Core.Communication;
using EllaLio.Core.Data.Analyzer;
using EllaLio.Core.K1.Data.Analyzer;
using Xunit;
using static AASW14.Tests.Gui;

namespace AASW14.Tests
{
    /// <summary>
    /// The communication jobs through frmStart's handlers and the project's LibCommunicationManager,
    /// with the analyzer stand-in in place of the serial cable
    /// </summary>
    public class CommTests
    {
        /// <summary>
        /// Six header lines, empty ones included, that the read-back must reproduce exactly.
        /// </summary>
        static readonly string[] Lines0 = { "ACME HEATING", "Via Roma 1", "", "Tel 0123", "", "" };

        /// <summary>
        /// Blocks until Connect returns, requires 0, and only then puts the manager into the form's
        /// _commMngr.
        /// </summary>
        static frmStart Connected(K1AnalyzerStandIn analyzer)
        {
            frmStart form = NewForm();
            var manager = new LibCommunicationManager(analyzer);
            Assert.Equal(0, manager.Connect("SIM", 2000, 2000, 3, 2000).GetAwaiter().GetResult());
            Gui.Set(form, "_commMngr", manager);
            return form;
        }

        static void FindAndRead(frmStart form)
        {
            Call(form, "USB_Changed", true, "SIM");
            // Reading counts as done once _portTestFinallyOk turns true within 15 seconds.
            Assert.True(WaitFor(() => Get<bool>(form, "_portTestFinallyOk"), 15000));
        }

        [Fact]
        public void PluggedAnalyzerIsFoundAndItsHeaderLinesAreShown()
        {
            var analyzer = new K1AnalyzerStandIn(Lines0);
            using (var form = Connected(analyzer))
            {
                FindAndRead(form);

                Assert.Equal(Lines0, Lines(form).Select(t => t.Text));
                Assert.All(Lines(form), t => Assert.True(t.Enabled));
                Assert.True(Get<Button>(form, "btnWrite").Enabled);
                Assert.Null(Get<Task>(form, "_portTestTask"));
                // Exactly two functions reached the analyzer, 0x01 then 0x11, in that order.
                Assert.Equal(new byte[] { 0x01, 0x11 }, analyzer.FunctionsReceived);
                Call(form, "disconnect");
            }
        }

        [Fact]
        public void ConfigurationAnsweredInOneFrameIsShown()
        {
            var analyzer = new K1AnalyzerStandIn(Lines0);
            using (var dialogs = new DialogCloser())
            using (var form = NewForm())
            {
                // The answer is built by hand: HEADER bytes, then the image. The payload length is
                // stored low byte first, so a length of 0x0234 would be stored as 0x34 then 0x02.
                byte[] answer = new byte[K1AnalyzerStandIn.HEADER + K1AnalyzerStandIn.IMAGE_SIZE];
                answer[Commands.PAYLOAD_LENGTH_INDEX] = K1AnalyzerStandIn.IMAGE_SIZE & 0xFF;
                answer[Commands.PAYLOAD_LENGTH_INDEX + 1] = (byte)(K1AnalyzerStandIn.IMAGE_SIZE >> 8);
                analyzer.Image.CopyTo(answer, K1AnalyzerStandIn.HEADER);
                // The read handler is called directly, with no connection, using this single
                // frame.
                Call(form, "_readConfigOk", answer, null);

                Assert.Equal(Lines0, Lines(form).Select(t => t.Text));
            }
        }

        [Fact]
        public void CrcStoredInPlaceCoversTheDataOnly()
        {
            byte[] framed = { 1, 2, 3, 0, 0 };
            // The ref overload fills the last two bytes with the CRC of the first three. That must
            // equal the CRC computed on those three bytes alone.
            CommunicationUtils.CalcCRC("", ref framed);
            Assert.Equal(CommunicationUtils.CalcCRC(new byte[] { 1, 2, 3 }, ""), BitConverter.ToUInt16(framed, 3));
        }

        [Fact]
        public async Task RequestMadeByNewSucceedsOnItsAnswer()
        {
            var manager = new LibCommunicationManager(new K1AnalyzerStandIn(Lines0));
            Assert.Equal(0, await manager.Connect("SIM", 2000, 2000, 3, 2000));
            bool answered = false;
            var request = Request.New(Commands.VERSION, Request.e_SessionPath.Xml);
            // The Action is the only signal that the answer arrived, and Success must be set as
            // well.
            request.Action = (data, r) => answered = true;
            manager.AddRequest(request);

            Assert.True(WaitFor(() => answered, 5000));
            Assert.True(request.Success);
            manager.Stop();
        }

        [Fact]
        public void ArrivalOfTheAnalyzerAdapterIsNamed()
        {
            var broadcastType = typeof(MITEVEX.Winforms.USBDetector).GetNestedType("DeviceInterfaceBroadcast", BindingFlags.NonPublic);
            object broadcast = Activator.CreateInstance(broadcastType);
            // The private broadcast struct is filled, marshalled to unmanaged memory and passed to
            // the private static describer by reflection.
            broadcastType.GetField("DeviceType").SetValue(broadcast, 5);
            broadcastType.GetField("Name").SetValue(broadcast, @"\\?\USB#VID_0403&PID_6001#50374017#{a5dcbf10-6530-11d2-901f-00c04fb951ed}");
            IntPtr message = Marshal.AllocHGlobal(Marshal.SizeOf(broadcastType));
            Marshal.StructureToPtr(broadcast, message, false);

            var describe = typeof(MITEVEX.Winforms.USBDetector).GetMethod("GetDeviceDigitalDescription", BindingFlags.NonPublic | BindingFlags.Static);
            Assert.Equal("FTDI-USB", describe.Invoke(null, new object[] { true, message }));
            Marshal.FreeHGlobal(message);
        }

        [Fact]
        public void EditedLinesAreWrittenInFramesAndTheAnalyzerIsRebooted()
        {
            var analyzer = new K1AnalyzerStandIn(Lines0);
            byte[] before = (byte[])analyzer.Image.Clone();
            using (var dialogs = new DialogCloser())
            using (var form = Connected(analyzer))
            {
                FindAndRead(form);
                string[] edited = { "NEW COMPANY", "Street 2", "City", "", "", "www.example.com" };
                for (int i = 0; i < 6; i++)
                    Lines(form)[i].Text = edited[i];

                Call(form, "btnWrite_Click", null, EventArgs.Empty);
                // The write counts as finished once function 0x02 arrives, allowed up to 20
                // seconds.
                Assert.True(WaitFor(() => analyzer.FunctionsReceived.Contains(0x02), 20000));

                Assert.Equal(L(102) + "|" + L(102) + Environment.NewLine + L(180), dialogs.Texts.Single());
                // Exactly nine 0x21 frames were sent for the six lines.
                Assert.Equal(9, analyzer.FunctionsReceived.Count(f => f == 0x21));
                Assert.Equal(edited, Enumerable.Range(0, 6).Select(i => K1AnalyzerStandIn.HeaderLine(analyzer.Image, i)));
                int first = K1AnalyzerStandIn.HEADER_LINES_AT, last = first + 6 * K1AnalyzerStandIn.LINE_SIZE;
                // Every byte outside the header lines, which start at HEADER_LINES_AT and span 6 *
                // LINE_SIZE bytes, must be unchanged.
                Assert.True(Enumerable.Range(0, before.Length).Where(i => i < first || i >= last).All(i => analyzer.Image[i] == before[i]));
                Assert.Null(Get<Task>(form, "_writeTask"));
                // After the write the task is gone and every box is emptied.
                Assert.All(Lines(form), t => Assert.Equal("", t.Text));
                Call(form, "disconnect");
            }
        }

        [Fact]
        public void VersionDataThatFailsValidationIsReportedAndNoConfigurationIsRead()
        {
            // With invalid version data the sequence stops after 0x01: one dialog is shown, no
            // configuration is read, and the boxes stay disabled.
            var analyzer = new K1AnalyzerStandIn(Lines0) { WrongVersionData = true };
            using (var dialogs = new DialogCloser())
            using (var form = Connected(analyzer))
            {
                Call(form, "USB_Changed", true, "SIM");
                Assert.True(dialogs.WaitForDialogs(1, 10000));

                Assert.StartsWith(L(702) + "|" + L(88), dialogs.Texts.Single());
                Assert.Equal(new byte[] { 0x01 }, analyzer.FunctionsReceived);
                Assert.All(Lines(form), t => Assert.False(t.Enabled));
                Call(form, "disconnect");
            }
        }

        [Fact]
        public void SilentAnalyzerFailsAfterTheRetriesAndThePortIsGivenUp()
        {
            var analyzer = new K1AnalyzerStandIn(Lines0) { Silent = true };
            using (var dialogs = new DialogCloser())
            using (var form = Connected(analyzer))
            {
                Call(form, "USB_Changed", true, "SIM");
                Assert.True(dialogs.WaitForDialogs(1, 15000));

                Assert.Equal(L(702) + "|" + L(61), dialogs.Texts.Single());
                // The silent analyzer receives 0x01 three times before the failure dialog.
                // Afterwards the port test ends and the manager is dropped.
                Assert.Equal(new byte[] { 0x01, 0x01, 0x01 }, analyzer.FunctionsReceived);
                Assert.True(WaitFor(() => Get<Task>(form, "_portTestTask") == null, 2000));
                Assert.Null(Get<LibCommunicationManager>(form, "_commMngr"));
            }
        }

        [Fact]
        public void WriteFrameAnsweredWithAnotherFunctionStopsTheWrite()
        {
            var analyzer = new K1AnalyzerStandIn(Lines0);
            using (var dialogs = new DialogCloser())
            using (var form = Connected(analyzer))
            {
                FindAndRead(form);
                // Answering the first write frame with function 0x7F stops the write after one
                // 0x21 frame. The resulting message ends in 05, and the manager is dropped.
                analyzer.WriteAnswerFunction = 0x7F;
                Call(form, "btnWrite_Click", null, EventArgs.Empty);
                Assert.True(dialogs.WaitForDialogs(1, 10000));

                Assert.StartsWith(L(702) + "|" + L(2950), dialogs.Texts.Single());
                Assert.EndsWith("05", dialogs.Texts.Single());
                Assert.Equal(1, analyzer.FunctionsReceived.Count(f => f == 0x21));
                Assert.True(WaitFor(() => Get<Task>(form, "_writeTask") == null, 2000));
                Assert.Null(Get<LibCommunicationManager>(form, "_commMngr"));
            }
        }

        [Fact]
        public void VersionDataIsCheckedForProtocolManufacturerDealerAndVersions()
        {
            // Builds 139 bytes that pass validation, then changes one byte; index -1 keeps the
            // baseline. The baseline has the protocol major at 1, 0xFF at 6 and 60, and a
            // fifteen-byte pattern at indexes 111 to 125.
            e_VersionDataValidation Validate(int index, byte value)
            {
                byte[] data = new byte[139];
                data[1] = Commands.PROTOCOL_MAJOR;
                data[6] = data[60] = 0xFF;
                new byte[] { 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 0, 0, 1 }.CopyTo(data, 111);
                if (index >= 0)
                    data[index] = value;
                return new K1VComVersionDataT(data).Validation;
            }

            Assert.Equal(e_VersionDataValidation.OK, Validate(-1, 0));
            Assert.Equal(e_VersionDataValidation.PROTOCOL_VERSION, Validate(1, 2));
            Assert.Equal(e_VersionDataValidation.MANUFACTURER, Validate(52, 1));
            Assert.Equal(e_VersionDataValidation.DEALER, Validate(106, 1));
            // Indexes 112 and 125 hold 1 in the pattern (offsets 1 and 14), so zeroing either one
            // gives VERSION.
            Assert.Equal(e_VersionDataValidation.VERSION, Validate(112, 0));
            Assert.Equal(e_VersionDataValidation.VERSION, Validate(125, 0));
        }

        [Fact]
        public void UnpluggedPortClearsTheWindow()
        {
            using (var form = NewForm())
            {
                Gui.Set(form, "_portName", "SIM");
                Gui.Set(form, "_progress", 50);
                // Unplugging the current port clears its name, the progress and the port test
                // task.
                Call(form, "USB_Changed", false, "SIM");

                Assert.Equal("", Get<string>(form, "_portName"));
                Assert.Equal(0, Get<int>(form, "_progress"));
                Assert.Null(Get<Task>(form, "_portTestTask"));
            }
        }
    }
}
