/*
 * xUnit tests of the frmStart window with no analyzer answering. They cover start-up and the port
 * scan, the language menu, header box filtering and counters, key press filtering, refused writes,
 * the about box, refused closing during a write, and the first-start driver install. Private
 * handlers and fields are reached by name through the Gui helpers. Dialogs are checked as
 * DialogCloser.Texts entries, each a title and a text joined by '|'.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using AASW14;
using EllaLio.Core;
using EllaLio.Core.K1;
using MITEVEX.Lang.Core;
using MITEVEX.Utility.Core;
using Xunit;
using static AASW14.Tests.Gui;

namespace AASW14.Tests
{
    public class AppTests
    {
        [Fact]
        public void StartOpensTheWindowScansThePortsAndWaitsForAnAnalyzer()
        {
            Environment.CurrentDirectory = AppFolder;
            using (var dialogs = new DialogCloser())
            using (var form = new frmStart())
            {
                form.Show();
                int ports = MITEVEX.VComSerial.VComSerial.GetSerialPorts().Length;
                // The scan is allowed 12 seconds per serial port plus one spare; with 3 ports that
                // is 48000 ms for _findPortTask to return to null.
                Assert.True(WaitFor(() => Get<Task>(form, "_findPortTask") == null, 12000 * (ports + 1)));
                // The condition is always false and the result is ignored, so this only pauses 500
                // ms before the checks.
                WaitFor(() => false, 500);

                string culture = System.Globalization.CultureInfo.InstalledUICulture.TwoLetterISOLanguageName.ToUpperInvariant();
                // The expected language follows the installed UI culture: PT and ES map to their
                // own language, and every other culture maps to EN.
                Assert.Equal(culture == "PT" ? e_Languages.PT : culture == "ES" ? e_Languages.ES : e_Languages.EN, LanguageManager.Instance.ID);
                Assert.Equal(L(3006) + " - " + AASW14Constants.PRJ + LibConstants.PRJ_ADD + " - " + AASW14Constants.PROTOCOL + " - " + AASW14Constants.SVN_BUILD, form.Text);
                Assert.Equal(L(2956), Get<ToolStripStatusLabel>(form, "lblConnection").Text);
                Assert.All(Lines(form), t => Assert.False(t.Enabled));
                Assert.False(Get<Button>(form, "btnWrite").Enabled);
                // At least one log file named after Logger.File, with any suffix, must exist in
                // Logger.Folder.
                Assert.NotEmpty(Directory.GetFiles(Logger.Folder, Path.GetFileNameWithoutExtension(Logger.File) + "*"));
                Assert.Empty(dialogs.Texts);
                form.Close();
            }
        }

        [Fact]
        public void LanguageMenuRelabelsTheWindowAndTheFlagButton()
        {
            using (var form = NewForm())
            {
                var items = new[] { "mniPT", "mniEN", "mniES", "mniFR", "mniTR", "mniAR" }.Select(n => Get<ToolStripMenuItem>(form, n)).ToArray();
                // Each item's text is its name without the three-letter prefix, so mniFR shows FR.
                // Each item also has an image and holds that same text in Tag.
                Assert.All(items, i => { Assert.Equal(i.Name.Substring(3), i.Text); Assert.NotNull(i.Image); Assert.Equal(i.Text, i.Tag.ToString()); });

                Call(form, "mniLanguage_Click", Get<ToolStripMenuItem>(form, "mniFR"), EventArgs.Empty);
                // The labels are checked only after a refresh tick runs following the click.
                Call(form, "tmrRefresh_Tick", null, EventArgs.Empty);

                Assert.Equal(e_Languages.FR, LanguageManager.Instance.ID);
                Assert.StartsWith(L(3006) + " - ", form.Text);
                Assert.Equal("En-tête d'impression", Get<Label>(form, "lblFlash").Text);
                Assert.Equal("ÉCRIRE", Get<Button>(form, "btnWrite").Text);
                var flag = Get<ToolStripDropDownButton>(form, "btnLanguages");
                Assert.Equal("Langue", flag.ToolTipText);
                Assert.Equal("FR", flag.Text);
                Assert.Equal(new Size(24, 16), flag.Image.Size);
            }
        }

        [Fact]
        public void HeaderBoxesKeepCharacters32To255AndCountDownFrom24()
        {
            using (var form = NewForm())
            {
                TextBox box = Lines(form)[0];
                Label counter = Get<Label>(form, "lblCount_L1");

                // The bell character (below 32) and U+4E2D (above 255) are dropped, leaving four
                // characters. The counter therefore shows 24 - 4 = 20, and _invalidChar is raised.
                box.Text = "AB\u0007C\u4E2Dé";
                Assert.Equal("ABCé", box.Text);
                Assert.True(Get<bool>(form, "_invalidChar"));
                Assert.Equal("20", counter.Text);
                Assert.Equal(SystemColors.ControlDark, counter.ForeColor);

                // A refresh tick clears the invalid-character flag.
                Call(form, "tmrRefresh_Tick", null, EventArgs.Empty);
                Assert.False(Get<bool>(form, "_invalidChar"));

                // 25 characters is one past the limit, so the counter reads -1 in red.
                box.Text = new string('x', 25);
                Assert.Equal("-1", counter.Text);
                Assert.Equal(Color.Red, counter.ForeColor);
            }
        }

        [Fact]
        public void KeyPressRefusesControlAndWideCharactersButLetsBackspaceAndEnterThrough()
        {
            using (var form = NewForm())
            {
                TextBox box = Lines(form)[0];
                // A letter and backspace pass, while Enter, the bell and a character above 255 are
                // refused. Only refused keys set Handled and _invalidChar.
                foreach (var (key, refused) in new[] { ('a', false), ('\b', false), ('\r', true), ('\u0007', true), ('\u4E2D', true) })
                {
                    // The flag is reset on each pass so a refused key cannot carry over into the
                    // next case.
                    Gui.Set(form, "_invalidChar", false);
                    var e = new KeyPressEventArgs(key);
                    Call(form, "txtHeader_KeyPress", box, e);
                    Assert.Equal(refused, e.Handled);
                    Assert.Equal(refused, Get<bool>(form, "_invalidChar"));
                }
            }
        }

        [Fact]
        public void WriteIsRefusedWithoutAnalyzerWithEmptyLinesAndWhileBusy()
        {
            using (var dialogs = new DialogCloser())
            using (var form = NewForm())
            {
                // Three refusals in a row: first with no analyzer, then with a port and an
                // IMAGE_SIZE configuration but every line empty, then with a filled line while
                // _portTestTask never completes.
                Call(form, "btnWrite_Click", null, EventArgs.Empty);

                Gui.Set(form, "_portName", "SIM");
                Gui.Set(form, "_eepConfig", new EEpConfiguration(new byte[K1AnalyzerStandIn.IMAGE_SIZE]));
                Call(form, "btnWrite_Click", null, EventArgs.Empty);

                Lines(form)[2].Text = "LINE 3";
                Gui.Set(form, "_portTestTask", new TaskCompletionSource<bool>().Task);
                Call(form, "btnWrite_Click", null, EventArgs.Empty);

                Assert.Equal(new[] { L(2900) + "|" + L(60), L(2900) + "|" + L(2912), L(2900) + "|" + L(2954) }, dialogs.Texts);
                // None of the refused clicks may start a write.
                Assert.Null(Get<Task>(form, "_writeTask"));
            }
        }

        [Fact]
        public void AboutBoxShowsVersionProtocolAndBuild()
        {
            using (var dialogs = new DialogCloser())
            using (var form = NewForm())
            {
                string[] about = null;
                // The about box's three labels and whether its picture has an image are captured
                // through Inspect.
                dialogs.Inspect = f => about = new[] { "lblHEnt", "lbl5", "lblDate" }.Select(n => Get<Label>(f, n).Text)
                    .Concat(new[] { (Get<PictureBox>(f, "pictureBox1").Image != null).ToString() }).ToArray();
                var e = new CancelEventArgs();
                Call(form, "frmStart_HelpButtonClicked", null, e);

                Assert.True(e.Cancel);
                Assert.Equal(new[] { Application.ProductVersion, AASW14Constants.PROTOCOL, AASW14Constants.SVN_BUILD, "True" }, about);
                // Exactly one dialog was shown, the about box, with an empty text part after '|'.
                Assert.Equal(L(50) + " " + L(3006) + "|", dialogs.Texts.Single());
            }
        }

        [Fact]
        public void ClosingIsRefusedWhileAWriteRuns()
        {
            using (var dialogs = new DialogCloser())
            using (var form = NewForm())
            {
                // the write task ends once the first frame is queued; the others are sent from its answers
                foreach (Task write in new[] { new TaskCompletionSource<bool>().Task, Task.FromResult(true) })
                {
                    Gui.Set(form, "_writeTask", write);
                    var busy = new FormClosingEventArgs(CloseReason.UserClosing, false);
                    Call(form, "frmStart_FormClosing", null, busy);
                    Assert.True(busy.Cancel);
                }
                Assert.True(dialogs.WaitForDialogs(2, 5000));
                Assert.All(dialogs.Texts, t => Assert.Equal(L(2900) + "|" + L(2954), t));

                Gui.Set(form, "_writeTask", null);
                var idle = new FormClosingEventArgs(CloseReason.UserClosing, false);
                Call(form, "frmStart_FormClosing", null, idle);
                Assert.False(idle.Cancel);
            }
        }

        [Fact]
        public void FirstStartRunsTheDriverInstallerOnceAndSavesIt()
        {
            using (var form = NewForm())
            {
                // Settings are reached by reflection. DriversInstalled is forced false so
                // InstallDrivers runs as on a first start, and it must set the value back to true.
                var settings = typeof(frmStart).Assembly.GetType("AASW14.Properties.Settings").GetProperty("Default").GetValue(null);
                var installed = settings.GetType().GetProperty("DriversInstalled");
                installed.SetValue(settings, false);

                Call(form, "InstallDrivers");

                Assert.True((bool)installed.GetValue(settings));
            }
        }
    }
}
