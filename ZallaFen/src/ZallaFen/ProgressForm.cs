/*
 * Small topmost dialog without control box that shows a status line above a progress bar docked at
 * the bottom. The caller creates it with the number of steps, shows it, calls StepAndStatus once
 * per unit of work and ends with CloseAndDispose. The bar's Step of 1 means iMaximum calls fill
 * it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZallaFen
{
    /// <summary>
    /// Progress window for long loops on the caller's thread: each StepAndStatus moves the bar one
    /// step on and shows its text at once.
    /// </summary>
    public class ProgressForm : DevExpress.XtraEditors.XtraForm
    {
        public ProgressForm(String caption, String statusText, int iMaximum, float fStatusFontHeight)
        {
            InitializeComponent();
            this.Text = caption;
            this.lblStatusText.Font = new Font(GlobalSettings.WinFormsDefaultFontName, fStatusFontHeight);
            this.lblStatusText.Text = statusText;
            this.progressBar1.Maximum = iMaximum;
        }

        public void StepAndStatus(String statusText)
        {
            this.progressBar1.PerformStep();
            this.lblStatusText.Text = statusText;
            // Refresh paints the label and bar at once; a loop running on the UI thread would
            // otherwise leave the paint messages waiting until it ends.
            this.Refresh();    // just to ensure timing of repaint
        }

        public void CloseAndDispose()
        {
            Close();
            Dispose();
        }

        #region Vom Designer generiert ...
        private DevExpress.XtraEditors.LabelControl lblStatusText;
        private System.Windows.Forms.ProgressBar progressBar1;

        private void InitializeComponent()
        {
            this.lblStatusText = new DevExpress.XtraEditors.LabelControl();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // lblStatusText
            // 
            this.lblStatusText.Location = new System.Drawing.Point(12, 7);
            this.lblStatusText.Name = "lblStatusText";
            // 
            // progressBar1
            // 
            this.progressBar1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(267, 24);
            this.progressBar1.Step = 1;
            // 
            // ProgressForm
            // 
            this.ClientSize = new System.Drawing.Size(267, 56);
            this.ControlBox = false;
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.lblStatusText);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "ProgressForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
