/*
 * A modal help dialog that shows fixed usage text in a read-only, vertically scrolling box. OK is
 * both the AcceptButton and the CancelButton, so Enter, Escape or a click closes the dialog with
 * DialogResult.OK.
 */
using System;
using System.Windows.Forms;

namespace Productivity.FocasDetector
{
    /// <summary>
    /// The help dialog of the main form: how to use the FOCAS Library Detector.
    /// </summary>
    public class AppHelp : System.Windows.Forms.Form
    {
        /// <summary>
        /// The default constructor.
        /// </summary>
        public AppHelp()
        {
            // Builds the text box and the OK button; nothing is shown before this has run.
            InitializeComponent();
        }

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The box has no tab stop, so the focus goes to OK.
        /// </summary>
        private TextBox txtHelp;
        private Button btnOK;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // InitializeComponent never assigns components, so it stays null here.
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // Runs on both paths, including finalization.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtHelp = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // txtHelp
            // 
            this.txtHelp.BackColor = System.Drawing.Color.White;
            this.txtHelp.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtHelp.Location = new System.Drawing.Point(12, 12);
            this.txtHelp.Multiline = true;
            this.txtHelp.Name = "txtHelp";
            this.txtHelp.ReadOnly = true;
            this.txtHelp.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtHelp.Size = new System.Drawing.Size(410, 290);
            this.txtHelp.TabIndex = 1;
            this.txtHelp.TabStop = false;
            this.txtHelp.Text = "Checks that a FANUC CNC answers through the FOCAS library, and shows its system information and run status." + Environment.NewLine + Environment.NewLine
                + "IP Address: the address of the CNC, such as 192.168.001.001." + Environment.NewLine
                + "Port: the FOCAS port of the CNC. The default is 8193." + Environment.NewLine + Environment.NewLine
                + "Inspect (or Enter): connects to the CNC and shows its system information and its status, a column for each path of a multi-path control." + Environment.NewLine
                + "Ping Address: pings the address and shows the reply and its round trip time." + Environment.NewLine
                + "CMD Prompt PING: pings the address in a command prompt window." + Environment.NewLine + Environment.NewLine
                + "The buttons at the top right:" + Environment.NewLine
                + "Help: shows this help." + Environment.NewLine
                + "Copy: copies the output to the clipboard." + Environment.NewLine
                + "Erase: erases the output." + Environment.NewLine + Environment.NewLine
                + "Exit: closes the program.";
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOK.Location = new System.Drawing.Point(347, 312);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 25);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // AppHelp
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnOK;
            this.ClientSize = new System.Drawing.Size(434, 349);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.txtHelp);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AppHelp";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "FOCAS Library Detector Help";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
