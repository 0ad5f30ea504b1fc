using System;
using System.Windows.Forms;

namespace ElteDex.Forms
{
    /// <summary>
    /// Asked once on the first start: only on a private computer may accounts be kept.
    /// </summary>
    public partial class SelectPrivateForm : Form
    {
        private System.Resources.ResourceManager LocRM = new System.Resources.ResourceManager("ElteDex.WinFormStrings", typeof(MainForm).Assembly);

        public SelectPrivateForm()
        {
            InitializeComponent();

            Text = LocRM.GetString("SelectPrivateForm_Text");
            label1.Text = LocRM.GetString("SelectPrivateForm_label1_Text");
            buttonPrivate.Text = LocRM.GetString("SelectPrivateForm_buttonPrivate_Text");
            buttonPublic.Text = LocRM.GetString("SelectPrivateForm_buttonPublic_Text");
        }

        private void buttonPrivate_Click(object sender, EventArgs e)
        {
            Answer(1);
        }

        private void buttonPublic_Click(object sender, EventArgs e)
        {
            Answer(2);
        }

        /// <summary>
        /// 1 is a private computer, 2 a shared one; 0 stays for "not asked yet".
        /// </summary>
        private void Answer(int isPrivateComputer)
        {
            Properties.Settings.Default.SettingIsPrivateComputer = isPrivateComputer;
            Properties.Settings.Default.Save();
            DialogResult = DialogResult.OK;
        }
    }
}
