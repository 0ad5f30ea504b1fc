/*
 * Code-behind of the main sync window. It restores saved choices into the widgets, lists the
 * domains the logged-in user administers, and loads the teacher groups of the selected domain into
 * a dropdown. The Test and Import buttons, in both the full and the light layout, all lead into
 * loadFile. That method validates the input, shows deletion warnings, saves the settings and opens
 * ImportForm as a modal dialog. Properties.Settings.Default is the shared state: saveSettings
 * writes the widgets into it and displaySettings reads it back. The Modus menu switches between
 * the light and the extended layout by hiding table rows.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using Newtonsoft.Json.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Data;
using System.Resources;
using ElteDex.Forms;
using ElteDex.Model;
using ElteDex.Utils;
using ElteDex.WebService;
using CourseletEditor.Model;
using CourseletEditor.Utils;
using CourseletEditor.WebService;
using System.Reflection;
using System.Diagnostics;

namespace ElteDex
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// When true, closing the window or logging out first asks for confirmation in
        /// checkClosingWithUser. The field is public so other code can set it; this class only
        /// reads it.
        /// </summary>
        public bool isImporting = false;
        /// <summary>
        /// Holds the group list from the most recent fillMappings call, fetched for the "info@"
        /// login of the selected domain. Each call replaces it.
        /// </summary>
        private JArray existingGroups = null;

        // Key = Convention ID (storage), Value = Convention string (user interactions)
        Dictionary<string, string> teacherConventions = new Dictionary<string, string>();
        /// <summary>
        /// The keys are the IDs stored in settings and the values are the labels shown in the combo
        /// boxes. saveSettings maps a label back to its ID, so each label must stay unique within
        /// its dictionary.
        /// </summary>
        Dictionary<string, string> studentConventions = new Dictionary<string, string>();

        // localisation info
        ResourceManager LocRM = new ResourceManager("ElteDex.WinFormStrings", typeof(MainForm).Assembly);

        #region UI Init

        /// <summary>
        /// InitializeComponent must run first because it creates the controls and wires their
        /// events. The convention maps are filled before displaySettings because it looks up labels
        /// by their stored IDs. fillGroups comes last, because selecting the saved domain there
        /// raises SelectedIndexChanged and starts loading the teacher groups.
        /// </summary>
        public MainForm()
        {
            // init the interface widgets
            InitializeComponent();

            // setup naming conventions
            teacherConventions[NameConvention.FIRST_LAST]   = "vorname.nachname";
            teacherConventions[NameConvention.LAST_FIRST]   = "nachname.vorname";
            teacherConventions[NameConvention.TEACHER_LAST] = "lehrer.nachname";
            teacherConventions[NameConvention.F_LAST]       = "erster-buchstabe-vorname.nachname";

            // The student set is larger than the teacher set. Keys that appear in both
            // dictionaries map to the same label text.
            studentConventions[NameConvention.FIRST_LAST]   = "vorname.nachname";
            studentConventions[NameConvention.LAST_FIRST]   = "nachname.vorname";
            studentConventions[NameConvention.STUDENT_LAST] = "schueler.nachname"; // old. can not be set through in settings menu, but existing settings are displayed
            studentConventions[NameConvention.S_FIRST_LAST] = "s-vorname.nachname";
            studentConventions[NameConvention.S_LAST_FIRST] = "s-nachname.vorname";
            studentConventions[NameConvention.F_LAST]       = "erster-buchstabe-vorname.nachname";
            studentConventions[NameConvention.FIRST_L]      = "vorname.erster-buchstabe-nachname";

            // Items are added from the dictionary values, so the combos hold labels and never IDs.
            foreach (KeyValuePair<string, string> namingPair in teacherConventions) comboTeacherConvention.Items.Add(namingPair.Value);
            foreach (KeyValuePair<string, string> namingPair in studentConventions) comboStudentConvention.Items.Add(namingPair.Value);

            // display previous settings
            displaySettings();

            // display current version number
            labelVersion.Text = "Version " + FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).ProductVersion;

            // This runs after displaySettings, so the domain list and its selection are rebuilt
            // from the login data, not from the text set there.
            fillGroups();
        }
        #endregion

        // read saved settings into corrersponding UI widgets
        private void displaySettings()
        {
            // Each assignment of Checked or SelectedItem below raises the handlers wired in
            // InitializeComponent. As a result, updateRadioState and showChangeNameSchemaAlert run
            // while the settings are being displayed.
            if (Properties.Settings.Default != null)
            {
                checkShortenFirstname.Checked = Properties.Settings.Default.ShortenFirstnames;
                checkCreateTeacher.Checked = Properties.Settings.Default.CreateTeachers;
                checkCreateParents.Checked = Properties.Settings.Default.CreateParents;
                checkCreateStudents.Checked = Properties.Settings.Default.CreateStudents;
                // These lines apply the same rule updateRadioState enforces: a convention combo is
                // usable only while its role is selected for sync.
                comboStudentConvention.Enabled = Properties.Settings.Default.CreateStudents;
                comboTeacherConvention.Enabled = Properties.Settings.Default.CreateTeachers;

                if (Properties.Settings.Default.SelectedFilePath != null)
                {
                    textFilePath.Text = Properties.Settings.Default.SelectedFilePath;
                }

                if (Properties.Settings.Default.SelectedOrgDomain != null)
                {
                    textDomain.Text = Properties.Settings.Default.SelectedOrgDomain;
                }

                // display saved schemas if knonw
                if (Properties.Settings.Default.NameConventionTeacher != null && teacherConventions.ContainsKey(Properties.Settings.Default.NameConventionTeacher))
                    comboTeacherConvention.SelectedItem = teacherConventions[Properties.Settings.Default.NameConventionTeacher];

                // A stored ID that is not a key in the map leaves the combo with no selection, and
                // the combo keeps its previous state.
                if (Properties.Settings.Default.NameConventionStudent != null && studentConventions.ContainsKey(Properties.Settings.Default.NameConventionStudent))
                    comboStudentConvention.SelectedItem = studentConventions[Properties.Settings.Default.NameConventionStudent];

                // classes
                switch (Properties.Settings.Default.StudentsGroups)
                {
                    // The stored codes match saveSettings: 1 creates classes, 2 creates them
                    // inactive, and any other value, including 0, selects "keine Klassen".
                    case 1: radioClassCreate.Checked = true; break;
                    case 2: radioClassInactive.Checked = true; break;
                    default: radioClassNone.Checked = true; break;
                }

                // parents
                switch (Properties.Settings.Default.ParentsGroups)
                {
                    // The parents codes are 1 create, 2 inactive and 3 add parents to the student
                    // class. Every other value falls back to no groups.
                    case 1: radioParentsGroupCreate.Checked = true; break;
                    case 2: radioParentsGroupInactive.Checked = true; break;
                    case 3: radioParentsStudentsClass.Checked = true; break;
                    default: radioParentsGroupNone.Checked = true; break;
                }

                // Both checkboxes get the same value. Their CheckedChanged handlers copy the value
                // into each other, so the second assignment finds no change and raises nothing.
                checkKeepClasses.Checked = Properties.Settings.Default.KeepExistingClasses;
                checkKeepClasses2.Checked = Properties.Settings.Default.KeepExistingClasses;
            }
        }

        private void fillGroups()
        {
            // Clearing first lets repeated calls rebuild the list instead of appending to it.
            textDomain.Items.Clear();
            string previouslySelectedDomain = Properties.Settings.Default.SelectedOrgDomain;
         
            // With no logged-in user the dropdown stays empty, and nothing is selected.
            if (LoginData.CurrentLoginUser != null)
            {
                for (int i = 0; i < LoginData.CurrentLoginUser.Groups.Count; i++)
                {
                    CourseletEditor.Model.Group group = LoginData.CurrentLoginUser.Groups[i];
                    if (group.Type == 16
                        && LoginData.CurrentLoginUser.HasRightInGroup(group.Login, "admin", "admin")
                        )
                    {
                        int pos = group.Login.IndexOf("@");
                        string domainName = group.Login.Substring(pos + 1);

                        //Nachziehen der Domain in der Combobox, falls diese bereits existiert
                        for (int j = 0; j < textDomain.Items.Count; j++)
                        {
                            if (textDomain.Items[j].Equals(domainName))
                            {
                                textDomain.Items.RemoveAt(j);
                                // RemoveAt shifts the next item into slot j, so j steps back to
                                // check that slot again. After the loop each domain appears once,
                                // at the position of its last occurrence.
                                j--;
                            }
                        }

                        //Hinzufuegen der Domain
                        textDomain.Items.Add(domainName);

                        // Wenn der Name der Domaen in der Konfiguration vorhanden ist, wähle diesen aus
                        if (domainName.Equals(previouslySelectedDomain))
                        {
                            // Setting SelectedIndex raises textDomain_SelectedIndexChanged, so
                            // fillMappings runs for this domain. If the same domain shows up again
                            // in a later group, it is removed, appended again and reselected at
                            // the new last index.
                            textDomain.SelectedIndex = textDomain.Items.Count - 1;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// async void, so callers continue without waiting. The code after the await resumes on the
        /// UI thread. The method lists the groups whose uid contains
        /// SaxSyncer.teacherGroupForeignId and preselects the stored TeacherGroupName if it is
        /// among them. Otherwise it puts that name into the new-group field.
        /// </summary>
        private async void fillMappings(String login)
        {
            // The dropdown is cleared before the request, so it stays empty until the groups
            // arrive.
            textTeacherGroupExisting.Items.Clear();
            String existing = Properties.Settings.Default.TeacherGroupName;
            existingGroups = await SyncApiConnector.GetGroups(login, null);
            for (int i = 0; i < existingGroups.Count; i++)
            {
                String name_hr = (String)existingGroups[i]["name_hr"];
                // The uid filter decides which groups count as teacher groups. The name_hr value
                // is both the displayed text and the value compared with the stored name.
                if( ((String)existingGroups[i]["uid"]).Contains( SaxSyncer.teacherGroupForeignId) ) { 
                    textTeacherGroupExisting.Items.Add(name_hr);
                    if (name_hr.Equals(existing))
                    {
                        textTeacherGroupExisting.SelectedIndex = textTeacherGroupExisting.Items.Count - 1;
                        // Checking the radio raises its CheckedChanged, which runs
                        // updateRadioState and enables the dropdown.
                        radioTeacherGroupExisting.Checked = true;
                    }
                }
            }
            // if existing is set but the value is not in the dropdown, add to the new field
            if (!existing.Equals("") && textTeacherGroupExisting.SelectedIndex < 0)
            {
                // For example, a stored name "Kollegium" with no matching listed group ends up in
                // the new-group text box with the "Neue Lehrer-Gruppe" radio checked.
                textTeacherGroupNew.Text = existing;
                radioTeacherGroupNew.Checked = true;
            }

            // With no listed teacher group the "existing" choice cannot be picked.
            // updateRadioState applies the same count rule whenever teachers are selected.
            radioTeacherGroupExisting.Enabled = textTeacherGroupExisting.Items.Count > 0;

            updateRadioState();
        }

        /// <summary>
        /// The chosen path is saved right away, so it persists even if no test or import follows.
        /// </summary>
        private void buttonSelect_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "User-Daten|*.xml";
            ofd.FilterIndex = 0;
            ofd.Multiselect = false;
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                textFilePath.Text = ofd.FileName;
                Properties.Settings.Default.SelectedFilePath = ofd.FileName;
                Properties.Settings.Default.Save();
            }
        }

        private void buttonParse_Click(object sender, EventArgs e)
        {
            // false runs the same checks and opens ImportForm with DoImport false, which gives a
            // test run.
            loadFile(false);
        }

        /// <summary>
        /// Shared path for Test and Import. It validates path and domain, rejects parents without
        /// students on import, and asks for confirmation when roles or groups are excluded. It then
        /// saves the settings, checks a new teacher-group name against the platform, and opens
        /// ImportForm modally. Any dialog that is not confirmed returns before ImportForm opens.
        /// async void, so the buttons do not wait for it.
        /// </summary>
        public async void loadFile( bool import)
        {
            // File.Exists returns false for an empty path, so an empty path is caught here. The
            // message below only shows when the domain is empty.
            if (!File.Exists(textFilePath.Text))
            {
                MessageBox.Show("Der Pfad zur Import-Datei ist ungültig");
                return;
            }
            if (textDomain.Text.Equals("") || textFilePath.Text.Equals(""))
            {
                MessageBox.Show("Bitte wählen Sie eine Datei für den Import und die Domain");
                return;
            }

            // This rule applies only on import; a test run may include parents without students.
            if (import && checkCreateParents.Checked && !checkCreateStudents.Checked)
            {
                MessageBox.Show("Ein Import der Eltern ist nur dann möglich, wenn die Schüler ebenfalls importiert werden. Der Vorgang wird nun abgebrochen.");
                return;
            }

            if (import)
            {
                // The first warning appears whenever any of the three roles is unchecked.
                if (!checkCreateTeacher.Checked || !checkCreateStudents.Checked || !checkCreateParents.Checked)
                {
                    StringBuilder message = new StringBuilder();
                    message.Append("Achtung! Sie haben ");
                    string separator = "";
                    if (!checkCreateStudents.Checked)
                    {
                        message.Append("Schüler");
                        separator = ", ";
                    }
                    if (!checkCreateTeacher.Checked)
                    {
                        message.Append(separator);
                        message.Append("Lehrer");
                        separator = ", ";
                    }
                    // Once at least one role is already listed, the next separator becomes " und
                    // ". Students and parents unchecked gives "Schüler und Eltern". All three
                    // unchecked gives "Schüler, Lehrer und Eltern".
                    if (separator.Equals(", "))
                    {
                        separator = " und ";
                    }
                    if (!checkCreateParents.Checked)
                    {
                        message.Append(separator);
                        message.Append("Eltern");
                    }
                    message.Append(" von der Synchronisation ausgenommen. Somit werden alle ");
                    message.Append("Accounts, die in einem früheren Synchronisationslauf angelegt wurden, ");
                    message.Append("von der Plattform gelöscht. Sind Sie sicher, dass Sie die ");
                    message.Append("Synchronisation durchführen wollen?");
                    if (MessageBox.Show(message.ToString(), "Import mit Löschung", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning)
                        != DialogResult.OK)
                    {
                        return;
                    }
                } 
            }
            
            // Saving first makes the checks below read the current widgets from Settings. In light
            // mode saveSettings forces StudentsGroups 1, ParentsGroups 3 and an empty
            // TeacherGroupName, so those checks do not fire there. The settings stay saved even if
            // the user cancels later.
            saveSettings();

            StringBuilder deletedAccounts = new StringBuilder();
            StringBuilder deletedAccountsTypes = new StringBuilder();
            // The plural verb is the default, used when only parent groups and/or classes are
            // listed.
            string willOrShall = "werden ";
            // A code of 0 means no groups are created. The name goes into the first list and "alle
            // …" goes into the second one used in the sentence.
            if (import && Properties.Settings.Default.ParentsGroups == 0 && checkCreateParents.Checked)
            {
                deletedAccounts.Append("Elterngruppen/-klassen");
                deletedAccountsTypes.Append("alle Elterngruppen/-klassen");
            }
            if (import && Properties.Settings.Default.StudentsGroups == 0 && checkCreateStudents.Checked)
            {
                // Items are joined with "/". For example, parents and classes give
                // "Elterngruppen/-klassen/Klassen".
                if(deletedAccounts.Length > 0)
                {
                    deletedAccounts.Append("/");
                    deletedAccountsTypes.Append("/");
                }
                deletedAccounts.Append("Klassen");
                deletedAccountsTypes.Append("alle Klassen");
            }
            // The teacher-group warning appears only in extended mode (IsExtendedVersion 1), when
            // teachers are synced without any group name.
            if (import && Properties.Settings.Default.TeacherGroupName.Equals("") && checkCreateTeacher.Checked && Properties.Settings.Default.IsExtendedVersion == 1)
            {
                if (deletedAccounts.Length > 0)
                {
                    deletedAccounts.Append("/");
                    deletedAccountsTypes.Append("/");
                    // When more than one item is listed, the verb "werden" goes into the type list
                    // and willOrShall is left empty. For the teacher group alone the singular
                    // "wird " is used. Example: only the teacher group gives "Somit wird die
                    // Lehrergruppe, ...".
                    deletedAccountsTypes.Insert(0, "werden ");
                    willOrShall = "";
                }
                else 
                {
                    willOrShall = "wird ";
                }
                deletedAccounts.Append("die Lehrergruppe");
                deletedAccountsTypes.Append("die Lehrergruppe");
            }
            // The second warning appears only when something was listed. Any answer other than OK
            // stops before ImportForm opens.
            if (deletedAccounts.Length > 0 && MessageBox.Show("Sie haben " + deletedAccounts.ToString() + " von der Synchronisation ausgenommen. Somit " + willOrShall +
                    deletedAccountsTypes.ToString() + ", die in einem früheren Synchronisationslauf angelegt wurden, von der Plattform " +
                    "gelöscht. Sind Sie sicher, dass Sie die Synchronisation durchführen wollen?"
                    , "Achtung!", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning)
                    != DialogResult.OK)
            {
                return;
            }
            // Before a new teacher group is used, its name is checked against the groups the
            // platform already has for this domain.
            if (radioTeacherGroupNew.Checked)
            {
                // The login is built the same way textDomain_SelectedIndexChanged builds it.
                string login = "info@" + textDomain.Text;
                string name_hr = textTeacherGroupNew.Text;
                if( name_hr.Equals("") )
                {
                    MessageBox.Show("Bitte geben Sie den gewünschen neuen Gruppennamen an oder wählen Sie einen bestehenden", "Gruppenname ergänzen", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }

                // A fresh request into a local list; the field of the same name stays unchanged.
                JArray existingGroups = await SyncApiConnector.GetGroups(login, null);
                for (int i = 0; i < existingGroups.Count; i++)
                {
                    if (name_hr.Equals((string)existingGroups[i]["name_hr"]))
                    {
                        MessageBox.Show("Der gewünschte Gruppenname war bereits vorhanden", "Gruppenname ergänzen", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        // SelectedItem selects an entry only if the dropdown contains that exact
                        // name.
                        textTeacherGroupExisting.SelectedItem = name_hr;
                        textTeacherGroupNew.Text = "";
                        radioTeacherGroupExisting.Checked = true;
                        name_hr = "";
                        // Setting i to Count ends the loop after the first match.
                        i = existingGroups.Count;
                    }
                }
            }

            ImportForm importForm = new ImportForm();
            importForm.DoImport = import;
            // ShowDialog blocks until ImportForm closes. Afterwards the domain handler is called
            // directly with null arguments to reload the teacher-group list for the current
            // domain.
            importForm.ShowDialog(this);

            // try refreshing the existing role
            textDomain_SelectedIndexChanged(null, null);
        }

        /// <summary>
        /// Deserializes xml into T with XmlSerializer. Any failure, including input that is not
        /// XML, returns default(T), which is null for reference types.
        /// </summary>
        protected T FromXml<T>(string xml)
        {
            T returnValue = default(T);

            try
            {
                using (TextReader reader = new StringReader(xml))
                {
                    try
                    {
                        // XmlSerializer reports malformed or mismatched XML as
                        // InvalidOperationException, which the inner catch handles. The outer
                        // catch handles everything else.
                        returnValue = (T)new XmlSerializer(typeof(T)).Deserialize(reader);
                    }
                    catch (InvalidOperationException)
                    {
                        // String passed is not XML, simply return defaultXmlObject
                    }
                }
            }
            catch (Exception)
            {
            }

            return returnValue;
        }

        private void buttonImport_Click(object sender, EventArgs e)
        {
            loadFile(true);
        }

        /// <summary>
        /// Copies the widget state into Settings.Default and persists it with a single Save at the
        /// end. It is called before every import or test, on close, on logout, on a mode switch, on
        /// export and after a confirmed convention change.
        /// </summary>
        private void saveSettings()
        {
            Properties.Settings.Default.CreateParents = checkCreateParents.Checked;
            Properties.Settings.Default.CreateStudents = checkCreateStudents.Checked;
            Properties.Settings.Default.CreateTeachers = checkCreateTeacher.Checked;
            Properties.Settings.Default.SelectedOrgDomain = textDomain.Text;
            Properties.Settings.Default.SelectedFilePath = textFilePath.Text;
            Properties.Settings.Default.ShortenFirstnames = checkShortenFirstname.Checked;

            // Version Check for legacy versions without this setting
            if (Properties.Settings.Default.IsExtendedVersion != 1 && Properties.Settings.Default.IsExtendedVersion != 2)
            {
                Properties.Settings.Default.IsExtendedVersion = 2;
            }
            
            // teacher group name
            if (radioTeacherGroupNo.Checked)
            {
                Properties.Settings.Default.TeacherGroupName = "";
            }
            else if (radioTeacherGroupNew.Checked && !textTeacherGroupNew.Text.Equals(""))
            {
                Properties.Settings.Default.TeacherGroupName = textTeacherGroupNew.Text;
            }
            else if (textTeacherGroupExisting.SelectedIndex >= 0)
            {
                Properties.Settings.Default.TeacherGroupName = textTeacherGroupExisting.SelectedItem.ToString();
            }

            // teacher naming schema
            if (teacherConventions.ContainsValue(comboTeacherConvention.Text))
            {
                Properties.Settings.Default.NameConventionTeacher = teacherConventions.FirstOrDefault(x => x.Value == comboTeacherConvention.Text).Key;
            }

            // student naming schema
            if (studentConventions.ContainsValue(comboStudentConvention.Text))
            {
                Properties.Settings.Default.NameConventionStudent = studentConventions.FirstOrDefault(x => x.Value == comboStudentConvention.Text).Key;
            }

            // classes
            if (radioClassCreate.Checked)
            {
                // These codes are the same ones displaySettings reads back: 1 create, 2 inactive,
                // 0 none.
                Properties.Settings.Default.StudentsGroups = 1;
            }
            else if (radioClassInactive.Checked)
            {
                Properties.Settings.Default.StudentsGroups = 2;
            }
            else
            {
                Properties.Settings.Default.StudentsGroups = 0;
            }

            // parents
            if (radioParentsGroupCreate.Checked)
            {
                // Parents codes: 1 create, 2 inactive, 3 add to the student class, 0 none.
                Properties.Settings.Default.ParentsGroups = 1;
            }
            else if (radioParentsGroupInactive.Checked)
            {
                Properties.Settings.Default.ParentsGroups = 2;
            }
            else if (radioParentsStudentsClass.Checked)
            {
                Properties.Settings.Default.ParentsGroups = 3;
            }
            else
            {
                Properties.Settings.Default.ParentsGroups = 0;
            }

            // default for light version
            if (Properties.Settings.Default.IsExtendedVersion == 2)
            {
                // In light mode the values above are overwritten with fixed defaults, so the group
                // and convention widgets have no effect there.
                Properties.Settings.Default.StudentsGroups = 1;
                Properties.Settings.Default.ParentsGroups = 3;
                Properties.Settings.Default.TeacherGroupName = "";
                Properties.Settings.Default.NameConventionStudent = NameConvention.FIRST_LAST;
                Properties.Settings.Default.NameConventionTeacher = NameConvention.FIRST_LAST;
            }

            // Only checkKeepClasses is read. Its handler keeps checkKeepClasses2 in step with it.
            Properties.Settings.Default.KeepExistingClasses = checkKeepClasses.Checked;

            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Returns false only while isImporting is set and the user cancels the localized prompt.
        /// Otherwise it returns true.
        /// </summary>
        private bool checkClosingWithUser()
        {
            if (isImporting && MessageBox.Show(LocRM.GetString("MainForm_WWSync_Beenden_Frage"), LocRM.GetString("MainForm_Beenden"), MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
            {
                return false;
            }
            return true;
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The settings are saved before asking, so they are stored even if the close is then
            // cancelled.
            saveSettings();
            e.Cancel = !checkClosingWithUser();
        }

        private void linkHelp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start("https://help.example/wws/9.php#/wws/1459554.php");
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            // The layout for the stored mode is applied when the form loads, not in the
            // constructor.
            updateVersionMode();
        }

        private void hilfeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Process.Start("https://help.example/wws/9.php#/wws/1459554.php");
        }

        private async void abmeldenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The && means the importing prompt only appears after the logout question was
            // answered with OK. Hide does not raise FormClosing, so that handler does not run
            // here.
            if (MessageBox.Show(LocRM.GetString("MainForm_Abmelden_frage"), LocRM.GetString("MainForm_Logout"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK
                && checkClosingWithUser()
                )
            {
                // The order matters here: first log out on the server, then clear the stored
                // token and save, then switch to the login form.
                await BaseApiConnector.Logout();
                Properties.Settings.Default.LoginToken = null;
                Properties.Settings.Default.LoginSessionId = null;
                Properties.Settings.Default.LoginUsername = null;
                saveSettings();
                Hide();
                Program.ShowLogin();
            }
        }

        private void textDomain_SelectedIndexChanged(object sender, EventArgs e)
        {
            //Lesen der Rolle mit der gewählten Domain im Login
            fillMappings("info@" + textDomain.Text);
        }

        /// <summary>
        /// Both data-protection labels, the full one and the light one, show this same message box.
        /// </summary>
        private void openDataprotectInfo()
        {
            MessageBox.Show("Aus datenschutzrechtlichen Gründen muss die Schule sicherstellen, dass vor dem Anlegen persönlicher Zugänge eine Rechtsgrundlage für das Anlegen der Zugänge vorliegt."
                    + "\n\nBitte stellen sie sicher, dass die zum Import verwendete SaxSVS - Datei korrekt im Sinne des Datenschutzes behandelt wird - sie enthält personenbezogene Daten, die den Bestimmungen der VwV Schuldatenschutz unterliegen.",
                    "Datenschutz", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        private void labelDataprotect_Click(object sender, EventArgs e)
        {
            openDataprotectInfo();
        }

        #region Radio Buttons Clicks
        private void checkCreateParents_CheckedChanged(object sender, EventArgs e)
        {
            updateRadioState();
        }

        private void checkCreateStudents_CheckedChanged(object sender, EventArgs e)
        {
            updateRadioState();
        }

        private void checkCreateTeacher_CheckedChanged(object sender, EventArgs e)
        {
            updateRadioState();
        }

        /// <summary>
        /// Central rule set for which widgets can be used, called by nearly every change handler
        /// and at the end of fillMappings. The convention combos follow their role checkboxes. The
        /// student-class option for parents requires that classes are created. Unchecking teachers
        /// forces and locks "no teacher group".
        /// </summary>
        private void updateRadioState()
        {
            comboStudentConvention.Enabled = checkCreateStudents.Checked;
            comboTeacherConvention.Enabled = checkCreateTeacher.Checked;
            // When classes are switched to none while parents were set to join the student class,
            // parents fall back to no groups.
            radioParentsStudentsClass.Enabled = !radioClassNone.Checked;
            if (radioClassNone.Checked && radioParentsStudentsClass.Checked)
            {
                // Setting Checked raises RadioParentsGroupNone_CheckedChanged, which calls this
                // method again. The nested run finds nothing more to change.
                radioParentsGroupNone.Checked = true;
            }
            // Disabling a group box also disables the radios inside it.
            groupClassesGroup.Enabled = checkCreateStudents.Checked;
            groupParentsGroup.Enabled = checkCreateParents.Checked; 
            if (checkCreateTeacher.Checked)
            {
                radioTeacherGroupNo.Enabled = true;
                radioTeacherGroupNew.Enabled = true;
                // The item count is checked again here because fillMappings may have refilled the
                // dropdown since the last call.
                radioTeacherGroupExisting.Enabled = textTeacherGroupExisting.Items.Count > 0;
                if(radioTeacherGroupNo.Checked)
                {
                    textTeacherGroupExisting.Enabled = false;
                    textTeacherGroupNew.Enabled = false;
                }
                else if (radioTeacherGroupNew.Checked)
                {
                    textTeacherGroupNew.Enabled = true;
                    textTeacherGroupExisting.Enabled = false;
                }
                else if (radioTeacherGroupExisting.Checked)
                {
                    textTeacherGroupExisting.Enabled = true;
                    textTeacherGroupNew.Enabled = false;
                }

            }
            else
            {
                // Setting Checked raises radioTeacherGroupNo_CheckedChanged, which calls this
                // method again. The nested run goes through the same branch with no further
                // change.
                radioTeacherGroupNo.Checked = true;
                radioTeacherGroupNo.Enabled = false;
                radioTeacherGroupNew.Enabled = false;
                radioTeacherGroupExisting.Enabled = false;
                textTeacherGroupExisting.Enabled = false;
                textTeacherGroupNew.Enabled = false;

            }
        }

        private void radioTeacherGroupNo_CheckedChanged(object sender, EventArgs e)
        {
            updateRadioState();
        }

        private void radioTeacherGroupNew_CheckedChanged(object sender, EventArgs e)
        {
            updateRadioState();
        }

        private void radioTeacherGroupExisting_CheckedChanged(object sender, EventArgs e)
        {
            updateRadioState();
        }

        private void GroupBox1_Enter(object sender, EventArgs e)
        {

        }

        private void RadioClassCreate_CheckedChanged(object sender, EventArgs e)
        {
            updateRadioState();
        }

        private void RadioClassInactive_CheckedChanged(object sender, EventArgs e)
        {
            updateRadioState();
        }

        private void RadioClassNone_CheckedChanged(object sender, EventArgs e)
        {
            updateRadioState();
        }

        private void RadioParentsGroupCreate_CheckedChanged(object sender, EventArgs e)
        {
            updateRadioState();
        }

        private void RadioParentsGroupInactive_CheckedChanged(object sender, EventArgs e)
        {
            updateRadioState();
        }

        private void RadioParentsGroupNone_CheckedChanged(object sender, EventArgs e)
        {
            updateRadioState();
        }
        #endregion

        #region Versionswechsel
        /// <summary>
        /// After confirmation the mode is set to extended and saveSettings writes the widgets and
        /// persists. updateVersionMode then shows the hidden rows.
        /// </summary>
        private void MenuItemExtendedVersion_Click(object sender, EventArgs e)
        {
            if (!confirmVersionChange())
            {
                return;
            }
            Properties.Settings.Default.IsExtendedVersion = 1;
            Properties.Settings.Default.ParentsGroups = 3;
            saveSettings();
            updateVersionMode();
        }

        private void MenuItemSimpleVersion_Click(object sender, EventArgs e)
        {
            if (!confirmVersionChange())
            {
                return;
            }
            // With the mode set to 2, saveSettings applies the fixed light defaults before saving.
            Properties.Settings.Default.IsExtendedVersion = 2;
            Properties.Settings.Default.ParentsGroups = 1;
            saveSettings();
            updateVersionMode();
        }

        private bool confirmVersionChange()
        {
            // Only OK confirms; Cancel or closing the box leaves the mode unchanged.
            return MessageBox.Show("Beim Wechsel der Version gehen die Einstellungen verloren. Wollten Sie die Version wirklich wechseln?", "Version wechseln", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK;
        }

        /// <summary>
        /// Uses the visibility of the control at cell (0, 10) as a marker of the current layout, so
        /// a control must sit at that cell. The method only acts when the marker differs from the
        /// wanted mode, so calling it twice changes nothing. Rows 0 to 3 (file, domain, notice,
        /// roles) stay visible in both modes.
        /// </summary>
        private void updateVersionMode()
        {
            bool isExtended = (Properties.Settings.Default.IsExtendedVersion == 1);
            menuItemExtendedVersion.Checked = isExtended;
            menuItemSimpleVersion.Checked = !isExtended;
            einstellungenToolStripMenuItem.Visible = isExtended;
            if (tableLayoutMain.GetControlFromPosition(0, 10).Visible && !isExtended)
            {
                // Hides rows 4 up to RowCount - 1 (20 with 21 rows), which leaves the file, domain
                // and role rows.
                for (int row = 4; row < tableLayoutMain.RowCount; row++) {
                    makeRowVisible(row, false);
                }
                Point p = tableLayoutLight.Location;
                // The light panel moves a quarter of the main table's height below its top. With
                // the designer values 37 and 732 this gives 37 + 183 = 220.
                p.Y = tableLayoutMain.Location.Y + tableLayoutMain.Size.Height / 4;
                tableLayoutLight.Location = p;

                tableLayoutLight.Visible = true;
                Size s = Size;
                // The light layout fits in a window 400 pixels high, and the extended one in 850.
                s.Height = 400;
                Size = s;
            }
            else if (!tableLayoutMain.GetControlFromPosition(0, 10).Visible && isExtended)
            {
                for (int row = 4; row < tableLayoutMain.RowCount; row++) {
                    makeRowVisible(row, true);
                }
                tableLayoutLight.Visible = false;
                Size s = Size;
                s.Height = 850;
                Size = s;
            }
        }

        private void makeRowVisible(int row, bool visible)
        {
            // Empty cells return null.
            for (int col = 0; col < tableLayoutMain.ColumnCount; col++)
            {
                if(tableLayoutMain.GetControlFromPosition(col, row) != null)
                {
                    tableLayoutMain.GetControlFromPosition(col, row).Visible = visible;
                }
            }
        }

        private void LabelDataprotect2_Click(object sender, EventArgs e)
        {
            openDataprotectInfo();
        }

        /// <summary>
        /// The light-mode buttons go through the same handlers as the full layout, so both layouts
        /// follow one path.
        /// </summary>
        private void ButtonParse2_Click(object sender, EventArgs e)
        {
            buttonParse_Click(sender, e);
        }

        private void ButtonImport2_Click(object sender, EventArgs e)
        {
            buttonImport_Click(sender, e);
        }
        #endregion
        private void RadioParentsStudentsClass_CheckedChanged(object sender, EventArgs e)
        {
            // Unlike the other radios, this handler stores code 3 and saves at once, and it does
            // not call updateRadioState. CheckedChanged fires both on checking and on unchecking,
            // and each time this handler writes 3. The next saveSettings sets the code again from
            // the radios.
            Properties.Settings.Default.ParentsGroups = 3;
            Properties.Settings.Default.Save();
        }
        private void TableLayoutMain_Paint(object sender, PaintEventArgs e)
        {

        }

        private void checkShortenFirstname_CheckedChanged(object sender, EventArgs e)
        {
            // updateRadioState does not read this checkbox. Its value is only stored by
            // saveSettings.
            updateRadioState();
        }

        private void checkKeepClasses2_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged fires only when the value changes, so the two mirror handlers stop
            // after one round.
            checkKeepClasses.Checked = checkKeepClasses2.Checked;
        }

        private void checkKeepClasses_CheckedChanged(object sender, EventArgs e)
        {
            checkKeepClasses2.Checked = checkKeepClasses.Checked;
        }
        /// <summary>
        /// saveSettings runs first so the file matches the current widgets. The same 14 keys are
        /// written here that the import handler reads back; the login fields are not part of it.
        /// </summary>
        private void exportSettingsMenuItem_Click(object sender, EventArgs e)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = "Einstellungs-Parameter|*.json";
            sfd.FilterIndex = 0;
            sfd.FileName = "RenbeVoSyncEinstellungen.json";
            sfd.DefaultExt = "json";
            if (sfd.ShowDialog() == DialogResult.OK)
            {
                saveSettings();
                JObject js = new JObject();
                js["SelectedFilePath"] = Properties.Settings.Default.SelectedFilePath;
                js["SelectedOrgDomain"] = Properties.Settings.Default.SelectedOrgDomain;
                js["CreateParents"] = Properties.Settings.Default.CreateParents;
                js["CreateTeachers"] = Properties.Settings.Default.CreateTeachers;
                js["CreateStudents"] = Properties.Settings.Default.CreateStudents;
                js["NameConventionTeacher"] = Properties.Settings.Default.NameConventionTeacher;
                js["NameConventionStudent"] = Properties.Settings.Default.NameConventionStudent;
                js["TeacherGroupName"] = Properties.Settings.Default.TeacherGroupName;
                js["StudentsGroups"] = Properties.Settings.Default.StudentsGroups;
                js["ParentsGroups"] = Properties.Settings.Default.ParentsGroups;
                js["UpgradeRequired"] = Properties.Settings.Default.UpgradeRequired;
                js["IsExtendedVersion"] = Properties.Settings.Default.IsExtendedVersion;
                js["ShortenFirstnames"] = Properties.Settings.Default.ShortenFirstnames;
                js["KeepExistingClasses"] = Properties.Settings.Default.KeepExistingClasses;
                File.WriteAllText(sfd.FileName, js.ToString());
            }
        }

        private void importSettingsMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "Einstellungs-Parameter|*.json";
            ofd.FilterIndex = 0;
            ofd.FileName = "RenbeVoSyncEinstellungen.json";
            ofd.DefaultExt = "json";
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                string readText = File.ReadAllText(ofd.FileName);
                try
                {
                    // A missing key makes the value-type casts throw, and bad JSON throws a
                    // JsonReaderException; only ArgumentException is caught here. Settings already
                    // assigned before a failure are read back from the saved ones.
                    JObject js = JObject.Parse(readText);
                    Properties.Settings.Default.SelectedFilePath = (string) js["SelectedFilePath"];
                    Properties.Settings.Default.SelectedOrgDomain = (string)js["SelectedOrgDomain"];
                    Properties.Settings.Default.CreateParents = (bool)js["CreateParents"];
                    Properties.Settings.Default.CreateTeachers = (bool)js["CreateTeachers"];
                    Properties.Settings.Default.CreateStudents = (bool)js["CreateStudents"];
                    Properties.Settings.Default.NameConventionTeacher = (string)js["NameConventionTeacher"];
                    Properties.Settings.Default.NameConventionStudent = (string)js["NameConventionStudent"];
                    Properties.Settings.Default.TeacherGroupName = (string)js["TeacherGroupName"];
                    Properties.Settings.Default.StudentsGroups = (int) js["StudentsGroups"];
                    Properties.Settings.Default.ParentsGroups = (int) js["ParentsGroups"];
                    Properties.Settings.Default.UpgradeRequired = (bool) js["UpgradeRequired"];
                    Properties.Settings.Default.IsExtendedVersion = (int) js["IsExtendedVersion"];
                    Properties.Settings.Default.ShortenFirstnames = (bool) js["ShortenFirstnames"];
                    Properties.Settings.Default.KeepExistingClasses = (bool) js["KeepExistingClasses"];
                    Properties.Settings.Default.Save();
                    // Pushes the imported values into the widgets, which raises their change
                    // handlers in the same way as at startup.
                    displaySettings();
                }
                catch (ArgumentException)
                {
                    // Reload drops the in-memory assignments made before the failure and returns
                    // to the last saved values.
                    Properties.Settings.Default.Reload();
                    MessageBox.Show("Die Einstellungen konnten nicht importiert werden, da ein Wert fehlt oder ungültig ist.", "Fehler beim Import", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
        private void comboTeacherConvention_SelectedIndexChanged(object sender, EventArgs e)
        {
            showChangeNameSchemaAlert(sender);
        }

        private void comboStudentConvention_SelectedIndexChanged(object sender, EventArgs e)
        {
            showChangeNameSchemaAlert(sender);
        }

        /// <summary>
        /// The early returns skip the prompt when the combo already shows the stored convention, or
        /// when no known convention is stored. This keeps programmatic selections in
        /// displaySettings and the revert below from prompting. For example, with FIRST_LAST
        /// stored, picking "nachname.vorname" prompts. Cancel puts back "vorname.nachname", and
        /// that selection raises this handler again, which returns early.
        /// </summary>
        void showChangeNameSchemaAlert(object sender)
        {
            //prevent alert if value is not actually changed
            if (sender == comboStudentConvention)
            {
                if (Properties.Settings.Default.NameConventionStudent == null || !studentConventions.ContainsKey(Properties.Settings.Default.NameConventionStudent) || studentConventions[Properties.Settings.Default.NameConventionStudent] == comboStudentConvention.SelectedItem.ToString())
                    return;
            }
            if (sender == comboTeacherConvention)
            {
                if (Properties.Settings.Default.NameConventionTeacher == null || !teacherConventions.ContainsKey(Properties.Settings.Default.NameConventionTeacher) || teacherConventions[Properties.Settings.Default.NameConventionTeacher] == comboTeacherConvention.SelectedItem.ToString())
                    return;
            }

            // display warning message
            if (MessageBox.Show("Sind Sie sicher, dass Sie das Namensschema ändern wollen? Der alte Login wird dadurch ungültig. Eingeloggte Nutzer können nicht umbenannt werden.", "Änderung Namens-Schema",  MessageBoxButtons.OKCancel, MessageBoxIcon.Warning)
                == DialogResult.Cancel)
            {
                // Cancel puts back the label of the stored ID. Nothing is saved in this case.
                if (sender == comboStudentConvention)
                {
                    if (Properties.Settings.Default.NameConventionStudent != null && studentConventions.ContainsKey(Properties.Settings.Default.NameConventionStudent))
                        comboStudentConvention.SelectedItem = studentConventions[Properties.Settings.Default.NameConventionStudent];
                }
                else
                {
                    if (Properties.Settings.Default.NameConventionTeacher != null && teacherConventions.ContainsKey(Properties.Settings.Default.NameConventionTeacher))
                        comboTeacherConvention.SelectedItem = teacherConventions[Properties.Settings.Default.NameConventionTeacher];
                }
            }
            // save chosen schema
            else
            {
                // OK saves all widgets, so the new convention becomes the stored one. Later
                // selections are then compared against it.
                saveSettings();
            }
        }
    }
}
