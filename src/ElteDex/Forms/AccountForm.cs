/*
 * Lists the logins from LoginData's history and lets the user delete one. The constructor sets
 * localized button texts, then fills the list; each deletion removes the entry through LoginData
 * and refills the list from a fresh history, so the list follows what GetHistory returns.
 */
using CourseletEditor.Model;
using CourseletEditor.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace ElteDex.Forms
{
    public partial class AccountForm : Form
    {
        private System.Resources.ResourceManager LocRM = new System.Resources.ResourceManager("ElteDex.WinFormStrings", typeof(MainForm).Assembly);
        
        
        public AccountForm()
        {
            InitializeComponent();
            
            // Resource lookups replace the texts set in InitializeComponent, so they must run
            // after it.
            buttonClose.Text = LocRM.GetString("AccountForm_buttonClose_Text");
            buttonDelete.Text = LocRM.GetString("AccountForm_buttonDelete_Text");

            fillHistory();
        }

        private void fillHistory()
        {
            listBoxAccounts.Items.Clear();
            List<User> history = LoginData.GetHistory();
            // A null history leaves the list empty, since it was cleared first.
            if (history != null)
            {
                for (int i = 0; i < history.Count(); i++)
                {
                    listBoxAccounts.Items.Add(history[i].Login);
                }
            }
        }

        private void buttonDelete_Click(object sender, EventArgs e)
        {
            // SelectedItem is the login string added by fillHistory; the delete button is only
            // enabled while an item is selected.
            LoginData.RemoveHistory(listBoxAccounts.SelectedItem.ToString());
            fillHistory();
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void listBoxAccounts_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listBoxAccounts.SelectedIndex >= 0)
                buttonDelete.Enabled = true;
            else
                buttonDelete.Enabled = false;
        }
    }
}
