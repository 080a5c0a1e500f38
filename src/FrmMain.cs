/*
 * Provides a Windows Forms window that checks whether a CNC controller answers through the FOCAS
 * library at a typed IP address and port, and prints what it finds into a rich text box. Clicking
 * Inspect validates the port, then a BackgroundWorker runs GetMachineInfo. That method opens the
 * library handles, reads system information to set the machine type and path count, and prints
 * either a single-path or a per-path status readout before freeing the handles. When called from
 * the worker, every write to the text box is passed to the UI thread with Invoke. The path count
 * in _maxPathsForMachine is shared by GetFanucMachineType, the status readers and SetFormWidth,
 * and ResetProgress sets it back to zero. The Ping and command-prompt buttons offer plain network
 * checks of the same address.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Productivity.FocasDetector.CncMachine.Focas;
using System.Diagnostics;
using System.Text;
using System.Net.NetworkInformation;
using System.ComponentModel;
using System.Reflection;


namespace Productivity.FocasDetector
{
	/// <summary>
	/// The main form for testing the FOCAS Library connectivity.
	/// </summary>
    public class FrmMain : System.Windows.Forms.Form
    {
        /// <summary>
        /// Shown in the address box at startup until the user types another one.
        /// </summary>
        private const string DefaultIpAddress = "192.168.95.104";
        /// <summary>
        /// Fills the port box at startup and is quoted back to the user when the typed port fails
        /// to parse.
        /// </summary>
        private const UInt16 DefaultIpPort = 8193;
        /// <summary>
        /// Passed as the timeout argument of cnc_allclibhndl3 when the library handles are opened.
        /// </summary>
        private const int Timeout = 15;

        /// <summary>
        /// Holds the trimmed address from the last Inspect or CMD Prompt click; GetMachineInfo
        /// reads this field for the connection.
        /// </summary>
        private string _ipAddress = DefaultIpAddress;
        /// <summary>
        /// Written by UInt16.TryParse in btnInspect_Click, which sets it to 0 when parsing fails;
        /// the worker only starts after a successful parse.
        /// </summary>
        private UInt16 _ipPort = DefaultIpPort;
        /// <summary>
        /// Result of the last inspection, set either by the connect-error switch in GetMachineInfo
        /// or by the out argument of FocasInfo.GetMachineStatus, and returned from GetMachineInfo.
        /// It is not reset between runs, so a run that reaches neither place returns the previous
        /// value.
        /// </summary>
        internal FocasLibrary.CncMachineState _cncMachineState = FocasLibrary.CncMachineState.Unknown;
        /// <summary>
        /// Set by GetFanucMachineType from the reported CNC type and passed to the FocasInfo
        /// formatters; the 15 and 160i/180iW types skip the status readout.
        /// </summary>
        internal FocasLibrary.CncMachineType _cncMachineType;

        /// <summary>
        /// Client width captured right after InitializeComponent; SetFormWidth widens the window
        /// from this base.
        /// </summary>
        int _frmMainWidth = 0;
        /// <summary>
        /// Number of controller paths reported by cnc_getpath. A value of 1 selects the single-path
        /// readout, and any other value selects the column-per-path readout. ResetProgress sets it
        /// to zero after each run.
        /// </summary>
        int _maxPathsForMachine = 0;
        
        /// <summary>
        /// Keeps the DoWorkEventArgs of the running job so they can be handed to GetMachineInfo.
        /// </summary>
        DoWorkEventArgs _bgWorkerEvents = null;

        /// <summary>
        /// The default constructor.
        /// </summary>
        public FrmMain()
        {
            // Must run first: the controls used below are created here and are null until it
            // returns.
            InitializeComponent();

            txtIPAddress.Text = _ipAddress;
            txtIPPort.Text = _ipPort.ToString();
            AssemblyName appAssy = Assembly.GetExecutingAssembly().GetName();
            lblVersion.Text = string.Format("v{0}.{1}.{2}", appAssy.Version.Major, appAssy.Version.Minor, appAssy.Version.Build);
            _frmMainWidth = this.ClientSize.Width;
            // Removes the placeholder text set by the designer.
            rtbOutput.Clear();
            // Tab stops for the column layout. Each status row writes its label and then one
            // tab-separated value per path, so the values line up under the "Path n" headings
            // written by GetFanucStatusMultiPath.
            rtbOutput.SelectionTabs = new int[] {70, 160, 250, 340, 430, 510};

            // Puts the bar into its idle, empty state before any work starts.
            ResetProgress();
        }

        /// <summary>
        /// Resets the progress bar back to default settings.
        /// </summary>
        private void ResetProgress()
        {
            this.Cursor = Cursors.Default;
            progressBar1.Style = ProgressBarStyle.Continuous;
            // With Maximum 1 and Value 0 the continuous bar shows empty. Because this method also
            // clears the path count, the ping handler skips it while an inspection is still
            // running.
            progressBar1.Value = 0;
            progressBar1.Maximum = 1;
            _maxPathsForMachine = 0;
        }

        /// <summary>
        /// Initiates the progress (marquee) bar.
        /// </summary>
        private void StartProgress()
        {
            // The marquee style animates on its own, so no Value updates are needed while the
            // worker runs.
            this.Cursor = Cursors.WaitCursor;
            progressBar1.Style = ProgressBarStyle.Marquee;
        }

        /// <summary>
        /// Clears text from the richtextbox.
        /// </summary>
        /// <param name="length">The number of characters to delete starting from the end of the rich text box.</param>
        private void ClearLastMessage(int length)
        {
            // The worker thread calls this method, and controls may only be touched on the thread
            // that created them, so the call is passed over with Invoke. Invoke blocks until the
            // UI thread has run it, which keeps the output in order.
            if (rtbOutput.InvokeRequired)
            {
                ClearLastMessageCallback callback = new ClearLastMessageCallback(ClearLastMessageOnThread);
                this.Invoke(callback, new object[] { length });
            }
            else
                ClearLastMessageOnThread(length);
        }

        /// <summary>
        /// Allows to thread to clear text from the rich text box.
        /// </summary>
        /// <param name="length">The number of characters to delete from the end of the rich text box.</param>
        private void ClearLastMessageOnThread(int length)
        {
            // Cut only edits an editable box, so ReadOnly is lifted for the edit, and the box
            // stays read-only afterwards, even after the first call.
            rtbOutput.ReadOnly = false;
            // Selects the last length characters. GetMachineInfo passes the length of "Connecting
            // ..." (14) right after writing it, so only that text is removed. Cut also places the
            // removed text on the clipboard.
            rtbOutput.Select(rtbOutput.TextLength - length, length);
            rtbOutput.Cut();
            // Mono's RichTextBox loses the font of a line that Cut empties until the end is selected again.
            rtbOutput.Select(rtbOutput.TextLength, 0);
            rtbOutput.ReadOnly = true;
        }

        /// <summary>
        /// Sets the bulleted list.
        /// </summary>
        /// <param name="p">True to turn on the bulleted list.</param>
        private void SetBullet(bool p)
        {
            // Same Invoke pattern as ClearLastMessage, since the worker turns bullets on and off
            // around each section.
            if (rtbOutput.InvokeRequired)
            {
                SetBulletCallback callback = new SetBulletCallback(SetBulletOnThread);
                this.Invoke(callback, new object[] { p });
            }
            else
                SetBulletOnThread(p);
        }

        /// <summary>
        /// Allows the thread to set bulleted list on the rich text box.
        /// </summary>
        /// <param name="p">True to turn on the bulleted list.</param>
        private void SetBulletOnThread(bool p)
        {
            // Applies at the insertion point at the end, so every line appended afterwards is
            // bulleted until SetBullet(false) is called.
            rtbOutput.SelectionBullet = p;
        }

        /// <summary>
        /// Handles the Inspect Button click event and starts the the background worker thread to run the Get Status.
        /// </summary>
        /// <param name="sender">The Object that initiated the click event.</param>
        /// <param name="e">The EventArgs for this event.</param>
        private void btnInspect_Click(object sender, EventArgs e)
        {
            // The inputs and the Inspect button stay disabled until bgWorker_RunWorkerCompleted
            // re-enables them, which also prevents a second RunWorkerAsync while a run is in
            // progress.
            this.StartProgress();
            btnInspect.Enabled = false;
            txtIPAddress.Enabled = false;
            txtIPPort.Enabled = false;
            // Indent used by the bulleted status lines that the worker writes.
            rtbOutput.BulletIndent = 10;

            _ipAddress = txtIPAddress.Text.Trim();
            // TryParse rejects non-numeric text and anything outside 0 to 65535, such as "70000"
            // or "-1"; the form is then put back into its idle state without connecting.
            if(!System.UInt16.TryParse(txtIPPort.Text.Trim(), out _ipPort))
            {
                OutputMessage(string.Format("IP Port is not a valid number.  Please try {0}.", FrmMain.DefaultIpPort), true);
                btnInspect.Enabled = true;
                txtIPAddress.Enabled = true;
                txtIPPort.Enabled = true;
                ResetProgress();
                return;
            }

            // Runs bgWorker_DoWork on a pool thread; control returns here at once.
            bgWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Outputs a message to the Richtextbox.
        /// </summary>
        /// <param name="p">The string message to output.</param>
        /// <param name="newLine">True to output a new line immediately after the message.</param>
        private void OutputMessage(string p, bool newLine)
        {
            // The newline is added before the call is passed on, so the text and its line break
            // arrive in one AppendText call.
            string message = "";
            if (newLine)
                message = p + Environment.NewLine;
            else
                message = p;

            // Same Invoke pattern as ClearLastMessage.
            if (rtbOutput.InvokeRequired)
            {
                SetTextCallback callback = new SetTextCallback(SetTextOnThread);
                this.Invoke(callback, new object[] { message });
            }
            else
                SetTextOnThread(message);
        }

        /// <summary>
        /// The thread rich textbox callback to set the text in the main window during threaded processing.
        /// </summary>
        /// <param name="text">The text being output.</param>
        private void SetTextOnThread(string text)
        {
            
            // AppendText uses the current selection font, which SetTextFormattedOnThread restores
            // after each formatted piece.
            rtbOutput.AppendText(text);
            this.SetCaret();
        }

        /// <summary>
        /// Outputs a message with the formatting as indicated by the font class.
        /// </summary>
        /// <param name="p">The string containing the message to output.</param>
        /// <param name="newLine">True to output a new line after the message has been displayed.</param>
        /// <param name="fontStyle">The FontStyle to apply to the message.</param>
        private void OutputMessage(string p, bool newLine, System.Drawing.FontStyle fontStyle)
        {
            // A new 12-point serif font with the given style is built on each call; the box's own
            // font stays as set in the designer.
            System.Drawing.Font displayFont = new Font(FontFamily.GenericSerif, 12.0f, fontStyle);
            
            if (rtbOutput.InvokeRequired)
            {
                SetTextFormattedCallback callback = new SetTextFormattedCallback(SetTextFormattedOnThread);
                this.Invoke(callback, new object[] { p, newLine, displayFont });
            }
            else
                SetTextFormattedOnThread(p, newLine, displayFont);
            
        }

        /// <summary>
        /// Outputs a message to as a section heading.
        /// </summary>
        /// <param name="p">The string containing the message to output.</param>
        /// <param name="newLine">True to output a new line after the message has been displayed.</param>
        private void OutputMessageSection(string p, bool newLine)
        {
            // Section headings use 14-point regular serif, larger than the 12-point body text.
            System.Drawing.Font displayFont = new Font(FontFamily.GenericSerif, 14.0f, FontStyle.Regular);
            if (rtbOutput.InvokeRequired)
            {
                SetTextFormattedCallback callback = new SetTextFormattedCallback(SetTextFormattedOnThread);
                this.Invoke(callback, new object[] { p, newLine, displayFont });
            }
            else
                SetTextFormattedOnThread(p, newLine, displayFont);
        }

        /// <summary>
        /// The threaded version to set text of varying format in the main window.
        /// </summary>
        /// <param name="p">The text to output to the main window.</param>
        /// <param name="newLine">True to output a newline after outputting the text.</param>
        /// <param name="font">The Font to use to outputting the string.</param>
        private void SetTextFormattedOnThread(string p, bool newLine, System.Drawing.Font font)
        {
            // Saves the font at the current selection so it can be restored after the formatted
            // text.
            System.Drawing.Font defFormat = rtbOutput.SelectionFont;

            // Moving the selection to the end makes the next AppendText use SelectionFont. For
            // example, "Series 16/16 " is written in bold, while the plain label after it goes
            // back to the saved font.
            rtbOutput.SelectionStart = rtbOutput.TextLength;
            rtbOutput.SelectionFont = font;
            rtbOutput.AppendText(p);

            // Restored before the newline, so the line break and any later plain text use the
            // saved font.
            rtbOutput.SelectionFont = defFormat;
            if (newLine)
                rtbOutput.AppendText(Environment.NewLine);

            SetCaret();
        }

        /// <summary>
        /// Sets the caret to the last character written to the rich textbox.
        /// </summary>
        private void SetCaret()
        {
            // Now move SelectionStart to position the cursor at the end of the text.

            rtbOutput.SelectionStart = rtbOutput.TextLength;
            // Keeps the newest output visible as the box fills.
            rtbOutput.ScrollToCaret();
        }

        /// <summary>
        /// Sets the form width based on the number of machine paths detected during the operation (multi-path controls only).
        /// </summary>
        private void SetFormWidth()
        {
            // Widens the form by 90 pixels per path beyond the first; for example, a base of 590
            // with 3 paths gives 590 + 2 * 90 = 770. The form only grows: nothing happens unless
            // the result exceeds the current outer Width, and with 0 paths the result is smaller
            // than the base.
            int newWidth = _frmMainWidth + ((_maxPathsForMachine - 1) * 90);
            if (newWidth > this.Width)
            {
                // Called from the worker, so the resize is passed to the UI thread.
                if (this.InvokeRequired)
                {
                    SetWidthCallback callback = new SetWidthCallback(SetFormWidthOnThread);
                    this.Invoke(callback, new object[] { newWidth });
                }
                else
                    SetFormWidthOnThread(newWidth);
                
            }
        }

        /// <summary>
        /// Sets the form width during thread execution.
        /// </summary>
        /// <param name="width">The new width for the main window.</param>
        private void SetFormWidthOnThread(int width)
        {
            this.Width = width;
        }


        /// <summary>
        /// Closing... cleanup...
        /// </summary>
        /// <param name="sender">See MSDN Reference</param>
        /// <param name="e">See MSDN Reference</param>
        private void btnExit_Click(object sender, EventArgs e)
        {
            // CancelAsync only sets CancellationPending on the worker; Application.Exit then
            // closes the forms.
            if (bgWorker.IsBusy)
                bgWorker.CancelAsync();

            Application.Exit();
        }

        private void bgWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Stores the arguments for GetMachineInfo; e.Result receives the final machine state
            // cast to int.
            _bgWorkerEvents = e;
            e.Result = (int)this.GetMachineInfo(_ipAddress, _ipPort, _bgWorkerEvents);
            
        }

        private void bgWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs on the UI thread after DoWork returns, including after an exception in DoWork,
            // and puts the form back into its idle state for the next Inspect.
            btnInspect.Enabled = true;
            txtIPAddress.Enabled = true;
            txtIPPort.Enabled = true;

            ResetProgress();
            btnInspect.Focus();
        }

        private void btnCopyToClipboard_Click(object sender, EventArgs e)
        {
            // Copies the plain text only; fonts and bullets are not included.
            Clipboard.SetDataObject(rtbOutput.Text);
        }

        private void btnCmdPrompt_Click(object sender, EventArgs e)
        {
            // Also overwrites the address field that Inspect uses.
            this._ipAddress = txtIPAddress.Text.Trim();
            // CheckHostName returns Unknown for text that is neither a valid IP address nor a
            // DNS-style name, so only such names and addresses reach the command line.
            if (Uri.CheckHostName(this._ipAddress) == UriHostNameType.Unknown)
            {
                OutputMessage("IP Address is not valid.", true);
                return;
            }
            // /K keeps the console window open after PING finishes, so its output can be read.
            string winArgs = @"/K PING.exe " + this._ipAddress;
            Process.Start(@"CMD.exe", winArgs);

            
        }

        private void btnPingAddress_Click(object sender, EventArgs e)
        {
            this.StartProgress();
            // Written without a newline so the reply lines follow directly; each branch below
            // starts with its own line break.
            OutputMessage("════════════════" + Environment.NewLine + "Pinging address ...", false);

            Ping ping = new Ping();
            // DontFragment asks that the packet not be split along the route.
            PingOptions options = new PingOptions { DontFragment = true };
            // 32-byte ASCII payload sent with the echo request.
            string data = "aaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaa";
            byte[] buffer = Encoding.ASCII.GetBytes(data);

            try
            {
                // Synchronous send with a 120 ms timeout on the UI thread, so the window does not
                // repaint until the reply arrives or the timeout expires.
                PingReply reply = ping.Send(txtIPAddress.Text.Trim(), 120, buffer, options);
                if (reply != null)
                {
                    // Any status other than Success, such as a timeout, goes to the else branch,
                    // which prints the status name.
                    if (reply.Status == IPStatus.Success)
                    {
                        OutputMessage(Environment.NewLine + "PING Reply    : ", false);
                        OutputMessage(reply.Status.ToString(), true, FontStyle.Bold);
                        OutputMessage("RoundTrip time: ", false);
                        OutputMessage(reply.RoundtripTime.ToString(), false, FontStyle.Bold);
                        OutputMessage(" ms", true);
                    }
                    else
                    {
                        OutputMessage(Environment.NewLine + "PING Failed.  Reply: ", false);
                        OutputMessage(reply.Status.ToString(), true);
                        OutputMessage("Check IP Address or machine may not be accessible.", true);
                    }
                }
                else
                {
                    OutputMessage(Environment.NewLine + "Unable to PING from this program." + Environment.NewLine + "Try CMD Prompt PING.", true);
                }
            }
            catch (Exception)
            {
                // Send throws on input such as an unresolvable name, and the same hint as for a
                // null reply is shown.
                OutputMessage(Environment.NewLine + "Unable to PING from this program." + Environment.NewLine 
                    + "Try CMD Prompt PING.", true);
            }

            ping.Dispose();
            // A running inspection still needs its path count and progress; its completion resets them.
            if (!bgWorker.IsBusy)
                ResetProgress();
        }

        private void btnErase_Click(object sender, EventArgs e)
        {
            rtbOutput.Clear();
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            // Shown modally, so this window waits until the help window closes.
            AppHelp frmHelp = new AppHelp();
            frmHelp.ShowDialog();
        }
        
        /// <summary>
        /// Gets the machine information for the specified IP Address and Port.
        /// </summary>
        private FocasLibrary.CncMachineState GetMachineInfo(string ipAddress, UInt16 ipPort, DoWorkEventArgs workerArgs)
        {

            // The length of this text (14 characters) is what ClearLastMessage removes once the
            // handles are open.
            string message = "Connecting ...";
            OutputMessage("=======================" + Environment.NewLine + message, false);

            try
            {
                Int16 rtnCode = 0;

                // allocate needed library handles...
                rtnCode = UtpFocasLib.cnc_allclibhndl3(_ipAddress, _ipPort, Timeout);

                // A return code of 0 means the handles were allocated; any other code skips all
                // reads and reports the code.
                if (rtnCode == 0)
                {
                    ClearLastMessage(message.Length);
                    OutputMessage("FOCAS Libraries Enabled!", true, System.Drawing.FontStyle.Italic);

                    // Must run before the branch below, because it sets the _cncMachineType and
                    // _maxPathsForMachine values that the branch reads.
                    GetFanucMachineType();
                    if (_cncMachineType == FocasLibrary.CncMachineType.Series150i || _cncMachineType == FocasLibrary.CncMachineType.Series160i180iW)
                    {
                        OutputMessage("Status information for this type of machine is not implemented yet.  Sorry.", true);
                    }
                    else
                    {
                        // Exactly one path uses the single-column readout. Any other count goes to
                        // the multi-path readout, including 0 when system information could not be
                        // read, in which case its loops do not run.
                        if (_maxPathsForMachine == 1)
                        {
                            this.GetFanucStatusSinglePath();
                        }
                        else
                        {
                            // Widening comes first so the columns written next fit.
                            SetFormWidth();
                            this.GetFanucStatusMultiPath();
                        }
                    }

                    // Free the library handles...
                    rtnCode = UtpFocasLib.cnc_freelibhndl();
                }
                else
                {
                    // For example, code -16 on port 8193 ends in "RtnCode: -16 - Socket comm
                    // error" and marks the machine Offline; every other nonzero code is reported
                    // as a general connect error and marks it Unavailable.
                    message = String.Format(Environment.NewLine 
                        + "FOCAS Libraries not found at {0}:{1}" + Environment.NewLine
                        + "RtnCode: {2}", _ipAddress, _ipPort, rtnCode);
                    switch (rtnCode)
                    {
                        case -16:            
                            message = message + " - Socket comm error";
                            _cncMachineState = FocasLibrary.CncMachineState.Offline;
                            break;
                        default:
                            message = message + " - General connect error";
                            _cncMachineState = FocasLibrary.CncMachineState.Unavailable;
                            break;
                    }

                    OutputMessage(message, true);
                    OutputMessage(Environment.NewLine + "Please check your IP Address and Port Number.", true);
                }


                // Called on both the success and the error-code paths, and again in the catch.
                UtpFocasLib.Dispose();
            }
            catch (Exception err)
            {
                // An exception from any library call or output step ends the run here. The message
                // box is shown from the worker thread, and the state returned is whatever was last
                // set.
                UtpFocasLib.Dispose();
                MessageBox.Show("Error during execution of application.  " + err.Message, "Application Error", MessageBoxButtons.OK);
            }

            // Returned to bgWorker_DoWork as the worker's result.
            return _cncMachineState;

        }


        /// <summary>
        /// Writes one bulleted line per item, with a plain label ending in a tab followed by the
        /// value in bold, so values line up at the first tab stop.
        /// </summary>
        private void GetFanucStatusSinglePath()
        {
            FocasLibBase.ODBST statusInfo = new FocasLibBase.ODBST();

            // Fills statusInfo. Both status and mode below are formatted from this single read,
            // and the status call also sets _cncMachineState.
            UtpFocasLib.cnc_statinfo(statusInfo);

            this.OutputMessageSection(Environment.NewLine + "System Status:", true);
            SetBullet(true);

            OutputMessage(" Machine Status:\t", false);
            OutputMessage(FocasInfo.GetMachineStatus(_cncMachineType, out _cncMachineState, statusInfo), true, FontStyle.Bold);
            OutputMessage(" Machine Mode:\t", false);
            OutputMessage(FocasInfo.GetMachineMode(_cncMachineType, statusInfo), true, FontStyle.Bold);

            FocasLibBase.ODBPRO progNumInfo = new FocasLibBase.ODBPRO();
            double outDouble = 0.0;

            // mdata is shown as the main program number and data as the active one, each prefixed
            // with O.
            UtpFocasLib.cnc_rdprgnum(progNumInfo);
            OutputMessage(" Main Program #:\t", false);
            OutputMessage("O" + progNumInfo.mdata.ToString(), true, FontStyle.Bold);
            OutputMessage(" Active Program #:\t", false);
            OutputMessage("O" + progNumInfo.data.ToString(), true, FontStyle.Bold);

            FocasLibBase.ODBSPEED speedInfo = new FocasLibBase.ODBSPEED();
            UtpFocasLib.cnc_rdspeed(-1, speedInfo);

            OutputMessage(" Active RPM:\t", false);
            // Each speed is a scaled integer: data is divided by 10 to the power dec. For example,
            // data 12345 with dec 2 gives 123.45, and dec 0 leaves the value unchanged.
            outDouble = speedInfo.acts.data / (Math.Pow(10.0, speedInfo.acts.dec));
            OutputMessage(outDouble.ToString(), true, FontStyle.Bold);

            OutputMessage(" Active Feedrate:\t", false);
            outDouble = speedInfo.actf.data / (Math.Pow(10.0, speedInfo.actf.dec));
            // "#0.00" always shows two decimals and at least one integer digit; for example, 0.5
            // prints as 0.50.
            OutputMessage(outDouble.ToString("#0.00"), true, FontStyle.Bold);

            FocasLibBase.IODBPMC0 spindleOverride = new FocasLibBase.IODBPMC0();
            OutputMessage(" Spindle Override:\t", false);
            // Reads a PMC range with the fixed arguments shown; only the first element of cdata is
            // printed, followed by a percent sign.
            UtpFocasLib.pmc_rdpmcrng(0, 0, 30, 30 + 7, 16, spindleOverride);

            OutputMessage(spindleOverride.cdata[0] + "%", true, FontStyle.Bold);

            OutputMessage(" Feedrate Override:\t", false);
            OutputMessage(FocasInfo.GetFeedrateOverride(), true, FontStyle.Bold);

            OutputMessage(" Rapid Override:\t", false);
            OutputMessage(FocasInfo.GetRapidTraverseOverride(), true, FontStyle.Bold);

            SetBullet(false);
        }


        /// <summary>
        /// Builds each row as one string by looping over paths 1 to _maxPathsForMachine and
        /// selecting each path with cnc_setpath before the read, so one row holds one tab-separated
        /// value per path. After the loops, the last path stays selected.
        /// </summary>
        private void GetFanucStatusMultiPath()
        {
            this.OutputMessageSection(Environment.NewLine + "System Status:", true);
            // Two tabs lead the heading row; for example, 2 paths give "\t\tPath 1\tPath 2", so
            // the first heading sits at the second tab stop, above the first value of each data
            // row.
            string outData = "\t";
            for (int i = 1; i <= _maxPathsForMachine; i++)
            {
                outData = outData + string.Format("\tPath {0}", i);
            }
            OutputMessage(outData, true, FontStyle.Italic);

            SetBullet(true);

            string outStatus = "";
            string outMode = "";
            FocasLibBase.ODBST statusInfo;
            for (int i = 1; i <= _maxPathsForMachine; i++)
            {
                UtpFocasLib.cnc_setpath((short)i);
                statusInfo = new FocasLibBase.ODBST();
                UtpFocasLib.cnc_statinfo(statusInfo);
                // Each call overwrites _cncMachineState, so the state returned by GetMachineInfo
                // is that of the last path.
                outStatus = outStatus + "\t" + FocasInfo.GetMachineStatus(_cncMachineType, out _cncMachineState, statusInfo);
                outMode = outMode + "\t" + FocasInfo.GetMachineMode(_cncMachineType, statusInfo);
                statusInfo = null;
            }
            OutputMessage(" Machine Status:", false);
            OutputMessage(outStatus, true, FontStyle.Bold );

            OutputMessage(" Machine Mode: ", false) ;
            OutputMessage(outMode, true, FontStyle.Bold);


            string outMainProg = "";
            string outActiveProg = "";
            FocasLibBase.ODBPRO progNumInfo;

            
            for (int i = 1; i <= _maxPathsForMachine; i++)
            {
                UtpFocasLib.cnc_setpath((short)i);
                progNumInfo = new FocasLibBase.ODBPRO();
                UtpFocasLib.cnc_rdprgnum(progNumInfo);
                outMainProg = outMainProg + "\t" + "O" + progNumInfo.mdata.ToString();
                outActiveProg = outActiveProg + "\t" + "O" + progNumInfo.data.ToString();
                progNumInfo = null;
            }
            OutputMessage(" Main Program #: ", false);
            OutputMessage(outMainProg, true, FontStyle.Bold);
            OutputMessage(" Active Program #: ", false);
            OutputMessage(outActiveProg, true, FontStyle.Bold);
            
            string outRPM = "";
            string outFeed = "";
            double outDouble = 0.0;
            FocasLibBase.ODBSPEED speedInfo;
            for (int i = 1; i <= _maxPathsForMachine; i++)
            {
                UtpFocasLib.cnc_setpath((short)i);
                speedInfo = new FocasLibBase.ODBSPEED();
                UtpFocasLib.cnc_rdspeed(-1, speedInfo);

               
                // Uses the same scaling as the single-path readout, data divided by 10 to the
                // power dec.
                outDouble = speedInfo.acts.data / (Math.Pow(10.0, speedInfo.acts.dec));
                outRPM = outRPM + "\t" + outDouble.ToString();
               
                outDouble = speedInfo.actf.data / (Math.Pow(10.0, speedInfo.actf.dec));
                outFeed = outFeed + "\t" + outDouble.ToString("#0.00");
                speedInfo = null;
            }
            OutputMessage(" Active RPM: ", false);
            OutputMessage(outRPM, true, FontStyle.Bold);
            OutputMessage(" Active Feedrate: ", false);
            OutputMessage(outFeed, true, FontStyle.Bold);

            outData = "";
            FocasLibBase.IODBPMC0 spindleOverride;
            for (int i = 1; i <= _maxPathsForMachine; i++)
            {
                UtpFocasLib.cnc_setpath((short)i);
                spindleOverride = new FocasLibBase.IODBPMC0();
                // Same fixed range read as in the single-path readout, done once per selected
                // path.
                UtpFocasLib.pmc_rdpmcrng(0, 0, 30, 30 + 7, 16, spindleOverride);
                outData = outData + String.Format("\t{0}%", spindleOverride.cdata[0]);
                spindleOverride = null;
            }
            OutputMessage(" Spindle Override: ", false);
            OutputMessage(outData, true, FontStyle.Bold);

            outData = "";
            for (int i = 1; i <= _maxPathsForMachine; i++)
            {
                UtpFocasLib.cnc_setpath((short)i);
                // Called once after each path is selected; the helper takes no path argument.
                outData = outData + "\t" + FocasInfo.GetFeedrateOverride();
            }
            OutputMessage(" Feedrate Override: ", false);
            OutputMessage(outData, true, FontStyle.Bold);

            outData = "";
            for (int i = 1; i <= _maxPathsForMachine; i++)
            {
                UtpFocasLib.cnc_setpath((short)i);
                outData = outData + "\t" + FocasInfo.GetRapidTraverseOverride();
            }
            OutputMessage(" Rapid Override: ", false);
            OutputMessage(outData, true, FontStyle.Bold);

            SetBullet(false);
        }

        /// <summary>
        /// Reads system information once, maps the two-character CNC type to _cncMachineType, and
        /// prints the type, series flag, axis count and machine kind. It then stores the path count
        /// for GetMachineInfo. If the read fails, it returns early and leaves _cncMachineType and
        /// _maxPathsForMachine unchanged.
        /// </summary>
        private void GetFanucMachineType()
        {
            Int16 retVal = 0;
            string cncType = String.Empty;
            string outData = String.Empty;
            FocasLibBase.ODBSYS sysInfo = new FocasLibBase.ODBSYS();

            retVal = Productivity.FocasDetector.CncMachine.Focas.UtpFocasLib.cnc_sysinfo(sysInfo);
            // On failure, neither the section heading nor the bullets are written.
            if (retVal != 0)
            {
                OutputMessage("Failed to get system info.", true);
                return;
            }

            this.OutputMessageSection(Environment.NewLine + "System Information:", true);
            SetBullet(true);

            OutputMessage(" Kind of CNC: ", false);
            // Converts the char array to a string. The cases compare both characters as read,
            // which is why the 0 series is matched with a leading space.
            cncType = new string(sysInfo.cnc_type);

            switch (cncType)
            {
                case "15":
                    {
                        _cncMachineType = FocasLibrary.CncMachineType.Series150i;
                        OutputMessage("Series 15/15 ", false, FontStyle.Bold);
                        OutputMessage("i", true, FontStyle.Bold | FontStyle.Italic);
                        break;
                    }
                case "16":
                    {
                        _cncMachineType = FocasLibrary.CncMachineType.Series160i;
                        OutputMessage("Series 16/16 ", false, FontStyle.Bold);
                        OutputMessage("i", true, FontStyle.Bold | FontStyle.Italic);
                        break;
                    }
                case "18":
                    {
                        _cncMachineType = FocasLibrary.CncMachineType.Series180i;
                        OutputMessage("Series 18/18 ", false, FontStyle.Bold);
                        OutputMessage("i", true, FontStyle.Bold | FontStyle.Italic);
                        break;
                    }
                case "21":
                    {
                        _cncMachineType = FocasLibrary.CncMachineType.Series210i;
                        OutputMessage("Series 21/21 ", false, FontStyle.Bold);
                        OutputMessage("i", true, FontStyle.Bold | FontStyle.Italic);
                        break;
                    }
                case "30":
                    {
                        _cncMachineType = FocasLibrary.CncMachineType.Series300i;
                        OutputMessage("Series 30 ", false, FontStyle.Bold);
                        OutputMessage("i", true, FontStyle.Bold | FontStyle.Italic);
                        break;
                    }
                case "31":
                    {
                        _cncMachineType = FocasLibrary.CncMachineType.Series310i;
                        OutputMessage("Series 31 ", false, FontStyle.Bold);
                        OutputMessage("i", true, FontStyle.Bold | FontStyle.Italic);
                        break;
                    }
                case "32":
                    {
                        _cncMachineType = FocasLibrary.CncMachineType.Series320i;
                        OutputMessage("Series 32 ", false, FontStyle.Bold);
                        OutputMessage("i", true, FontStyle.Bold | FontStyle.Italic);
                        break;
                    }
                case " 0":
                    {
                        _cncMachineType = FocasLibrary.CncMachineType.Series0i;
                        OutputMessage("Series 0 ", false, FontStyle.Bold);
                        OutputMessage("i", true, FontStyle.Bold | FontStyle.Italic);
                        break;
                    }
                case "PD":
                    {
                        // Power Mate types print "i" and a suffix on the same line before the
                        // newline.
                        _cncMachineType = FocasLibrary.CncMachineType.SeriesPowerMateiD;
                        OutputMessage("Power Mate ", false, FontStyle.Bold);
                        OutputMessage("i", false, FontStyle.Bold | FontStyle.Italic);
                        OutputMessage("-D", true, FontStyle.Bold);
                        break;
                    }
                case "PH":
                    {
                        _cncMachineType = FocasLibrary.CncMachineType.SeriesPowerMateiH;
                        OutputMessage("Power Mate ", false, FontStyle.Bold);
                        OutputMessage("i", false, FontStyle.Bold | FontStyle.Italic);
                        OutputMessage("-H", true, FontStyle.Bold);
                        break;
                    }
                default:
                    {
                        // Unknown codes are printed as read and set the type to cncUnknown, which
                        // still takes the normal status path in GetMachineInfo.
                        _cncMachineType = FocasLibrary.CncMachineType.cncUnknown;
                        OutputMessage(cncType, true, FontStyle.Bold);
                        break;
                    }
            }
            OutputMessage(" ", false);
            OutputMessage("i", false, FontStyle.Bold | FontStyle.Italic);

            OutputMessage(" Series CNC: ", false);
            // The bit with value 2 in addinfo decides whether Yes or No is shown.
            if ((sysInfo.addinfo & 2) == 2)
                outData = "Yes";
            else
                outData = "No";
            OutputMessage(outData, true, FontStyle.Bold);
            
            OutputMessage(" Axes: ", false);
            // cncType is reused, first for the axis text and then for the kind code.
            cncType = new string(sysInfo.axes);
            OutputMessage(cncType, true, FontStyle.Bold);

            OutputMessage(" Kind (M/T): ", false);
            cncType = new string(sysInfo.mt_type);
            // Two-character kind codes are mapped to descriptions; unmatched codes are printed as
            // read.
            switch (cncType)
            {
                case " M":
                    {
                        outData = "Machining center";
                        break;
                    }
                case " T":
                    {
                        outData = "Lathe";
                        break;
                    }
                case "MM":
                    {
                        outData = "M series with 2 path control";
                        break;
                    }
                case "TT":
                    {
                        outData = "T series with 2/3 path control";
                        break;
                    }
                case "MT":
                    {
                        outData = "T series with compound machining function";
                        break;
                    }
                case " P":
                    {
                        outData = "Punch press";
                        break;
                    }
                case " L":
                    {
                        outData = "Laser";
                        break;
                    }
                case " W":
                    {
                        outData = "Wire cut";
                        break;
                    }
                default:
                    {
                        outData = cncType;
                        break;
                    }
            }
            OutputMessage(outData, true, FontStyle.Bold);

            Int16 currentPath = 0;
            Int16 maxPaths = 0;
            // Only the maximum path count is kept; currentPath is not used afterwards.
            retVal = UtpFocasLib.cnc_getpath(out currentPath, out maxPaths);
            // Drives the single/multi-path branch in GetMachineInfo and the width in SetFormWidth.
            _maxPathsForMachine = maxPaths;
            // The path count is printed only for multi-path controls.
            if (_maxPathsForMachine > 1)
            {
                OutputMessage(" Paths: ", false);
                OutputMessage(maxPaths.ToString(), true, FontStyle.Bold);
            }

            SetBullet(false);
        }
        
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Button btnInspect;
        private Label lblDesc;
        private TextBox txtIPAddress;
        private Label lblPrompt;
        private Label label1;
        private Label label2;
        private TextBox txtIPPort;
        private Label label3;
        private Label label4;
        private Label label5;
        private Button btnExit;
        /// <summary>
        /// Set up in InitializeComponent with cancellation support and wired to bgWorker_DoWork and
        /// bgWorker_RunWorkerCompleted.
        /// </summary>
        private BackgroundWorker bgWorker;
        private ProgressBar progressBar1;
        private Button btnCopyToClipboard;
        private Button btnCmdPrompt;
        private Button btnPingAddress;
        /// <summary>
        /// All output goes here; it starts editable and becomes read-only after the first
        /// ClearLastMessage.
        /// </summary>
        private RichTextBox rtbOutput;
        private Button btnErase;
        private Button btnHelp;
        private Label lblVersion;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
		{
			// Components are disposed only when called from Dispose(), not from a finalizer; the
			// base class releases the window either way.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

      
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmMain));
            this.btnInspect = new System.Windows.Forms.Button();
            this.lblDesc = new System.Windows.Forms.Label();
            this.txtIPAddress = new System.Windows.Forms.TextBox();
            this.lblPrompt = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.txtIPPort = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.btnExit = new System.Windows.Forms.Button();
            this.bgWorker = new System.ComponentModel.BackgroundWorker();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.btnCopyToClipboard = new System.Windows.Forms.Button();
            this.btnCmdPrompt = new System.Windows.Forms.Button();
            this.btnPingAddress = new System.Windows.Forms.Button();
            this.rtbOutput = new System.Windows.Forms.RichTextBox();
            this.btnErase = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
            this.lblVersion = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btnInspect
            // 
            this.btnInspect.CausesValidation = false;
            this.btnInspect.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnInspect.Location = new System.Drawing.Point(12, 234);
            this.btnInspect.Name = "btnInspect";
            this.btnInspect.Size = new System.Drawing.Size(75, 25);
            this.btnInspect.TabIndex = 4;
            this.btnInspect.Text = "Inspect";
            this.btnInspect.UseVisualStyleBackColor = true;
            this.btnInspect.Click += new System.EventHandler(this.btnInspect_Click);
            // 
            // lblDesc
            // 
            this.lblDesc.CausesValidation = false;
            this.lblDesc.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDesc.Location = new System.Drawing.Point(18, 59);
            this.lblDesc.Name = "lblDesc";
            this.lblDesc.Size = new System.Drawing.Size(209, 32);
            this.lblDesc.TabIndex = 1;
            this.lblDesc.Text = "Enter the IP Address of the FANUC machine to test below. ";
            this.lblDesc.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // txtIPAddress
            // 
            this.txtIPAddress.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtIPAddress.Location = new System.Drawing.Point(84, 112);
            this.txtIPAddress.Name = "txtIPAddress";
            this.txtIPAddress.Size = new System.Drawing.Size(109, 22);
            this.txtIPAddress.TabIndex = 1;
            this.txtIPAddress.Text = "192.168.000.000";
            // 
            // lblPrompt
            // 
            this.lblPrompt.AutoSize = true;
            this.lblPrompt.CausesValidation = false;
            this.lblPrompt.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPrompt.Location = new System.Drawing.Point(4, 115);
            this.lblPrompt.Name = "lblPrompt";
            this.lblPrompt.Size = new System.Drawing.Size(74, 16);
            this.lblPrompt.TabIndex = 4;
            this.lblPrompt.Text = "IP Address";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.CausesValidation = false;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(52, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(141, 20);
            this.label1.TabIndex = 5;
            this.label1.Text = "Sample Tooling Co.";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.CausesValidation = false;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(46, 161);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(32, 16);
            this.label2.TabIndex = 7;
            this.label2.Text = "Port";
            // 
            // txtIPPort
            // 
            this.txtIPPort.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtIPPort.Location = new System.Drawing.Point(84, 158);
            this.txtIPPort.Name = "txtIPPort";
            this.txtIPPort.Size = new System.Drawing.Size(85, 22);
            this.txtIPPort.TabIndex = 2;
            this.txtIPPort.Text = "8193";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.CausesValidation = false;
            this.label3.Location = new System.Drawing.Point(81, 137);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(136, 13);
            this.label3.TabIndex = 8;
            this.label3.Text = "Format is: 192.168.001.001";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.CausesValidation = false;
            this.label4.Location = new System.Drawing.Point(81, 183);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(81, 13);
            this.label4.TabIndex = 9;
            this.label4.Text = "Default is: 8193";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.CausesValidation = false;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(33, 33);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(173, 16);
            this.label5.TabIndex = 10;
            this.label5.Text = "FOCAS Library Detector";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnExit
            // 
            this.btnExit.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnExit.Location = new System.Drawing.Point(12, 265);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(75, 25);
            this.btnExit.TabIndex = 5;
            this.btnExit.Text = "Exit";
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // bgWorker
            // 
            this.bgWorker.WorkerSupportsCancellation = true;
            this.bgWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgWorker_DoWork);
            this.bgWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgWorker_RunWorkerCompleted);
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(7, 330);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(225, 23);
            this.progressBar1.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.progressBar1.TabIndex = 12;
            // 
            // btnCopyToClipboard
            // 
            this.btnCopyToClipboard.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCopyToClipboard.Image = ((System.Drawing.Image)(resources.GetObject("btnCopyToClipboard.Image")));
            this.btnCopyToClipboard.Location = new System.Drawing.Point(531, 55);
            this.btnCopyToClipboard.Name = "btnCopyToClipboard";
            this.btnCopyToClipboard.Size = new System.Drawing.Size(47, 40);
            this.btnCopyToClipboard.TabIndex = 13;
            this.btnCopyToClipboard.UseVisualStyleBackColor = true;
            this.btnCopyToClipboard.Click += new System.EventHandler(this.btnCopyToClipboard_Click);
            // 
            // btnCmdPrompt
            // 
            this.btnCmdPrompt.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCmdPrompt.Location = new System.Drawing.Point(102, 265);
            this.btnCmdPrompt.Name = "btnCmdPrompt";
            this.btnCmdPrompt.Size = new System.Drawing.Size(125, 25);
            this.btnCmdPrompt.TabIndex = 7;
            this.btnCmdPrompt.Text = "CMD Prompt PING";
            this.btnCmdPrompt.UseVisualStyleBackColor = true;
            this.btnCmdPrompt.Click += new System.EventHandler(this.btnCmdPrompt_Click);
            // 
            // btnPingAddress
            // 
            this.btnPingAddress.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPingAddress.Location = new System.Drawing.Point(102, 234);
            this.btnPingAddress.Name = "btnPingAddress";
            this.btnPingAddress.Size = new System.Drawing.Size(125, 25);
            this.btnPingAddress.TabIndex = 6;
            this.btnPingAddress.Text = "Ping Address";
            this.btnPingAddress.UseVisualStyleBackColor = true;
            this.btnPingAddress.Click += new System.EventHandler(this.btnPingAddress_Click);
            // 
            // rtbOutput
            // 
            this.rtbOutput.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rtbOutput.BackColor = System.Drawing.Color.White;
            this.rtbOutput.CausesValidation = false;
            this.rtbOutput.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rtbOutput.Location = new System.Drawing.Point(238, 9);
            this.rtbOutput.Name = "rtbOutput";
            this.rtbOutput.ShortcutsEnabled = false;
            this.rtbOutput.Size = new System.Drawing.Size(286, 430);
            this.rtbOutput.TabIndex = 3;
            this.rtbOutput.Text = "Set at runtime";
            this.rtbOutput.WordWrap = false;
            // 
            // btnErase
            // 
            this.btnErase.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnErase.Image = ((System.Drawing.Image)(resources.GetObject("btnErase.Image")));
            this.btnErase.Location = new System.Drawing.Point(531, 101);
            this.btnErase.Name = "btnErase";
            this.btnErase.Size = new System.Drawing.Size(47, 39);
            this.btnErase.TabIndex = 14;
            this.btnErase.UseVisualStyleBackColor = true;
            this.btnErase.Click += new System.EventHandler(this.btnErase_Click);
            // 
            // btnHelp
            // 
            this.btnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnHelp.Image = ((System.Drawing.Image)(resources.GetObject("btnHelp.Image")));
            this.btnHelp.Location = new System.Drawing.Point(531, 9);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(47, 40);
            this.btnHelp.TabIndex = 15;
            this.btnHelp.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // lblVersion
            // 
            this.lblVersion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lblVersion.AutoSize = true;
            this.lblVersion.CausesValidation = false;
            this.lblVersion.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblVersion.Location = new System.Drawing.Point(530, 426);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(48, 13);
            this.lblVersion.TabIndex = 16;
            this.lblVersion.Text = "Ver: N.N";
            // 
            // FrmMain
            // 
            this.AcceptButton = this.btnInspect;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(590, 448);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.btnErase);
            this.Controls.Add(this.btnPingAddress);
            this.Controls.Add(this.btnCmdPrompt);
            this.Controls.Add(this.btnCopyToClipboard);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtIPPort);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblPrompt);
            this.Controls.Add(this.txtIPAddress);
            this.Controls.Add(this.lblDesc);
            this.Controls.Add(this.btnInspect);
            this.Controls.Add(this.rtbOutput);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmMain";
            this.Text = "FOCAS Library Detector";
            this.ResumeLayout(false);
            this.PerformLayout();

		}

        /// <summary>
        /// These delegates match the OnThread methods, so Control.Invoke can call them on the UI
        /// thread with their arguments packed in an object array.
        /// </summary>
        private delegate void ClearLastMessageCallback(int length);
        private delegate void SetBulletCallback(bool p);
        private delegate void SetTextCallback(string outText);
        private delegate void SetTextFormattedCallback(string p, bool newLine, Font font);
        private delegate void SetWidthCallback(int newWidth);
    }
}
