/*
 * Drives the program's forms end to end inside Ui.Run, one xunit fact per job: the
 * private-or-public question, signing in with a password or a saved account, managing saved
 * accounts, the main window's settings, a dry run and a real sync of school-1.xml, the mode menu,
 * exporting and importing settings as JSON, signing out, the data protection notice and closing
 * during a sync. Every fact starts with TestData.FreshSettings, and six also call Platform.Reset.
 * Dialogs are prepared before the action that opens them: Ui.When gets a predicate over forms and
 * Ui.Answer a DialogResult. Controls are reached by their designer field names through Ui.Field
 * and Ui.Click, so renaming such a field breaks these tests.
 */
using System.IO;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using CourseletEditor.Model;
using CourseletEditor.Utils;
using CourseletEditor.WebService;
using ElteDex.Forms;
using ElteDex.Utils;
using ElteDex.WebService;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ElteDex.Tests
{
    /// <summary>
    /// One test a job of the program, from where the program starts it, against the stand-in.
    /// </summary>
    public class JobTests
    {
        /// <summary>
        /// Expected messages come from the program's own resources in MainForm's assembly, so a
        /// changed translation does not break the asserts.
        /// </summary>
        static readonly ResourceManager Strings = new ResourceManager("ElteDex.WinFormStrings", typeof(MainForm).Assembly);

        /// <summary>
        /// Always the Default instance, the same settings object the forms read and write; Reload
        /// rereads what was saved, which shows a form really stored a value.
        /// </summary>
        static Properties.Settings Settings
        {
            get { return Properties.Settings.Default; }
        }

        [Fact]
        public void FirstStartAsksOnceWhetherTheComputerIsPrivate()
        {
            TestData.FreshSettings(2);
            Settings.SettingIsPrivateComputer = 0;
            Ui.Run(() =>
            {
                using (SelectPrivateForm form = new SelectPrivateForm())
                {
                    // The predicate is true only for this form once it is visible. Click always
                    // returns true, so it can sit at the end of the && chain just for its side
                    // effect.
                    Ui.When(f => f == form && f.Visible && Click(f, "buttonPublic"));
                    Assert.Equal(DialogResult.OK, form.ShowDialog());
                }
                // Reloading before the assert shows that clicking buttonPublic saved 2 to the
                // settings, not just to memory.
                Settings.Reload();
                Assert.Equal(2, Settings.SettingIsPrivateComputer);

                using (SelectPrivateForm form = new SelectPrivateForm())
                {
                    // Returning false for every other form leaves them alone; this one is closed
                    // without any button, which gives Cancel.
                    Ui.When(f => { if (f != form) return false; f.Close(); return true; });
                    Assert.Equal(DialogResult.Cancel, form.ShowDialog());
                }
            });
        }

        [Fact]
        public void SignInWithPasswordAndAWrongOneSaysSo()
        {
            Platform.Reset();
            TestData.FreshSettings(2);
            Settings.SettingIsPrivateComputer = 2;
            Ui.Run(async () =>
            {
                using (LoginForm form = new LoginForm())
                {
                    form.Show();
                    // SettingIsPrivateComputer was set to 2 above and the save checkbox is
                    // expected hidden; the private-computer fact leaves that setting as
                    // FreshSettings makes it and does use the checkbox.
                    Assert.False(Ui.Field<CheckBox>(form, "checkBoxSave").Visible);
                    await SignIn(form, Platform.Admin, "falsch");
                    // SignIn empties labelError before clicking, so waiting for non-empty text
                    // catches the answer to this attempt and not a leftover one.
                    await Ui.Until(() => Ui.Field<Label>(form, "labelError").Text != "");
                    Assert.Equal(Strings.GetString("LoginForm_Login_failed"), Ui.Field<Label>(form, "labelError").Text);
                    Assert.Equal(DialogResult.None, form.DialogResult);

                    // The same form is used again after the failure; it must still accept a second
                    // attempt.
                    await SignIn(form, Platform.Admin, Platform.Password);
                    await Ui.Until(() => form.DialogResult == DialogResult.OK);
                    Assert.Equal(Platform.Admin, LoginData.CurrentUser);
                    Assert.True(LoginData.CurrentLoginUser.HasRightInGroup(Platform.School, "admin", "admin"));
                    // No account history is written after this successful sign-in.
                    Assert.Empty(LoginData.GetHistory());
                }
            });
        }

        [Fact]
        public void PrivateComputerKeepsTheAccountAndSignsInWithItsToken()
        {
            Platform.Reset();
            TestData.FreshSettings(2);
            Ui.Run(async () =>
            {
                using (LoginForm form = new LoginForm())
                {
                    form.Show();
                    // Checking both boxes is what leads to the history entry and the LoginUsername
                    // and LoginToken settings asserted below.
                    Ui.Field<CheckBox>(form, "checkBoxSave").Checked = true;
                    Ui.Field<CheckBox>(form, "checkBoxLogged").Checked = true;
                    await SignIn(form, Platform.Admin, Platform.Password);
                    await Ui.Until(() => form.DialogResult == DialogResult.OK);
                }
                // Single also fails if the sign-in wrote the account twice.
                User saved = LoginData.GetHistory().Single();
                Assert.Equal(Platform.Admin, saved.Login);
                Assert.NotNull(saved.Token);
                // What Program.ShowLogin reads to skip the dialog at the next start.
                Assert.Equal(Platform.Admin, Settings.LoginUsername);
                // LoginToken is kept in protected form; unprotecting it must give the same token
                // as the history entry.
                Assert.Equal(saved.Token, LoginData.Unprotect(Settings.LoginToken));

                Platform.Reset();
                using (LoginForm form = new LoginForm())
                {
                    form.Show();
                    // After Platform.Reset the saved account is still offered in the login combo
                    // box.
                    Assert.Equal(new object[] { Platform.Admin }, Ui.Field<ComboBox>(form, "comboBoxLogin").Items.Cast<object>().ToArray());
                    // An empty password with a saved account still ends in error text here, not in
                    // DialogResult.OK.
                    await SignIn(form, Platform.Admin, "");
                    await Ui.Until(() => Ui.Field<Label>(form, "labelError").Text != "");
                }
            });
        }

        [Fact]
        public void SavedAccountsAreListedAndDeletedFromTheSignIn()
        {
            TestData.FreshSettings(2);
            // The tokens are arbitrary; the fact only checks the listing and deletion of logins.
            LoginData.AddHistory("anna@testschule.example", "t1");
            LoginData.AddHistory("ben@testschule.example", "t2");
            Ui.Run(() =>
            {
                using (LoginForm form = new LoginForm())
                {
                    form.Show();
                    // In the AccountForm the first entry, anna, is selected, deleted and the form
                    // closed; true marks the form as handled.
                    Ui.When(f =>
                    {
                        if (!(f is AccountForm)) return false;
                        ListBox list = Ui.Field<ListBox>(f, "listBoxAccounts");
                        Assert.Equal(new object[] { "anna@testschule.example", "ben@testschule.example" }, list.Items.Cast<object>().ToArray());
                        list.SelectedIndex = 0;
                        Click(f, "buttonDelete");
                        Click(f, "buttonClose");
                        return true;
                    });
                    // The account list opens from buttonSelect; after it closes, the combo box
                    // must show only the remaining login.
                    Click(form, "buttonSelect");
                    Assert.Equal(new object[] { "ben@testschule.example" }, Ui.Field<ComboBox>(form, "comboBoxLogin").Items.Cast<object>().ToArray());
                }
            });
            // Checked after Ui.Run, this shows the deletion reached the stored history and not
            // just the list on screen.
            Assert.Equal("ben@testschule.example", LoginData.GetHistory().Single().Login);
        }

        [Fact]
        public void MainWindowShowsTheSchoolsAndKeepsItsSettings()
        {
            Platform.Reset();
            TestData.FreshSettings(1);
            // These settings are written before the MainForm is created; the asserts below check
            // the form shows them.
            Settings.ShortenFirstnames = true;
            Settings.NameConventionTeacher = NameConvention.LAST_FIRST;
            Settings.NameConventionStudent = NameConvention.FIRST_LAST;
            Ui.Run(async () =>
            {
                await Platform.SignIn();
                MainForm form = new MainForm();
                form.Show();
                ComboBox domain = Ui.Field<ComboBox>(form, "textDomain");
                Assert.Equal(Platform.Domain, domain.SelectedItem);
                Assert.True(Ui.Field<CheckBox>(form, "checkShortenFirstname").Checked);
                // The LAST_FIRST convention is shown in the combo box as "nachname.vorname".
                Assert.Equal("nachname.vorname", Ui.Field<ComboBox>(form, "comboTeacherConvention").SelectedItem);

                // Changing a naming scheme warns first; cancelled, the old scheme stays.
                Ui.Answer(DialogResult.Cancel);
                Ui.Field<ComboBox>(form, "comboStudentConvention").SelectedItem = "s-vorname.nachname";
                Assert.Equal("vorname.nachname", Ui.Field<ComboBox>(form, "comboStudentConvention").SelectedItem);
                Ui.Answer(DialogResult.OK);
                Ui.Field<ComboBox>(form, "comboStudentConvention").SelectedItem = "s-vorname.nachname";
                // Ui.Shown records the titles of the message boxes; both attempts warned, the
                // cancelled one as well.
                Assert.Equal(new[] { "Änderung Namens-Schema", "Änderung Namens-Schema" }, Ui.Shown.Skip(Ui.Shown.Count - 2));

                Ui.Field<CheckBox>(form, "checkKeepClasses").Checked = true;
                form.Close();
            });
            // Reloaded after the form closed: "s-vorname.nachname" becomes S_FIRST_LAST,
            // checkKeepClasses becomes KeepExistingClasses, and the selected domain is kept.
            Settings.Reload();
            Assert.Equal(NameConvention.S_FIRST_LAST, Settings.NameConventionStudent);
            Assert.True(Settings.KeepExistingClasses);
            Assert.Equal(Platform.Domain, Settings.SelectedOrgDomain);
        }

        [Fact]
        public void DryRunShowsThePlanAndLeavesTheServerAlone()
        {
            Platform.Reset();
            TestData.FreshSettings(2);
            Ui.Run(async () =>
            {
                await Platform.SignIn();
                MainForm form = new MainForm();
                form.Show();
                // The false argument makes this a dry run; the log lists what the sync would do
                // for school-1.xml.
                string log = await TestData.RunImport(form, "school-1.xml", false);
                Assert.Contains("3 Lehrer ergänzen", log);
                Assert.Contains("4 Schüler ergänzen", log);
                Assert.Contains("3 Klassen ergänzen", log);
                Assert.EndsWith("Fertig", log);
                // isImporting is false again once the run ends, so closing the window would not
                // warn.
                Assert.False(form.isImporting);
                // Roles made by a sync carry a uid such as testschule.example#K1 (see below); none
                // having one shows the dry run created nothing.
                Assert.DoesNotContain(await SyncApiConnector.GetUsers(Platform.School, null), r => r["uid"] != null);
                form.Close();
            });
        }

        [Fact]
        public void SyncCreatesAccountsClassesAndThePasswordList()
        {
            Platform.Reset();
            TestData.FreshSettings(2);
            Ui.Run(async () =>
            {
                await Platform.SignIn();
                MainForm form = new MainForm();
                form.Show();
                // While the confirmation is asked, the run goes on and closing would warn.
                bool importingAtConfirmation = false;
                // The predicate always returns false, so it never counts as handling the window;
                // it only records whether the run was still marked as importing when the
                // confirmation appeared.
                Ui.When(f => { if (f.Text == "Synchronisation bestätigen") importingAtConfirmation = form.isImporting; return false; });
                // The queued answers are used in order: first the warning about the import with
                // deletion, then the confirmation, as the titles asserted below show.
                Ui.Answer(DialogResult.OK);   // parents are left out
                Ui.Answer(DialogResult.OK);   // the confirmation
                string log = await TestData.RunImport(form, "school-1.xml", true);
                Assert.True(importingAtConfirmation);
                Assert.False(form.isImporting);
                Assert.Equal(new[] { "Import mit Löschung", "Synchronisation bestätigen" }, Ui.Shown.Skip(Ui.Shown.Count - 2));

                JArray roles = await SyncApiConnector.GetUsers(Platform.School, null);
                // Logins are compared without the domain: the administrator, the three classes,
                // then teachers and students. No parent login such as anna-maria.schulz.e1
                // appears, unlike in the import fact of RulesTests.
                Assert.Equal(new[] { "administrator", "klasse-5a-2026-2027", "klasse-6b-2026-2027", "klasse-7c-2026-2027", "joerg.mueller", "eva.klein", "tom.berg", "anna-maria.schulz", "ben.weber", "carla.vogel", "finn.roth" },
                    roles.Select(r => ((string)r["login"]).Replace("@" + Platform.Domain, "")).ToArray());
                // A class's uid is the domain, '#', and its id in the file; its moderator is the
                // class teacher from the file.
                JToken class5a = roles.First(r => (string)r["uid"] == "testschule.example#K1");
                Assert.Equal("joerg.mueller@testschule.example", (string)class5a["moderator"]["login"]);
                JToken anna = roles.First(r => (string)r["login"] == "anna-maria.schulz@testschule.example");
                Assert.Contains("klasse-5a-2026-2027@testschule.example", anna["member"].Select(m => (string)m["login"]));

                string passwords = File.ReadAllText(SaxSyncer.passwordPath);
                // Each line gives the login and an eight-character password without whitespace;
                // teachers are marked with "Lehrer".
                Assert.Matches("anna-maria.schulz@testschule.example - \\S{8}", passwords);
                Assert.Contains("Lehrer tom.berg@testschule.example - ", passwords);
                // The list also went into the administrator's file storage.
                Assert.Contains("Passwortdatei von IxlaNia-Sync", Platform.State());
                form.Close();
            });
        }

        [Fact]
        public void ModeMenuSwitchesBetweenLightAndExtended()
        {
            TestData.FreshSettings(2);
            Ui.Run(() =>
            {
                MainForm form = new MainForm();
                form.Show();
                // In the light mode the settings menu is hidden.
                Assert.False(Ui.Field<ToolStripMenuItem>(form, "einstellungenToolStripMenuItem").Visible);
                // Switching mode asks first; the answer is queued before the click.
                Ui.Answer(DialogResult.OK);
                Click(form, "menuItemExtendedVersion");
                Assert.Equal(1, Settings.IsExtendedVersion);
                Assert.True(Ui.Field<ToolStripMenuItem>(form, "menuItemExtendedVersion").Checked);
                Assert.True(Ui.Field<ToolStripMenuItem>(form, "einstellungenToolStripMenuItem").Visible);

                Ui.Answer(DialogResult.Cancel);
                Click(form, "menuItemSimpleVersion");
                // With Cancel the mode stays as it was; only the answer OK on the next click
                // changes IsExtendedVersion.
                Assert.Equal(1, Settings.IsExtendedVersion);
                Ui.Answer(DialogResult.OK);
                Click(form, "menuItemSimpleVersion");
                Assert.Equal(2, Settings.IsExtendedVersion);
                Assert.True(Ui.Field<TableLayoutPanel>(form, "tableLayoutLight").Visible);
                form.Close();
            });
        }

        [Fact]
        public void SettingsAreExportedAndImportedAsJson()
        {
            TestData.FreshSettings(1);
            // A new GUID in the name gives each run its own file in the temp folder.
            string file = Path.Combine(Path.GetTempPath(), "settings-" + System.Guid.NewGuid() + ".json");
            Ui.Run(() =>
            {
                MainForm form = new MainForm();
                form.Show();
                Ui.Field<CheckBox>(form, "checkShortenFirstname").Checked = true;
                // AnswerFile must come before the click, because the file dialog opens modally
                // inside the click.
                AnswerFile(file);
                Click(form, "exportSettingsMenuItem");
                JObject exported = JObject.Parse(File.ReadAllText(file));
                Assert.True((bool)exported["ShortenFirstnames"]);
                // The export uses the setting names as JSON keys, with their values as stored.
                Assert.Equal(1, (int)exported["IsExtendedVersion"]);

                exported["ShortenFirstnames"] = false;
                // In the imported file StudentsGroups 2 must select radioClassInactive, and
                // ShortenFirstnames false must clear the checkbox on the open form.
                exported["StudentsGroups"] = 2;
                File.WriteAllText(file, exported.ToString());
                AnswerFile(file);
                Click(form, "importSettingsMenuItem");
                Assert.False(Ui.Field<CheckBox>(form, "checkShortenFirstname").Checked);
                Assert.True(Ui.Field<RadioButton>(form, "radioClassInactive").Checked);
                form.Close();
            });
        }

        [Fact]
        public void SignOutEndsTheSessionAndSignsInAgain()
        {
            Platform.Reset();
            TestData.FreshSettings(2);
            Ui.Run(async () =>
            {
                await Platform.SignIn();
                MainForm form = new MainForm();
                form.Show();
                // Program's private static mainForm field is set to this form by reflection, so
                // Program sees it as its main window during the sign-out.
                typeof(Program).GetField("mainForm", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).SetValue(null, form);
                string oldSession = LoginData.CurrentSession;
                // OK answers the sign-out question; the LoginForm that follows is filled in and
                // submitted by the predicate below.
                Ui.Answer(DialogResult.OK);
                Ui.When(f =>
                {
                    if (!(f is LoginForm)) return false;
                    Ui.Field<ComboBox>(f, "comboBoxLogin").Text = Platform.Admin;
                    Ui.Field<TextBox>(f, "textBoxPassword").Text = Platform.Password;
                    Click(f, "buttonLogin");
                    return true;
                });
                Click(form, "abmeldenToolStripMenuItem");
                // The old window is disposed and a new MainForm opens; the last open MainForm is
                // the new one.
                await Ui.Until(() => form.IsDisposed);
                MainForm next = Application.OpenForms.OfType<MainForm>().Last();
                Assert.NotEqual(oldSession, LoginData.CurrentSession);
                // The old session is over on the server.
                BaseResponseAnalyzer analyzer = new BaseResponseAnalyzer(await BaseApiConnector.Post(
                    "[{\"method\":\"set_session\",\"params\":{\"session_id\":\"" + oldSession + "\"},\"jsonrpc\":\"2.0\",\"id\":1}]"));
                analyzer.Analyze();
                Assert.Equal("105", analyzer.errorCode);
                // Closing the last window would end the tests' message loop as it ends the program's.
                next.FormClosed -= (FormClosedEventHandler)System.Delegate.CreateDelegate(typeof(FormClosedEventHandler),
                    typeof(Program).GetMethod("FormClosed", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic));
                next.Close();
            });
        }

        [Fact]
        public void DataProtectionNoticeIsShown()
        {
            TestData.FreshSettings(2);
            Ui.Run(() =>
            {
                MainForm form = new MainForm();
                form.Show();
                Ui.Answer(DialogResult.OK);
                Click(form, "labelDataprotect");
                // Ui.Shown.Last() is the title of the last message box, here the data protection
                // notice.
                Assert.Equal("Datenschutz", Ui.Shown.Last());
                // An error on the UI thread, such as a help link with nothing to open it, is shown.
                Ui.Answer(DialogResult.OK);
                // The private handler is invoked by reflection as the UI thread's exception event
                // would call it; it must show a box titled "Fehler".
                typeof(Program).GetMethod("MyCommonExceptionHandlingMethod", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(null, new object[] { form, new System.Threading.ThreadExceptionEventArgs(new System.ComponentModel.Win32Exception(2)) });
                Assert.Equal("Fehler", Ui.Shown.Last());
                form.Close();
            });
        }

        [Fact]
        public void ClosingWhileASyncRunsAsksFirst()
        {
            TestData.FreshSettings(2);
            Ui.Run(() =>
            {
                MainForm form = new MainForm();
                form.Show();
                // isImporting is set by hand, so no real sync is needed to reach the warning.
                form.isImporting = true;
                Ui.Answer(DialogResult.Cancel);
                form.Close();
                // With Cancel the close is refused and the form stays alive.
                Assert.False(form.IsDisposed);
                Assert.Equal(Strings.GetString("MainForm_Beenden"), Ui.Shown.Last());
                form.isImporting = false;
                // With no import running the form closes without asking; no answer is queued for
                // this close.
                form.Close();
                Assert.True(form.IsDisposed);
            });
        }

        static async System.Threading.Tasks.Task SignIn(LoginForm form, string login, string password)
        {
            Ui.Field<ComboBox>(form, "comboBoxLogin").Text = login;
            Ui.Field<TextBox>(form, "textBoxPassword").Text = password;
            // Clearing the label first lets callers wait for new error text without mistaking an
            // older message.
            Ui.Field<Label>(form, "labelError").Text = "";
            Click(form, "buttonLogin");
            // The short delay makes the caller yield before going on; the result is still awaited
            // with Ui.Until.
            await System.Threading.Tasks.Task.Delay(1);
        }

        /// <summary>
        /// Returns true so it can end a &amp;&amp; chain in a Ui.When predicate.
        /// </summary>
        static bool Click(object owner, string name)
        {
            Ui.Click(owner, name);
            return true;
        }

        /// <summary>The next file dialog is answered with the given path.</summary>
        static void AnswerFile(string path)
        {
            Ui.When(f =>
            {
                // Message boxes are skipped by their type name, so a box shown before the file
                // dialog is not answered with the path.
                if (f.GetType().Name == "MessageBoxForm") return false;
                ComboBox name = f.Controls.OfType<ComboBox>().FirstOrDefault(c => c.DropDownStyle == ComboBoxStyle.DropDown);
                // The dialog is found by an editable combo box and a button with the text Save or
                // Open; until both exist the predicate returns false and keeps waiting.
                Button open = f.Controls.OfType<Button>().FirstOrDefault(b => b.Text == "Save" || b.Text == "Open");
                if (name == null || open == null) return false;
                name.Text = path;
                open.PerformClick();
                return true;
            });
        }
    }
}
