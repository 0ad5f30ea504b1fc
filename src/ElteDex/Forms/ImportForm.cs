/*
 * Reads the import file named in the settings, parses it into an ImportObject and hands it to a
 * SaxSyncer, which reports back through SetStep, SetProgress and appendLog. While the run is
 * awaited, the running field and the owning MainForm's isImporting flag are set. Cancel and close
 * only set the syncer's CancelTask flag.
 */
using CourseletEditor.Utils;
using ElteDex.Model;
using ElteDex.Utils;
using System;
using System.IO;
using System.Windows.Forms;

namespace ElteDex.Forms
{
    /// <summary>
    /// Runs a SaxSyncer on the import file named in the settings and shows its steps, its
    /// progress and its log. DoImport false is the dry run.
    /// </summary>
    public partial class ImportForm : Form
    {
        /// <summary>
        /// Copied into the syncer when the window is shown, so it must be set before the form is
        /// shown.
        /// </summary>
        public bool DoImport;

        private SaxSyncer syncer;
        private bool running;

        public ImportForm()
        {
            InitializeComponent();
        }

        private async void ImportForm_Shown(object sender, EventArgs e)
        {
            ImportObject importObject;
            try
            {
                // On a read or parse error no syncer is made, so the cancel button, which uses
                // syncer, is disabled.
                importObject = File.ReadAllText(Properties.Settings.Default.SelectedFilePath).ParseXML<ImportObject>();
            }
            catch (Exception ex)
            {
                appendLog("Die Import-Datei konnte nicht gelesen werden: " + ex.Message);
                buttonCancel.Enabled = false;
                return;
            }

            syncer = new SaxSyncer() { ImportForm = this, DoImport = DoImport, ImportObject = importObject };
            MainForm mainForm = Owner as MainForm;
            running = true;
            if (mainForm != null)
            {
                mainForm.isImporting = true;
            }
            try
            {
                await syncer.start();
            }
            catch (Exception ex)
            {
                appendLog("\r\n\r\nFehler: " + ex.Message);
            }
            finally
            {
                // Runs whether start ends, throws or is cancelled, so FormClosing lets the window
                // close afterwards.
                running = false;
                if (mainForm != null)
                {
                    mainForm.isImporting = false;
                }
                buttonCancel.Enabled = false;
            }
        }

        public void SetStep(int step, int total, string text)
        {
            labelStep.Text = "Schritt " + step + " von " + total + ": " + text;
            progressBarStep.Maximum = total;
            // Clamped so the bar's Value never exceeds Maximum: step 5 of 4 shows a full bar.
            progressBarStep.Value = Math.Min(step, total);
        }

        /// <summary>
        /// A maximum of 0 means the amount is not known.
        /// </summary>
        public void SetProgress(int value, int max, string text)
        {
            labelProgress.Text = max > 0 ? value + " / " + max + " " + text : text;
            // Maximum is at least 1 and Value is clamped into 0..Maximum: value 7 with max 0 gives
            // Maximum 1 and Value 1, and the label shows only the text.
            progressBar.Maximum = Math.Max(max, 1);
            progressBar.Value = Math.Min(Math.Max(value, 0), progressBar.Maximum);
        }

        public void appendLog(string log)
        {
            textBoxLog.AppendText(log);
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            syncer.CancelTask = true;
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// While the run goes on, closing only cancels it; the window closes once it is done.
        /// </summary>
        private void ImportForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (running)
            {
                syncer.CancelTask = true;
                e.Cancel = true;
            }
        }
    }
}
