/*
 * Drives FrmMain through the Window harness: fields are typed, handlers are called as the buttons
 * call them, and the output box is read once the work has ended. A stub Cnc on loopback plays a
 * mill, a two-path lathe, a Series 15, or a port that answers nothing or is not open. The tests
 * check the report text and layout, port and address errors, ping, copy, erase, the help dialog,
 * and exiting during a connect.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Productivity.FocasDetector.Tests
{
    /// <summary>
    /// The tests share one UI thread and the static FOCAS state, so they run one at a time.
    /// </summary>
    public class FrmMainTests
    {
        [Fact]
        public void InspectShowsSinglePathReport()
        {
            using (var cnc = new Cnc(Cnc.Machine("mill")))
            using (var window = new Window())
            {
                // Returns only after btnInspect is enabled again, that is, once the inspection has
                // ended.
                string output = window.Inspect(cnc.Port.ToString());

                // The progress line appears while connecting but is gone from the final report.
                Assert.DoesNotContain("Connecting ...", output);
                Assert.Contains("FOCAS Libraries Enabled!", output);
                Assert.Contains(" Kind of CNC: Series 0 i\n i Series CNC: Yes\n Axes:  3\n Kind (M/T): Machining center\n", output);
                // A single-path control gets no Paths line and no path columns.
                Assert.DoesNotContain("Paths:", output);
                // Each label is followed by a tab and its value. The feed rate keeps two decimals.
                Assert.Contains("System Status:\n Machine Status:\tStart\n Machine Mode:\tMemory\n Main Program #:\tO1000\n Active Program #:\tO1234\n"
                    + " Active RPM:\t1500\n Active Feedrate:\t123.45\n Spindle Override:\t100%\n Feedrate Override:\t100%\n Rapid Override:\t50%\n", output);
            }
        }

        [Fact]
        public void InspectShowsColumnPerPath()
        {
            using (var cnc = new Cnc(Cnc.Machine("lathe")))
            using (var window = new Window())
            {
                string output = window.Inspect(cnc.Port.ToString());

                Assert.Contains(" Kind of CNC: Series 30 i\n", output);
                // The lathe stub reports two paths, so the status becomes a table with a header
                // row and one column per path.
                Assert.Contains(" Paths: 2\n", output);
                Assert.Contains("\t\tPath 1\tPath 2\n Machine Status:\tStart\tAlarm\n Machine Mode: \tMemory\tJog\n Main Program #: \tO2000\tO3000\n"
                    + " Active Program #: \tO2001\tO3002\n Active RPM: \t2400\t800\n Active Feedrate: \t25.00\t0.00\n Spindle Override: \t110%\t90%\n"
                    + " Feedrate Override: \t120%\t50%\n Rapid Override: \t100%\tF0\n", output);
                // The form widens by 90 pixels beyond its stored width to fit the second column.
                Assert.Equal(window.Field<int>("_frmMainWidth") + 90, window.Run(() => window.Form.Width));
            }
        }

        [Fact]
        public void InspectSeries15ShowsNoStatus()
        {
            // Changing cnc_type to 15 turns the mill stub into a Series 15, for which no status is
            // read.
            using (var cnc = new Cnc(Cnc.Machine("mill").Replace("cnc_type= 0", "cnc_type=15")))
            using (var window = new Window())
            {
                string output = window.Inspect(cnc.Port.ToString());

                Assert.Contains(" Kind of CNC: Series 15/15 i\n", output);
                Assert.Contains("Status information for this type of machine is not implemented yet.  Sorry.", output);
                Assert.DoesNotContain("System Status:", output);
            }
        }

        [Fact]
        public void InspectWhereNothingListensReportsSocketError()
        {
            // The listener is opened and stopped at once, so the port is known but nothing listens
            // on it.
            ushort port;
            using (var cnc = new Cnc(null))
                port = cnc.Port;
            using (var window = new Window())
            {
                string output = window.Inspect(port.ToString());

                // The report names the address, the port and the library's return code with its
                // text.
                Assert.Contains(string.Format("FOCAS Libraries not found at 127.0.0.1:{0}\nRtnCode: -16 - Socket comm error\n", port), output);
                Assert.Contains("Please check your IP Address and Port Number.", output);
                Assert.DoesNotContain("FOCAS Libraries Enabled!", output);
            }
        }

        [Fact]
        public void InspectWithBadPortAsksForNumber()
        {
            using (var window = new Window())
            {
                // A non-numeric port yields this single line and no connection attempt.
                Assert.Equal("IP Port is not a valid number.  Please try 8193.\n", window.Inspect("abc"));
                // Both input boxes are enabled again after the rejection.
                Assert.True(window.Run(() => window.Field<TextBox>("txtIPAddress").Enabled && window.Field<TextBox>("txtIPPort").Enabled));
            }
        }

        [Fact]
        public void PingAddressReportsReplyOrFailure()
        {
            using (var window = new Window())
            {
                window.Type("txtIPAddress", "127.0.0.1");
                window.Click("btnPingAddress_Click");
                Assert.Contains("PING Reply    : Success\nRoundTrip time: ", window.Output);

                // A name under .invalid cannot resolve, so the in-program ping fails and suggests
                // the command prompt instead.
                window.Type("txtIPAddress", "no-such-host.invalid");
                window.Click("btnPingAddress_Click");
                Assert.EndsWith("Unable to PING from this program.\nTry CMD Prompt PING.\n", window.Output);
            }
        }

        [Fact]
        public void CmdPromptPingRejectsInvalidAddress()
        {
            using (var window = new Window())
            {
                window.Type("txtIPAddress", "");
                window.Click("btnCmdPrompt_Click");
                // With an empty address the output is only this line.
                Assert.Equal("IP Address is not valid.\n", window.Output);
            }
        }

        [Fact]
        public void CopyPutsOutputOnClipboard()
        {
            using (var window = new Window())
            {
                // Gives the output a known, short content to copy.
                window.Inspect("abc");
                window.Click("btnCopyToClipboard_Click");
                // The clipboard is read on the form's STA thread.
                Assert.Equal(window.Output, window.Run(() => Clipboard.GetText()));
            }
        }

        [Fact]
        public void EraseEmptiesOutput()
        {
            using (var window = new Window())
            {
                window.Inspect("abc");
                window.Click("btnErase_Click");
                Assert.Equal("", window.Output);
            }
        }

        [Fact]
        public void HelpOpensAndCloses()
        {
            using (var window = new Window())
            {
                // BeginInvoke is used because the modal dialog would block a synchronous Invoke
                // until it closed.
                window.Form.BeginInvoke(window.Handler("btnHelp_Click"));
                Form help = Window.OpenForm(form => form is AppHelp);

                Assert.Equal("FOCAS Library Detector Help", help.Invoke((Func<string>)(() => help.Text)));
                Assert.Contains("Inspect", (string)help.Invoke((Func<string>)(() => help.Controls.OfType<TextBox>().Single().Text)));
                // OK is the AcceptButton, so clicking it closes the dialog.
                help.Invoke((Action)(() => ((Button)help.AcceptButton).PerformClick()));
                Window.Until(() => !Application.OpenForms.Cast<Form>().Contains(help));
            }
        }

        [Fact]
        public void ExitWhileInspecting()
        {
            // This stub accepts connections but sends nothing, so the inspection stays at
            // "Connecting ...".
            using (var silentCnc = new Cnc(null))
            using (var window = new Window())
            {
                window.Type("txtIPAddress", "127.0.0.1");
                window.Type("txtIPPort", silentCnc.Port.ToString());
                window.Click("btnInspect_Click");
                Window.Until(() => window.Output.Contains("Connecting ..."));

                window.Click("btnExit_Click");
                // Exit disposes the form while the connect is still waiting.
                Window.Until(() => window.Form.IsDisposed);
                silentCnc.Dispose();
                // After the stub stops, a form titled Application Error is expected, and the test
                // closes it.
                Form error = Window.OpenForm(form => form.Text == "Application Error");
                error.Invoke((Action)error.Close);
            }
        }
    }
}
