/*
 * Localizes the form's texts, hides the options for keeping an account unless the computer is
 * private, and fills the login box from the saved accounts. A click on the login button takes
 * either the token path or the password path through BaseApiConnector. On success it writes the
 * current user and password to LoginData. On a private computer that holds a token, it can also
 * save the account to the history and remember the sign-in in the settings, then close the form
 * with OK.
 */
using CourseletEditor.Model;
using CourseletEditor.Utils;
using CourseletEditor.WebService;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ElteDex.Forms
{
    /// <summary>
    /// Signs in with login and password, or with the token of a saved account. Only on a
    /// private computer can an account be kept and the sign-in be remembered.
    /// </summary>
    public partial class LoginForm : Form
    {
        /// <summary>
        /// Strings come from the ElteDex.WinFormStrings resources of the assembly that holds
        /// MainForm. GetString gives null for a missing key.
        /// </summary>
        private System.Resources.ResourceManager LocRM = new System.Resources.ResourceManager("ElteDex.WinFormStrings", typeof(MainForm).Assembly);

        /// <summary>
        /// Saved accounts, kept in step with the items of comboBoxLogin by fillHistory. The list is
        /// empty on a shared computer, so the token path in buttonLogin_Click is never taken there.
        /// </summary>
        private List<User> history;

        public LoginForm()
        {
            InitializeComponent();

            label1.Text = LocRM.GetString("LoginForm_label1_Text");
            label2.Text = LocRM.GetString("LoginForm_label2_Text");
            checkBoxSave.Text = LocRM.GetString("LoginForm_checkBoxSave_Text");
            checkBoxLogged.Text = LocRM.GetString("LoginForm_checkBoxLogged_Text");
            buttonSelect.Text = LocRM.GetString("LoginForm_buttonSelect_Text");
            buttonLogin.Text = LocRM.GetString("LoginForm_buttonLogin_Text");
            buttonCancel.Text = LocRM.GetString("LoginForm_buttonCancel_Text");

            checkBoxSave.Visible = IsPrivateComputer;
            checkBoxLogged.Visible = IsPrivateComputer;
            buttonSelect.Visible = IsPrivateComputer;

            fillHistory();
        }

        private bool IsPrivateComputer
        {
            // Only the value 1, written by SelectPrivateForm, counts as private. Both 0 (not asked
            // yet) and 2 hide the options for keeping an account.
            get { return PropertiesHelper.getSettings().SettingIsPrivateComputer == 1; }
        }

        private void fillHistory()
        {
            // Clearing first lets buttonSelect_Click call this again without duplicating entries.
            comboBoxLogin.Items.Clear();
            history = IsPrivateComputer ? LoginData.GetHistory() : new List<User>();
            foreach (User user in history)
            {
                comboBoxLogin.Items.Add(user.Login);
            }
        }

        private async void buttonLogin_Click(object sender, EventArgs e)
        {
            string login = comboBoxLogin.Text.Trim();
            string password = textBoxPassword.Text;
            // Exact, case-sensitive match on the trimmed login. Find gives null when no saved
            // account has that login.
            User saved = history.Find(u => u.Login.Equals(login));
            bool success;

            labelError.Text = "";
            // Disabled during the await so a second click cannot start another sign-in while the
            // first is running.
            buttonLogin.Enabled = false;
            // A saved account with an empty password signs in with its token.
            if (saved != null && saved.Token != null && password.Equals(""))
            {
                success = await BaseApiConnector.LoginToken(login, saved.Token);
                if (success)
                {
                    LoginData.CurrentToken = saved.Token;
                }
            }
            else
            {
                // The third argument is true only on a private computer with a keep box ticked.
                // The saving step below runs only if CurrentToken is non-null afterwards.
                LoginData.CurrentToken = null;
                success = await BaseApiConnector.LoginPassword(login, password, IsPrivateComputer && (checkBoxSave.Checked || checkBoxLogged.Checked));
            }
            buttonLogin.Enabled = true;

            if (!success)
            {
                labelError.Text = LocRM.GetString("LoginForm_Login_failed");
                return;
            }

            // On the token path the stored password is the empty string.
            LoginData.CurrentUser = login;
            LoginData.CurrentPassword = password;
            if (IsPrivateComputer && LoginData.CurrentToken != null)
            {
                if (checkBoxSave.Checked)
                {
                    LoginData.AddHistory(login, LoginData.CurrentToken);
                }
                if (checkBoxLogged.Checked)
                {
                    PropertiesHelper.getSettings().LoginUsername = login;
                    // The token is stored through LoginData.Protect, not as is, and Save writes it
                    // to the user settings.
                    PropertiesHelper.getSettings().LoginToken = LoginData.Protect(LoginData.CurrentToken);
                    PropertiesHelper.getSettings().Save();
                }
            }
            // Setting DialogResult closes the modal form and returns OK to the caller of
            // ShowDialog.
            DialogResult = DialogResult.OK;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void buttonSelect_Click(object sender, EventArgs e)
        {
            using (AccountForm accountForm = new AccountForm())
            {
                accountForm.ShowDialog(this);
            }
            // Reloaded so the login box shows the saved accounts as they are after the account
            // dialog closes.
            fillHistory();
        }
    }
}
