/*
 * Starts the desktop app by migrating saved settings, then either asks whether the computer is
 * private or goes straight to login. ShowLogin restores a session from a stored username and
 * protected token, or shows LoginForm otherwise. In both cases a MainForm is shown and a
 * parameterless Application.Run keeps the message loop going. Because that loop is not bound to
 * one form, FormClosed hands its handler from each closing form to the next open one.
 */
using System;
using System.Threading;
using System.Windows.Forms;

using ElteDex;
using ElteDex.Forms;

namespace ElteDex
{
    static class Program
    {
        /// <summary>
        /// Holds the current main window, so that a later login can replace it instead of starting
        /// a second message loop.
        /// </summary>
        static MainForm mainForm = null;

        /// <summary>
        /// Der Haupteinstiegspunkt für die Anwendung.
        /// </summary>
        [STAThread]
        [System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.Demand, Name = "FullTrust")]
        static void Main()
        {

            // Upgrade carries over previously stored settings; clearing the flag and saving makes
            // this run only once rather than on every start.
            if (Properties.Settings.Default.UpgradeRequired)
            {
                Properties.Settings.Default.Upgrade();
                Properties.Settings.Default.UpgradeRequired = false;
                Properties.Settings.Default.Save();
            }

            // Exceptions on the UI thread are shown here, and the app keeps running after them.
            Application.ThreadException += MyCommonExceptionHandlingMethod;

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // A missing settings object and a SettingIsPrivateComputer value of 0 both lead to the
            // private-computer question; any other value skips it.
            if (CourseletEditor.Utils.PropertiesHelper.getSettings() != null)
            {
                if (CourseletEditor.Utils.PropertiesHelper.getSettings().SettingIsPrivateComputer == 0)
                {
                    ShowSelectPrivate();
                }
                else
                {
                    ShowLogin();
                }
            } else
            {
                ShowSelectPrivate();
            }
        }

        private static void MyCommonExceptionHandlingMethod(object sender, ThreadExceptionEventArgs t)
        {
            // Only the exception message is shown, without its type or stack trace.
            MessageBox.Show(t.Exception.Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static void ShowSelectPrivate()
        {
            var privateForm = new SelectPrivateForm();
            // Any result other than OK, such as closing the dialog, ends the app without a login.
            if (privateForm.ShowDialog() == DialogResult.OK)
            {
                ShowLogin();
            }
            else
            {
                Application.Exit();
            }
        }

        public static void ShowLogin()
        {
            //Check for usersettings saved
            if (CourseletEditor.Utils.PropertiesHelper.getSettings() != null && CourseletEditor.Utils.PropertiesHelper.getSettings().LoginUsername != null && CourseletEditor.Utils.PropertiesHelper.getSettings().LoginToken != null && !CourseletEditor.Utils.PropertiesHelper.getSettings().LoginUsername.Equals("") && !CourseletEditor.Utils.PropertiesHelper.getSettings().LoginToken.Equals(""))
            {
                // Reached only when both the username and the token are non-null and non-empty;
                // the token is stored protected and is unprotected before use.
                CourseletEditor.Utils.LoginData.CurrentUser = CourseletEditor.Utils.PropertiesHelper.getSettings().LoginUsername;
                CourseletEditor.Utils.LoginData.CurrentToken = CourseletEditor.Utils.LoginData.Unprotect(CourseletEditor.Utils.PropertiesHelper.getSettings().LoginToken);
                // Signs in with the token first, so that the main form lists the user's institutions.
                System.Threading.Tasks.Task.Run(() => CourseletEditor.WebService.BaseApiConnector.RecoverLogin()).Wait();
                mainForm = new MainForm();
                mainForm.FormClosed += new FormClosedEventHandler(FormClosed);
                mainForm.Show();
                // Run without a form argument, so the loop ends only through
                // Application.ExitThread in FormClosed.
                Application.Run();
            } else
            {
                //Show Login
                var loginForm = new LoginForm();

                if (loginForm.ShowDialog() == DialogResult.OK)
                {
                    var newMainForm = new MainForm();
                    newMainForm.FormClosed += new FormClosedEventHandler(FormClosed);
                    // A non-null mainForm means the loop is already running, so the new form is
                    // shown before the old one closes; this keeps OpenForms above zero and stops
                    // FormClosed from ending the thread.
                    if (mainForm != null)
                    {
                        newMainForm.Show();
                        mainForm.Close();
                        mainForm = newMainForm;
                    }
                    else
                    {
                        mainForm = newMainForm;
                        mainForm.Show();
                        Application.Run();
                    }
                                       
                }
                else
                {
                    Application.Exit();
                }
            }
        }

        /// <summary>
        /// The handler detaches itself and moves to the first form still open, so closing the last
        /// window ends the message loop.
        /// </summary>
        private static void FormClosed(Object sender, FormClosedEventArgs e) 
        {
            ((Form)sender).FormClosed -= new FormClosedEventHandler(FormClosed);
            if (Application.OpenForms.Count == 0)
            {
                Application.ExitThread();
            } else
            {
                Application.OpenForms[0].FormClosed += new FormClosedEventHandler(FormClosed);
            }

        }

    }
}
