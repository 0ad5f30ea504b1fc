/*
 * Synchronizes the people and classes of an imported school data object with user and group
 * accounts on a server, reports progress and log text to an import form, and keeps generated
 * passwords in a text file. start runs a fixed sequence: read the import into SyncData lists, load
 * existing accounts and mappings from the server, compare both sides into lists to add, change and
 * delete, and call SyncData's rename methods. Only when DoImport is set and the user confirms the
 * summary are the changes sent through SyncApiConnector. All steps share state through instance
 * fields: SyncData holds the lists, the string builders collect log text, and CancelTask is
 * checked by most loops so that a failed login or a failed group creation stops later work. The
 * static prefix and domain fields are overwritten at the start of each run from the selected
 * domain and are used to build most uids and logins sent to the server.
 */
using CourseletEditor.Model;
using CourseletEditor.Utils;
using CourseletEditor.WebService;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using System.IO;
using System.Net;
using System.Web.Security;
using System.Windows.Forms;
using ElteDex.Forms;
using ElteDex.Model;
using ElteDex.WebService;

namespace ElteDex.Utils
{
    /// <summary>
    /// Holds the state of one sync run; ImportForm, ImportObject and DoImport must be set before
    /// start is awaited, and the methods below are meant to be called in the order start uses.
    /// </summary>
    class SaxSyncer
    {
        /// <summary>
        /// Prefix put in front of every ForeignId sent as a uid; start replaces it with the domain
        /// followed by "#", and server entries whose uid starts with it are treated as synced.
        /// </summary>
        public static string SYNC_UID_PREFIX = "wws-";
        /// <summary>
        /// Stays null until start sets it equal to SYNC_UID_PREFIX; loadFromServer can replace it
        /// with a different prefix found on the server, and any difference between the two triggers
        /// the uid rewrite in changeUserUids and changeGroupUids.
        /// </summary>
        public static string OLD_SYNC_UID_PREFIX = null;
        /// <summary>
        /// Replaced in start with "@" plus the domain; appended to bare logins to form full server
        /// logins and compared or stripped when matching server entries.
        /// </summary>
        public static string MAIN_LOGIN_DOMAIN = "@sync2017.schoolportal.example";
        /// <summary>
        /// Replaced in start with "info@" plus the domain; most SyncApiConnector calls get it as
        /// first argument, and changeMemberships never lets a user leave this group.
        /// </summary>
        public static string MAIN_GROUP_LOGIN = "info" + MAIN_LOGIN_DOMAIN;
        /// <summary>
        /// Fixed ForeignId given to the teacher group built in loadMappings; compareGroups,
        /// compareMappings and changeMemberships recognise the teacher group by it.
        /// </summary>
        public static string teacherGroupForeignId = "wws-TeacherGroup";
        /// <summary>
        /// The password file sits in the user's Personal folder; start reads it and both password
        /// log methods rewrite it completely.
        /// </summary>
        public static string passwordPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\Passwords.txt";

        /// <summary>
        /// Every progress, step and log output goes through this form, so it must be set before
        /// start.
        /// </summary>
        public ImportForm ImportForm;
        /// <summary>
        /// Domain comes from the settings in start; OldDomain is set to the first foreign uid
        /// prefix found on the server, and because the check requires it to be null the question is
        /// asked at most once per instance.
        /// </summary>
        public string Domain, OldDomain;

        public ImportObject ImportObject;
        /// <summary>
        /// Created anew in each start call; holds the import lists, the server lists, the add,
        /// change and delete lists and the mappings.
        /// </summary>
        public SyncData SyncData;

        /// <summary>
        /// Collects all visible log text; AppendLog also forwards each piece to the form.
        /// </summary>
        public StringBuilder Log = new StringBuilder();
        /// <summary>
        /// Collects failures; start copies it into Log at the end, but only in import mode.
        /// </summary>
        public StringBuilder ErrorLog = new StringBuilder();
        /// <summary>
        /// Holds text only for the moment inside AppendPasswordLog before it is moved into
        /// passwordOriginalText.
        /// </summary>
        public StringBuilder PasswordLog = new StringBuilder();
        /// <summary>
        /// Collects one line per newly created user until AppendPasswordLog writes the first class
        /// or teacher block and clears it.
        /// </summary>
        public StringBuilder PasswordTempLog = new StringBuilder();

        /// <summary>
        /// When false, start stops after the seven analysis steps and nothing is written to the
        /// server.
        /// </summary>
        public bool DoImport;
        /// <summary>
        /// Set to true by createPassword.
        /// </summary>
        public bool PasswordCreated;
        /// <summary>
        /// Checked at the head of most loops; loadFromServer sets it on a failed token login and
        /// addGroups on a failed group creation, after which the remaining loops return at their
        /// next check.
        /// </summary>
        public bool CancelTask = false;
        /// <summary>
        /// Overwritten from the settings in start, as are CreateTeachers and CreateStudents.
        /// </summary>
        public bool CreateParents = false;

        /// <summary>
        /// Computed in start; when true, parents join their child's class group instead of a
        /// separate parent group.
        /// </summary>
        bool syncParentsInStudentsGroup;

        public bool CreateTeachers = true;
        public bool CreateStudents = true;
        /// <summary>
        /// Filled by logGroupCount and logUserCount during the compare steps and shown to the user
        /// before any change is applied.
        /// </summary>
        StringBuilder confirmationMessage = new StringBuilder();

        /// <summary>
        /// Login templates for createLogin; teachers and students each use their own, parents use
        /// the default.
        /// </summary>
        public string TeacherLoginConvention, StudentLoginConvention;
        /// <summary>
        /// Contents of the password file when start ran, extended by AppendPasswordLog; it stays
        /// null on a first run without a file, and UploadPasswordLog then uploads nothing.
        /// </summary>
        string passwordOriginalText;
        /// <summary>
        /// Seven steps without import, seventeen with import, and one more when existing classes
        /// are archived; step 18 in start relies on that extra count.
        /// </summary>
        public int totalSteps;
        /// <summary>
        /// Users that could not be created even with the ".sync" login; start lists them after the
        /// apply steps.
        /// </summary>
        List<CourseletEditor.Model.User> usersFailedCreate = new List<User>();

        /// <summary>
        /// Runs one whole sync: reads settings, sets the static prefixes, analyses, asks for
        /// confirmation and then applies the changes step by step, each step reported through
        /// SetStep.
        /// </summary>
        public async Task start()
        {
            confirmationMessage.Clear();
            // Parents share the class group unless the extended version is active; with the
            // extended version they share it only when ParentsGroups is 3.
            syncParentsInStudentsGroup = Properties.Settings.Default.IsExtendedVersion != 1 || Properties.Settings.Default.ParentsGroups == 3;

            CreateTeachers = Properties.Settings.Default.CreateTeachers;
            CreateStudents = Properties.Settings.Default.CreateStudents;
            CreateParents = Properties.Settings.Default.CreateParents;

            TeacherLoginConvention = Properties.Settings.Default.NameConventionTeacher;
            StudentLoginConvention = Properties.Settings.Default.NameConventionStudent;

            Domain = Properties.Settings.Default.SelectedOrgDomain;
            // Reading the previous file lets new passwords be appended to the text of earlier runs
            // instead of replacing it.
            if (System.IO.File.Exists(passwordPath))
            {
                passwordOriginalText = System.IO.File.ReadAllText(passwordPath);
            }

            // Example: DoImport with KeepExistingClasses gives 17 + 1 = 18 steps, matching the
            // archive step below; without DoImport the count stays 7.
            totalSteps = DoImport ? 17 : 7;
            if (Properties.Settings.Default.KeepExistingClasses && DoImport)
            {
                totalSteps++;
            }
            // These statics must be set before loadFromServer, which compares server uids against
            // them; for a domain d they become "info@d", "@d" and "d#".
            MAIN_GROUP_LOGIN = "info@" + Domain;
            MAIN_LOGIN_DOMAIN = "@" + Domain;
            SYNC_UID_PREFIX = Domain + "#";
            // Equal prefixes mean no uid rewrite unless loadFromServer finds another prefix and
            // the user agrees.
            OLD_SYNC_UID_PREFIX = SYNC_UID_PREFIX;

            SyncData = new SyncData();

            ImportForm.SetProgress(0, 0, "Vorgang läuft");
            ImportForm.SetStep(1, totalSteps, "analysiere Datei");
            // loadFromImport must run before loadMappings, which adds the teacher group to the
            // teachers already in importUsers.
            loadFromImport();

            ImportForm.SetStep(2, totalSteps, "lade Daten vom Server");
            await loadFromServer();

            // loadMappings also adds the teacher group to importGroups, so it has to come before
            // compareGroups.
            await loadMappings();

            ImportForm.SetStep(3, totalSteps, "vergleiche Klassen und Gruppen");
            compareGroups();
            ImportForm.SetStep(4, totalSteps, "vergleiche Schüler");
            // compareUsers reads mapping ids through SyncData.findMapping, so the mappings loaded
            // above must already be in place.
            compareUsers();
            ImportForm.SetStep(5, totalSteps, "vergleiche Zuordnungen");
            compareMappings();

            ImportForm.SetStep(6, totalSteps, "doppelte Namen anpassen");
            ImportForm.SetProgress(0, 0, "passe Namen an");
            // The rename calls run in both modes; the confirmation text was already built by the
            // compare steps.
            SyncData.renameAddedUsers();
            SyncData.renameChangedUsers();
            ImportForm.SetStep(7, totalSteps, "doppelte Klassen und Gruppen anpassen");
            SyncData.renameAddedGroups();

            if (DoImport)
            {
                // With no counted change the summary still gets one line, and the header is
                // inserted at position 0 so it precedes the lines appended during comparison.
                if (confirmationMessage.Length == 0)
                {
                    confirmationMessage.Append("\r\nkeine Änderungen vorgenommen");
                }
                confirmationMessage.Insert(0, "Bei der Synchronisation werden:");

                // Cancel returns at once, which skips the failed-user report, the password upload
                // and the final log lines.
                if (MessageBox.Show(confirmationMessage.ToString(), "Synchronisation bestätigen", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
                {
                    ImportForm.SetStep(totalSteps, totalSteps, "Fertig");
                    ImportForm.SetProgress(100, 100, "Fertig");
                    AppendLog("\r\n\r\nDurch Benutzer abgebrochen");
                    return;
                }

                // Mappings are created first so that their server ids exist when addUsers looks
                // them up again for new users.
                ImportForm.SetStep(8, totalSteps, "Zuordnungen anlegen");
                await addMappings();

                ImportForm.SetStep(9, totalSteps, "Klassen und Gruppen anlegen");
                // A failed group creation sets CancelTask here, and each later step then returns
                // at its first check.
                await addGroups();

                ImportForm.SetStep(10, totalSteps, "Benutzer anlegen");
                await addUsers();

                ImportForm.SetStep(11, totalSteps, "Benutzer ändern");
                await changeUsernames();

                ImportForm.SetStep(12, totalSteps, "Klassen und Gruppen ändern");
                await changeGroupnames();

                ImportForm.SetStep(13, totalSteps, "Klassenzuordnung aktualisieren");
                // Memberships are changed only after groups and users exist, since JoinUser refers
                // to both by uid and login.
                await changeMemberships();

                ImportForm.SetStep(14, totalSteps, "Klassenlehrer aktualisieren");
                await changeModerators();

                ImportForm.SetStep(15, totalSteps, "fehlende Benutzer löschen");
                // Deletions come after all additions and changes, so members are moved before
                // their old groups disappear.
                await deleteUsers();

                ImportForm.SetStep(16, totalSteps, "fehlende Klassen und Gruppen löschen");
                await deleteGroups();

                ImportForm.SetStep(17, totalSteps, "Zuordnungen löschen");
                await deleteMappings();

                if (Properties.Settings.Default.KeepExistingClasses)
                {
                    ImportForm.SetStep(18, totalSteps, "Vorjahresgruppen anpassen");
                    await lastYearsGroupsChanges();
                }
            }

            // This list only fills during addUsers, so in analysis mode nothing is reported here.
            if (usersFailedCreate.Count > 0)
            {
                AppendErrorLog("\r\n\r\n" + usersFailedCreate.Count + " Benutzer konnte(n) nicht angelegt werden, da es diese(n) schon gibt: ", true);
                for (int i = 0; i < usersFailedCreate.Count; i++)
                {
                    var user = usersFailedCreate[i];
                    AppendErrorLog("\r\n - " + user.Name + " (" + user.Login + ") " + user.TypeString(), true);
                }
            }

            // Runs even after a cancel, so passwords created before the cancel still reach the
            // server.
            await UploadPasswordLog();

            ImportForm.SetStep(totalSteps, totalSteps, "Fertig");
            ImportForm.SetProgress(100, 100, "Fertig");

            // In analysis mode the errors are not repeated, since most of them were already
            // written inline with appendToLog set.
            if (ErrorLog.Length > 0 && DoImport)
            {
                AppendLog("\r\n\r\n========== Fehler ==========");
                AppendLog(ErrorLog.ToString());
            }

            if (CancelTask)
            {
                AppendLog("\r\n\r\nDurch Benutzer abgebrochen");
            }
            else
            {
                AppendLog("\r\n\r\nFertig");
            }
        }

        /// <summary>
        /// Builds the header placed above password text, stating that the access data stay usable
        /// for 100 days from today, with the date formatted as dd.MM.yyyy.
        /// </summary>
        string passwordHeader()
        {
            return "Diese Zugangsdaten können bis zum " + DateTime.Now.AddDays(100).ToString("dd.MM.yyyy") + " genutzt werden." +
                "\r\nDanach werden die Zugänge automatisch deaktiviert und müssen bei " +
                "Bedarf vom Administrator der Schule zunächst wieder aktiviert werden.\r\n\r\n";
        }

        /// <summary>
        /// Uploads the accumulated password text, meaning earlier runs plus the blocks written by
        /// AppendPasswordLog, as a new file; lines kept only in PasswordTempLog are not part of it.
        /// </summary>
        public async Task UploadPasswordLog()
        {
            if (passwordOriginalText != null && passwordOriginalText.Length > 0)
            {
                String filename = "Passwoerter_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".txt";
                string content = passwordHeader() + passwordOriginalText;

                // Two server calls are needed: this one returns an upload URL and a file id, and
                // ImportSessionFile below registers the uploaded content by that id; an empty URL
                // ends the method silently.
                ModelFile file = await BaseApiConnector.GetSessionFileUploadUrl(filename);
                if (file.UploadUrl != null && !file.UploadUrl.Equals(""))
                {
                    WebClient client = new WebClient();
                    await client.UploadStringTaskAsync(file.UploadUrl, content);
                    if (!await ElteDex.WebService.FileApiConnector.ImportSessionFile(LoginData.CurrentUser, null, file.Id, "Passwortdatei von IxlaNia-Sync"))
                    {
                        MessageBox.Show("Passwortdatei konnte nicht in Dateiablage gespeichert werden", "Fehler beim Speichern", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
        }

        /// <summary>
        /// Application.DoEvents lets the form repaint between log lines, because long loops such as
        /// loadFromImport run without awaiting.
        /// </summary>
        public void AppendLog(String log)
        {
            Log.Append(log);
            ImportForm.appendLog(log);
            Application.DoEvents();
        }

        /// <summary>
        /// Rewrites the whole password file on each call, so the passwords created so far are on
        /// disk even if the run stops before the class blocks are written.
        /// </summary>
        public void AppendPasswordTempLog(string log)
        {
            PasswordTempLog.Append(log);

            File.WriteAllText(passwordPath, getPasswordLog());
        }

        /// <summary>
        /// The file then holds the earlier text, a separator line with the current time in
        /// MM/dd/yyyy h:mm form, the header and the per-user lines of this run.
        /// </summary>
        public string getPasswordLog()
        {
            var separator = "\r\nImport " + DateTime.Now.ToString("MM/dd/yyyy h:mm");
            return passwordOriginalText + separator + "\r\n" + passwordHeader() + PasswordTempLog.ToString();
        }

        /// <summary>
        /// Clears the per-user lines because the block passed in replaces them; the file is then
        /// rewritten from passwordOriginalText alone, which now contains the new block.
        /// </summary>
        public void AppendPasswordLog(String log)
        {
            if (PasswordTempLog.Length > 0)
            {
                PasswordTempLog.Clear();
            }
            PasswordLog.Append(log);

            passwordOriginalText = passwordOriginalText + PasswordLog.ToString();
            PasswordLog.Clear();
            File.WriteAllText(passwordPath, passwordOriginalText);

            // The block is also echoed to the visible log, so generated passwords appear there as
            // well.
            AppendLog(log);
        }

        /// <summary>
        /// Errors always go to ErrorLog; appendToLog false keeps them out of the visible log until
        /// start copies ErrorLog at the end.
        /// </summary>
        public void AppendErrorLog(String log, Boolean appendToLog = true)
        {
            ErrorLog.Append(log);
            if (appendToLog)
            {
                AppendLog(log);
            }
        }

        /// <summary>
        /// Passed to SyncApiConnector.GetUsers as callback while the server list is loading.
        /// </summary>
        public void updateProgress(int progress)
        {
            ImportForm.SetProgress(0, 0, "Lade, bereits " + progress + " geladen");
        }

        /// <summary>
        /// Fills a login template from first and last name; a null or empty template falls back to
        /// NameConvention.FIRST_LAST and null names count as empty.
        /// </summary>
        public string createLogin(string firstname, string lastname, string template)
        {
            if (template == null || "".Equals(template))
            {
                template = NameConvention.FIRST_LAST;
            }
            if (firstname == null)
            {
                firstname = "";
            }
            if (Properties.Settings.Default.ShortenFirstnames)
            {
                // len starts at the full length and is cut at the earlier of the first space or
                // hyphen; for "Kim-Lee" the hyphen at 3 gives "Kim", and a name with neither stays
                // whole.
                int idx = firstname.IndexOf(" "), idx2 = firstname.IndexOf("-"), len = firstname.Length;
                if (idx >= 0)
                {
                    len = idx;
                }
                if (idx2 >= 0 && idx2 < len)
                {
                    len = idx2;
                }
                firstname = firstname.Substring(0, len);
            }
            if (lastname == null)
            {
                lastname = "";
            }
            // "[.]" is an optional dot, kept only when both names are present, so a one-part name
            // gets no leading or trailing dot.
            if ("".Equals(firstname) || "".Equals(lastname))
            {
                template = template.Replace("[.]", "");
            }
            else
            {
                template = template.Replace("[.]", ".");
            }
            // Names are lowercased and passed through Utilities.emailString before substitution,
            // so {f} and {l} take the first character of the processed text; for
            // "{first}[.]{last}" with "Kim" and "Roe" this gives "kim.roe" if emailString leaves
            // those letters unchanged.
            firstname = Utilities.emailString(firstname.ToLower());
            lastname = Utilities.emailString(lastname.ToLower());
            template = template.Replace("{first}", firstname);
            template = template.Replace("{last}", lastname);
            // An empty name yields an empty initial instead of calling Substring on an empty
            // string.
            if ("".Equals(firstname))
            {
                template = template.Replace("{f}", "");
            }
            else
            {
                template = template.Replace("{f}", firstname.Substring(0, 1));
            }
            if ("".Equals(lastname))
            {
                template = template.Replace("{l}", "");
            }
            else
            {
                template = template.Replace("{l}", lastname.Substring(0, 1));
            }
            return template;
        }

        /// <summary>
        /// Turns ImportObject into import users and groups: teachers, students with their
        /// authorised parents, then classes with their current members and class teachers; at the
        /// end every non-teacher without a group is dropped again.
        /// </summary>
        public void loadFromImport()
        {
            StringBuilder log = new StringBuilder();

            //////// LEHRER EINLESEN ////////////
            if (CreateTeachers)
            {
                foreach (Model.Person person in ImportObject.Personal.Persons)
                {
                    CourseletEditor.Model.User user = new User();
                    user.ForeignId = person.Id;
                    user.Type = (int)CourseletEditor.Model.User.Types.TEACHER;

                    // A space is added only when a first name exists, and Trim removes edges left
                    // by empty parts.
                    string name = person.getVorname();
                    if (name != null && !name.Equals(""))
                    {
                        name += " ";
                    }
                    name += person.getName();
                    user.Name = name.Trim();

                    user.Login = createLogin(person.getVorname(), person.getName(), TeacherLoginConvention);

                    // A teacher is kept only with a non-blank login and name; a blank login with a
                    // name is logged as error, and an entry with no name is dropped without a
                    // message.
                    if (user.Login != null && !user.Login.Trim().Equals("") && user.Name != null && !user.Name.Equals(""))
                    {
                        SyncData.importUsers.Add(user);
                    }
                    else if (user.Name != null && !user.Name.Trim().Equals(""))
                    {
                        AppendErrorLog("\r\n- ungültiger Login: " + user.Name);
                    }
                }
            }

            if (CreateStudents)
            {
                //////// SCHÜLER EINLESEN ////////////
                foreach (Model.Schueler s in ImportObject.Schuelerindex.Schueler)
                {
                    // Students with an Archiv entry are skipped entirely, so they never join a
                    // class either.
                    if (s.Archiv == null)
                    {
                        CourseletEditor.Model.User user = new User();
                        user.ForeignId = s.Id;
                        user.Name = (s.getVorname() + " " + s.getName()).Trim();

                        user.Login = createLogin(s.getVorname(), s.getName(), StudentLoginConvention);
                        user.isModerator = false;
                        user.Type = (int)CourseletEditor.Model.User.Types.STUDENT;

                        if (user.Login == null || user.Login.Trim().Equals(""))
                        {
                            if (user.Name != null && !user.Name.Trim().Equals(""))
                            {
                                AppendErrorLog("\r\n- ungültiger Login: " + user.Name);
                            }
                        }
                        else
                        {
                            SyncData.importUsers.Add(user);

                            // Sorgeberechtigte
                            if (CreateParents && s.Sorgeberechtigte != null && s.Sorgeberechtigte.Sorgeberechtigte != null)
                            {
                                // parentNum grows only for parents actually added, so ForeignIds
                                // run "<student id>-1", "-2" without gaps, and entries failing
                                // isBerechtigt use no number.
                                int parentNum = 1;
                                foreach (Model.Sorgeberechtigter p in s.Sorgeberechtigte.Sorgeberechtigte)
                                {
                                    if (p.isBerechtigt())
                                    {
                                        User parent = new User();
                                        parent.ForeignId = user.ForeignId + "-" + parentNum;
                                        parent.Name = (p.getVorname() + " " + p.getName()).Trim();

                                        // Parents use the default template here; the login is
                                        // replaced during the class loop by the child's login plus
                                        // ".e" and a number.
                                        parent.Login = createLogin(p.getVorname(), p.getName(), null);
                                        parent.isModerator = false;
                                        parent.Type = (int)CourseletEditor.Model.User.Types.PARENT;

                                        if (parent.Login == null || parent.Login.Equals(""))
                                        {
                                            if (parent.Name != null && !parent.Name.Trim().Equals(""))
                                            {
                                                AppendErrorLog("\r\n- ungültiger Login: " + parent.Name);
                                            }
                                        }
                                        else
                                        {
                                            // A parent is listed both in importUsers and in the
                                            // student's Sorgeberechtigte, which the class loop
                                            // walks to put parents into groups.
                                            SyncData.importUsers.Add(parent);
                                            user.Sorgeberechtigte.Add(parent);
                                            parentNum++;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                //////// KLASSEN EINLESEN ////////////
                foreach (Model.Klasse kl in ImportObject.Klassenliste.Klassen)
                {
                    Group group = new Group();
                    group.Type = (int)CourseletEditor.Model.Group.Types.CLASS;
                    StringBuilder logadd = new StringBuilder();

                    group.ForeignId = kl.Id;
                    // The school year is appended in parentheses when present;
                    // lastYearsGroupsChanges later takes the tail of such names for the archive
                    // mapping.
                    group.Name = kl.getBezeichnung();
                    if (kl.getSchuljahr() != null && !kl.getSchuljahr().Equals(""))
                    {
                        group.Name += " (" + kl.getSchuljahr() + ")";
                    }
                    group.Login = kl.getLogin();
                    // Returning here also skips the removal of users without class and the final
                    // AppendLog of the collected text.
                    if (CancelTask)
                    {
                        return;
                    }

                    logadd.Append("\r\n\r\n");
                    User moderator = null;
                    // A class needs a non-blank login and a name not starting with "#"; other
                    // classes are skipped with an error, and classes with a blank name are skipped
                    // silently.
                    if (group.Login != null && !group.Login.Trim().Equals("") && !group.Name.StartsWith("#"))
                    {
                        // The class teacher is looked up among the import users by id, so with
                        // CreateTeachers off no teacher is found and "class teacher missing" is
                        // logged.
                        moderator = SyncData.findImportUser(kl.getKlassenlehrer());
                        logadd.Append(group.Name);
                    }
                    else
                    {
                        if (group.Name == null || group.Name.Trim().Equals(""))
                        {
                            continue;
                        }
                        if (group.Name.StartsWith("#"))
                        {
                            logadd.Append(group.Name + " - startet mit # und wird daher nicht importiert");
                            AppendErrorLog("\r\n\r\n" + group.Name + " - startet mit # und wird daher nicht importiert", false);
                            continue;
                        }
                        logadd.Append(group.Name + " - kein gültiger Login");
                        AppendErrorLog("\r\n\r\n" + group.Name + " - kein gültiger Login", false);
                        continue;
                    }
                    if (moderator != null)
                    {
                        moderator.isModerator = true;
                        logadd.Append("\r\nKlassenlehrerIn: " + moderator.Name);
                    }
                    else
                    {
                        logadd.Append("\r\nKlassenlehrer fehlt: " + group.Name);
                    }
                    logadd.Append("\r\nSchüler:");

                    // Eltern kommen entweder in die Klassengruppe oder in eine eigene Eltern-Gruppe
                    Group parentGroup = new Group();
                    // When parents go into the class group, parentGroup is the same object as the class
                    // group, which is what the ReferenceEquals check further down relies on.
                    if (syncParentsInStudentsGroup)
                    {
                        parentGroup = group;
                    }
                    else
                    {
                        parentGroup.Type = (int)CourseletEditor.Model.Group.Types.EXTRA;
                        parentGroup.ForeignId = "eltern-" + group.ForeignId;
                        // The "eltern-" login prefix is what compareMappings, changeGroupnames and
                        // addGroups test to recognise parent groups.
                        parentGroup.Login = Utilities.createUsername("eltern-" + group.Login);
                        parentGroup.Name = "Eltern " + group.Name;
                    }

                    if (kl.Schuelerzuordnungen != null && kl.Schuelerzuordnungen.Schuelerzuordnung != null)
                    {
                        foreach (Model.Schuelerzuordnung sz in kl.Schuelerzuordnungen.Schuelerzuordnung)
                        {
                            User user = SyncData.findImportUser(sz.Id);
                            // Only current assignments of students present in importUsers count,
                            // so archived students and those with an invalid login are not
                            // members.
                            if (user != null && sz.isCurrent())
                            {
                                user.Groups.Add(group);
                                group.Members.Add(user);
                                logadd.Append("\r\n" + user.Name);

                                // Sorgeberechtigte
                                int ti = 0;
                                foreach (User parent in user.Sorgeberechtigte)
                                {
                                    ti++;
                                    // Parent logins derive from the child's login: for "kim.roe"
                                    // two parents become "kim.roe.e1" and "kim.roe.e2"; the
                                    // counter restarts per class assignment, so a second current
                                    // class gives the same logins again.
                                    parent.Login = user.Login + ".e" + ti;
                                    parent.Groups.Add(parentGroup);
                                    parentGroup.Members.Add(parent);
                                    logadd.Append("\r\n- Sorgeberechtigter " + parent.Name);
                                }
                            }
                        }
                    }

                    // Only classes with members are kept: importGroups gets them only when
                    // StudentsGroups is above 0, while orgaGroups, used for the password lists in
                    // addUsers, gets them whenever students are created.
                    if (group.Members != null && group.Members.Count > 0)
                    {
                        if (Properties.Settings.Default.StudentsGroups > 0 && Properties.Settings.Default.CreateStudents)
                        {
                            SyncData.importGroups.Add(group);
                        }
                        if (Properties.Settings.Default.CreateStudents)
                        {
                            SyncData.orgaGroups.Add(group);
                        }

                        log.Append(logadd.ToString());
                        // The class is also added to the teacher's own Groups, which is how
                        // changeMemberships later makes the class teacher join it.
                        group.Moderator = moderator;
                        if (group.Moderator != null)
                        {
                            group.Moderator.Groups.Add(group);
                        }
                        else
                        {
                            AppendErrorLog("\r\nKlassenlehrer fehlt: " + group.Name, false);
                        }
                    }
                    // A separate parent group is handled only when it is a different object with
                    // members; it gets the same moderator as the class.
                    if (!ReferenceEquals(parentGroup, group) && parentGroup.Members != null && parentGroup.Members.Count > 0)
                    {
                        if (Properties.Settings.Default.ParentsGroups > 0 && Properties.Settings.Default.CreateParents)
                        {
                            SyncData.importGroups.Add(parentGroup);
                        }
                        parentGroup.Moderator = moderator;
                        if (parentGroup.Moderator != null)
                        {
                            parentGroup.Moderator.Groups.Add(parentGroup);
                        }
                        else
                        {
                            AppendErrorLog("\r\nKlassenlehrer fehlt: " + parentGroup.Name, false);
                        }
                    }
                }
            }

            StringBuilder importResultStudentsWithoutClass = new StringBuilder();
            bool printStudentsWithoutClass = false;
            importResultStudentsWithoutClass.Append("\r\n\r\nDiese Schüler sind derzeit keiner aktiven Klasse zugeordnet und werden daher auch nicht angelegt:");
            // Removal inside the forward loop is followed by i-- so the element moved into slot i
            // is not skipped; teachers stay even without any group, parents of removed students
            // stay only if they joined a group.
            for (int i = 0; i < SyncData.importUsers.Count; i++)
            {
                if (SyncData.importUsers[i].Groups.Count == 0 && SyncData.importUsers[i].Type != (int)CourseletEditor.Model.User.Types.TEACHER)
                {
                    importResultStudentsWithoutClass.Append("\r\n" + SyncData.importUsers[i].Name);
                    SyncData.importUsers.RemoveAt(i);
                    printStudentsWithoutClass = true;
                    i--;
                }
            }
            if (printStudentsWithoutClass)
            {
                log.Append(importResultStudentsWithoutClass.ToString());
            }
            AppendLog(log.ToString());
        }

        /// <summary>
        /// Ensures a login, fetches all entries below MAIN_GROUP_LOGIN and sorts those with a known
        /// uid prefix into existingGroups and existingUsers, then resolves the ForeignIds of each
        /// user's groups.
        /// </summary>
        public async Task loadFromServer()
        {
            if (CancelTask)
            {
                return;
            }
            // The stored token is used only when no login user is set; a failed token login
            // cancels the run because the server lists would stay empty.
            if (LoginData.CurrentLoginUser == null)
            {
                // The stored token is used only when no login user is set. If that login fails,
                // the run is cancelled, as the server lists stay empty.
                if (!await BaseApiConnector.LoginToken(LoginData.CurrentUser, LoginData.CurrentToken))
                {
                    MessageBox.Show("Der gespeicherte Login ist fehlgeschlagen. Bitte beenden Sie Ihre Arbeit und loggen Sie Sich neu ein", "Login nicht erfolgreich", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    CancelTask = true;
                    return;
                }
            }
            if (CancelTask)
            {
                return;
            }
            // A null result leaves both server lists empty, so compareUsers and compareGroups then
            // treat every import entry as new.
            JArray users = await SyncApiConnector.GetUsers(MAIN_GROUP_LOGIN, updateProgress);

            if (users != null)
            {
                AppendLog("\r\n\r\nBenutzer und Klassen vom Server geladen:");
                StringBuilder userAddString = new StringBuilder();

                for (int i = 0; i < users.Count; i++)
                {
                    if (CancelTask)
                    {
                        return;
                    }
                    JObject o = (JObject)users[i];

                    if (o["uid"] != null)
                    {
                        string uid = (string)o["uid"];
                        // Prefix identify Sync
                        int idx = uid.LastIndexOf("#") + 1;
                        if (idx > 0)
                        {
                            string cuid = uid.Substring(0, idx);
                            // A prefix counts as another domain when the first "#" lies beyond
                            // index 3 and it differs from the current prefix; for uid
                            // "schoolb#s17" and prefix "schoola#" this is "schoolb#". Only Yes
                            // adopts it; No and Cancel both leave the old prefix equal to the
                            // current one, and such uids are then only written to the console.
                            if (OldDomain == null && uid.IndexOf("#") > 3 && !cuid.Equals(Utils.SaxSyncer.SYNC_UID_PREFIX))
                            {
                                OldDomain = cuid;
                                DialogResult result = MessageBox.Show("Es existieren bereits Benutzer mit der Domain " + OldDomain + ". Sollen diese überschrieben werden?", "Institution geändert?", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Error);
                                if (result == DialogResult.Yes)
                                {
                                    OLD_SYNC_UID_PREFIX = OldDomain;
                                }
                            }
                        }

                        if (uid.StartsWith(OLD_SYNC_UID_PREFIX) || uid.StartsWith(SYNC_UID_PREFIX))
                        {
                            // Types from 16 upward are groups and lower types are users; addGroups
                            // uses the same threshold.
                            if ((int)o["type"] >= 16)
                            {
                                CourseletEditor.Model.Group group = new CourseletEditor.Model.Group(o);
                                userAddString.Append("\r\n" + group.TypeString() + " " + group.Name + " (" + group.Login + ")");
                                SyncData.existingGroups.Add(group);
                            }
                            else
                            {
                                CourseletEditor.Model.User user = new User(o);
                                userAddString.Append("\r\nBenutzer " + user.Name + " (" + user.Login + ")");
                                SyncData.existingUsers.Add(user);
                            }
                        }
                        else
                        {
                            // unknown user?!
                            Console.WriteLine(uid);
                        }
                    }
                }

                AppendLog(userAddString.ToString());

                // changes in UIDs for Software with new Domain prefixes
                if (!OLD_SYNC_UID_PREFIX.Equals(SYNC_UID_PREFIX))
                {
                    // reset Server-Data
                    await changeUserUids();
                    await changeGroupUids();
                }

                // Klassen in User laden
                for (int i = 0; i < SyncData.existingUsers.Count; i++)
                {
                    List<CourseletEditor.Model.Group> clslist = SyncData.existingUsers[i].Groups;
                    for (int j = 0; j < clslist.Count; j++)
                    {
                        for (int k = 0; k < SyncData.existingGroups.Count; k++)
                        {
                            if (SyncData.existingGroups[k].Login.Equals(clslist[j].Login))
                            {
                                clslist[j].ForeignId = SyncData.existingGroups[k].ForeignId;
                                k = SyncData.existingGroups.Count;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Loads the group type mappings and, when a teacher group name is configured, builds that
        /// group and puts every import teacher into it.
        /// </summary>
        public async Task loadMappings()
        {
            // lade Zuordnungen zu Gruppenarten
            this.SyncData.mappings = await SyncApiConnector.GetUserMappings(MAIN_GROUP_LOGIN);

            // Teacher-Group definieren, wenn eingegeben
            if (!"".Equals(Properties.Settings.Default.TeacherGroupName))
            {
                String teacherGroupName = Properties.Settings.Default.TeacherGroupName;
                // The login of the teacher group is derived from its configured name through
                // Utilities.loginPartFromName.
                String teacherGroupLogin = Utilities.loginPartFromName(teacherGroupName);
                Group teacherGroup = new Group
                {
                    Name = teacherGroupName,
                    Login = teacherGroupLogin,
                    Type = (int)CourseletEditor.Model.Group.Types.EXTRA,
                    ForeignId = teacherGroupForeignId
                };
                SyncData.importGroups.Add(teacherGroup);
                for (int j = 0; j < SyncData.importUsers.Count; j++)
                {
                    if (SyncData.importUsers[j].Type == (int)CourseletEditor.Model.User.Types.TEACHER)
                    {
                        bool found = false;
                        // Setting i to Count ends the search once a group with the same login is
                        // found, so the teacher group is not added twice to a teacher's Groups;
                        // Members gets each teacher in any case.
                        for (int i = 0; i < SyncData.importUsers[j].Groups.Count; i++)
                        {
                            if (SyncData.importUsers[j].Groups[i].Login.Equals(teacherGroupLogin))
                            {
                                found = true;
                                i = SyncData.importUsers[j].Groups.Count;
                            }
                        }
                        if (!found)
                        {
                            SyncData.importUsers[j].Groups.Add(teacherGroup);
                        }
                        teacherGroup.Members.Add(SyncData.importUsers[j]);
                    }
                }
            }

            AppendLog("\r\n\r\nZuordnungen vom Server geladen");
        }

        /// <summary>
        /// Sorts import groups into added and changed by matching uids against server groups, marks
        /// matched server groups, and then sends unmarked ones to deletion or to archiving.
        /// </summary>
        public void compareGroups()
        {
            for (int i = 0; i < SyncData.importGroups.Count; i++)
            {
                if (CancelTask)
                {
                    return;
                }
                ImportForm.SetProgress(i + 1, SyncData.importGroups.Count, "Klassen und Gruppen verglichen");

                // prüfen, ob für importierte Gruppe bereits eine Gruppe auf RenbeVo existiert
                // wenn nicht, dann zu den neuen hinzufügen
                bool groupFoundOnRenbeVo = false;

                Group importGroup = SyncData.importGroups[i];
                // Groups without members are removed here, which drops for example a teacher group
                // with no teachers; i-- keeps the loop on the next element.
                if (importGroup.Members == null || importGroup.Members.Count == 0)
                {
                    SyncData.importGroups.RemoveAt(i);
                    i--;
                    continue;
                }

                // prüfen, ob die Gruppe in RenbeVo und im Import vorkommt
                for (int j = 0; j < SyncData.existingGroups.Count; j++)
                {
                    Group existingGroup = SyncData.existingGroups[j];

                    // Sonderfall: Anpassungen im Konfigurations-Assistenten sind unterschiedlich zu RenbeVo
                    // Teacher-Group und admin-group haben andere ForeignIds, sollten aber zusammengeführt werden
                    if (importGroup.ForeignId != null
                        && importGroup.ForeignId.Equals(teacherGroupForeignId)
                        && existingGroup.Name != null
                        && importGroup.Name != null
                        && existingGroup.Name.Equals(importGroup.Name))
                    {
                        importGroup.ForeignId = existingGroup.ForeignId.Substring(SYNC_UID_PREFIX.Length);
                        importGroup.Login = existingGroup.Login.Substring(0, existingGroup.Login.Length - MAIN_LOGIN_DOMAIN.Length);
                    }

                    // A match needs the server ForeignId to equal the current prefix plus the
                    // import ForeignId; Flag = 1 protects the server group from the deletion pass
                    // below.
                    if (importGroup.ForeignId != null && existingGroup.ForeignId.Equals(SYNC_UID_PREFIX + importGroup.ForeignId))
                    {
                        groupFoundOnRenbeVo = true;
                        existingGroup.Flag = 1;
                        // A new login or name queues the group for change; the login is compared
                        // in its full form with the domain appended.
                        if (!(importGroup.Login + MAIN_LOGIN_DOMAIN).Equals(existingGroup.Login) || !importGroup.Name.Equals(existingGroup.Name))
                        {
                            SyncData.changeGroups.Add(importGroup);
                        }

                        // Änderung an der Aktivität?
                        if (importGroup.Type == (int)CourseletEditor.Model.Group.Types.EXTRA && !importGroup.ForeignId.Contains(teacherGroupForeignId))
                        {
                            if ((Properties.Settings.Default.ParentsGroups == 2 && existingGroup.Enabled) || (Properties.Settings.Default.ParentsGroups == 1 && !existingGroup.Enabled))
                            {
                                SyncData.changeGroups.Add(importGroup);
                            }
                        }
                        else if (importGroup.Type == (int)CourseletEditor.Model.Group.Types.CLASS)
                        {
                            if ((Properties.Settings.Default.StudentsGroups == 2 && existingGroup.Enabled) || (Properties.Settings.Default.StudentsGroups == 1 && !existingGroup.Enabled))
                            {
                                SyncData.changeGroups.Add(importGroup);
                            }
                        }
                    }
                }

                if (!groupFoundOnRenbeVo)
                {
                    SyncData.addedGroups.Add(importGroup);
                }
            }

            // Gruppen, die entfernt werden sollen
            for (int j = 0; j < SyncData.existingGroups.Count; j++)
            {
                // Server groups still flagged 0 were not matched; with KeepExistingClasses old
                // classes are archived instead of deleted, while other group types are always
                // deleted.
                if (SyncData.existingGroups[j].Flag == 0)
                {
                    // bestehende Gruppen vom Sync, die nun nicht mehr importiert sind
                    if (Properties.Settings.Default.KeepExistingClasses && SyncData.existingGroups[j].Type == (int)CourseletEditor.Model.Group.Types.CLASS)
                    {
                        SyncData.lastYearGroups.Add(SyncData.existingGroups[j]);
                    }
                    else
                    {
                        SyncData.deleteGroups.Add(SyncData.existingGroups[j]);
                    }
                }
            }

            AppendLog("\r\n");
            logGroupCount("Klassen", (int)CourseletEditor.Model.Group.Types.CLASS);
            logGroupCount("Gruppen", (int)CourseletEditor.Model.Group.Types.EXTRA);
        }

        /// <summary>
        /// Matches import users against server users by uid, records added and changed users, and
        /// sends unmatched server users to deleteUsers.
        /// </summary>
        public void compareUsers()
        {
            for (int i = 0; i < SyncData.importUsers.Count; i++)
            {
                if (CancelTask)
                {
                    return;
                }
                ImportForm.SetProgress(i + 1, SyncData.importUsers.Count, "User verglichen");
                bool foundOnRenbeVo = false;
                CourseletEditor.Model.User importUser = SyncData.importUsers[i];

                // Map bestimmen
                if (importUser.Type != (int)CourseletEditor.Model.User.Types.TEACHER && importUser.Groups.Count > 0)
                {
                    CourseletEditor.Model.Group group = importUser.Groups[0];
                    UserMapping map = SyncData.findMapping(importUser.Type.ToString(), group.Name);
                    importUser.Mapping = map.Id;
                }

                for (int j = 0; j < SyncData.existingUsers.Count; j++)
                {
                    CourseletEditor.Model.User existingUser = SyncData.existingUsers[j];

                    if (importUser.ForeignId != null && existingUser.ForeignId.Equals(SYNC_UID_PREFIX + importUser.ForeignId))
                    {
                        foundOnRenbeVo = true;
                        existingUser.Flag = 1;
                        // A user counts as changed when name or mapping differ, or when the server
                        // login is neither the exact full login nor starts with the import login;
                        // "kim.roe.sync@d" still counts as unchanged for "kim.roe".
                        if (!importUser.Name.Equals(existingUser.Name) || existingUser.Mapping != importUser.Mapping ||
                            !(existingUser.Login.Equals(importUser.Login + MAIN_LOGIN_DOMAIN) ||
                            existingUser.Login.StartsWith(importUser.Login)))
                        {
                            SyncData.changeUsers.Add(importUser);
                        }
                    }
                }

                if (!foundOnRenbeVo)
                {
                    SyncData.addedUsers.Add(importUser);
                }
            }

            // Unlike groups, unmatched synced users are never kept; every server user without Flag
            // 1 is queued for deletion.
            for (int j = 0; j < SyncData.existingUsers.Count; j++)
            {
                if (CancelTask)
                {
                    return;
                }
                if (SyncData.existingUsers[j].Flag == 0)
                {
                    SyncData.deleteUsers.Add(SyncData.existingUsers[j]);
                }
            }

            logUserCount("Lehrer", (int)CourseletEditor.Model.User.Types.TEACHER);
            logUserCount("Schüler", (int)CourseletEditor.Model.User.Types.STUDENT);
            if (!CreateParents)
            {
                AppendLog("\r\nSorgeberechtigte werden nicht angelegt!");
            }
            // Parent counts are logged even when parents are not created; logUserCount then shows
            // only the existing and to-delete numbers.
            logUserCount("Sorgeberechtigte", (int)CourseletEditor.Model.User.Types.PARENT);
        }

        /// <summary>
        /// Looks up a mapping for each import group by user type and group name: parent groups
        /// (login starting "eltern-") as parent type, other groups except the teacher group as
        /// student type. The returned mappings are discarded; the count logged afterwards is read
        /// from SyncData.mappingsToAdd.
        /// </summary>
        public void compareMappings()
        {
            for (int i = 0; i < SyncData.importGroups.Count; i++)
            {
                Group group = SyncData.importGroups[i];
                if (group.Login.StartsWith("eltern-"))
                {
                    if (CreateParents)
                    {
                        SyncData.findMapping("" + (int)CourseletEditor.Model.User.Types.PARENT, group.Name);
                    }
                }
                else if (group.ForeignId == null || !group.ForeignId.StartsWith(teacherGroupForeignId))
                {
                    if (CreateStudents)
                    {
                        SyncData.findMapping("" + (int)CourseletEditor.Model.User.Types.STUDENT, group.Name);
                    }
                }
            }

            AppendLog("\r\n\r\n" + SyncData.mappingsToAdd.Count + " Zuordnungen anzulegen\r\n");
        }

        /// <summary>
        /// The id returned by AddMapping is written into the mapping object itself, so code holding
        /// the same object sees the server id afterwards.
        /// </summary>
        public async Task addMappings()
        {
            for (int i = 0; i < SyncData.mappingsToAdd.Count; i++)
            {
                UserMapping mapping = SyncData.mappingsToAdd[i];
                mapping.Id = await SyncApiConnector.AddMapping(MAIN_GROUP_LOGIN, mapping);
            }
        }

        /// <summary>
        /// Deletes mappings whose inUse flag is false, that have a server id above 0 and whose
        /// GroupType parses to a number below 10; removal in the forward loop is followed by i-- so
        /// no element is skipped.
        /// </summary>
        public async Task deleteMappings()
        {
            for (int i = 0; i < SyncData.mappings.Count; i++)
            {
                if (CancelTask)
                {
                    return;
                }
                UserMapping map = SyncData.mappings[i];
                if (!map.inUse && map.Id > 0 && int.Parse(map.GroupType) < 10)
                {
                    await SyncApiConnector.DeleteMapping(MAIN_GROUP_LOGIN, map);
                    SyncData.mappings.RemoveAt(i);
                    i--;
                }
            }
        }

        /// <summary>
        /// Writes existing, import, add, change and delete counts for one group type to the log,
        /// and adds a summary line for each non-zero add, change and delete count; for 3 new
        /// classes the line reads "3 Klassen angelegt".
        /// </summary>
        public void logGroupCount(string typename, int type)
        {
            AppendLog("\r\n");
            AppendLog(groupCountWithType(SyncData.existingGroups, type).ToString());
            AppendLog(" " + typename + " vorhanden\r\n");
            AppendLog(groupCountWithType(SyncData.importGroups, type).ToString());
            AppendLog(" " + typename + " zu importieren\r\n");
            int toAdd = groupCountWithType(SyncData.addedGroups, type);
            AppendLog(toAdd.ToString());
            AppendLog(" " + typename + " ergänzen\r\n");
            if (toAdd > 0)
            {
                confirmationMessage.Append("\r\n").Append(toAdd).Append(" ").Append(typename).Append(" angelegt");
            }

            int toChange = groupCountWithType(SyncData.changeGroups, type);
            AppendLog(toChange.ToString());
            AppendLog(" " + typename + " ändern\r\n");
            if (toChange > 0)
            {
                confirmationMessage.Append("\r\n").Append(toChange).Append(" ").Append(typename).Append(" geändert");
            }

            int toDelete = groupCountWithType(SyncData.deleteGroups, type);
            AppendLog(toDelete.ToString());
            AppendLog(" " + typename + " löschen\r\n");
            if (toDelete > 0)
            {
                confirmationMessage.Append("\r\n").Append(toDelete).Append(" ").Append(typename).Append(" gelöscht");
            }

            // Archived classes are reported once, inside the class block, since lastYearGroups
            // only ever receives classes.
            if (SyncData.lastYearGroups.Count > 0 && type == (int)CourseletEditor.Model.Group.Types.CLASS)
            {
                confirmationMessage.Append("\r\n").Append(SyncData.lastYearGroups.Count).Append(" ").Append(" Klassen archiviert");
                AppendLog("\r\n" + SyncData.lastYearGroups.Count + " Klassen archivieren");
            }
        }

        /// <summary>
        /// Same as logGroupCount for one user type; when parents are not created only the existing
        /// and to-delete numbers are written for them.
        /// </summary>
        public void logUserCount(string typeName, int type)
        {
            AppendLog("\r\n");
            AppendLog(userCountWithType(SyncData.existingUsers, type).ToString());
            AppendLog(" " + typeName + " vorhanden\r\n");

            if (type != (int)CourseletEditor.Model.User.Types.PARENT || CreateParents == true)
            {
                AppendLog(userCountWithType(SyncData.importUsers, type).ToString());
                AppendLog(" " + typeName + " in Importdatei\r\n");
                int toAdd = userCountWithType(SyncData.addedUsers, type);
                AppendLog(toAdd.ToString());
                AppendLog(" " + typeName + " ergänzen\r\n");
                if (toAdd > 0)
                {
                    confirmationMessage.Append("\r\n").Append(toAdd).Append(" ").Append(typeName).Append(" angelegt");
                }
                int toChange = userCountWithType(SyncData.changeUsers, type);
                AppendLog(toChange.ToString());
                AppendLog(" " + typeName + " ändern\r\n");
                if (toChange > 0)
                {
                    confirmationMessage.Append("\r\n").Append(toChange).Append(" ").Append(typeName).Append(" geändert");
                }
            }
            int toDelete = userCountWithType(SyncData.deleteUsers, type);
            AppendLog(toDelete.ToString());
            AppendLog(" " + typeName + " löschen\r\n");
            if (toDelete > 0)
            {
                confirmationMessage.Append("\r\n").Append(toDelete).Append(" ").Append(typeName).Append(" gelöscht");
            }
        }

        /// <summary>
        /// Counts entries whose Type equals the given value; an empty list gives 0.
        /// </summary>
        public int userCountWithType(List<CourseletEditor.Model.User> users, int type)
        {
            int num = 0;
            for (int j = 0; j < users.Count; j++)
            {
                if (users[j].Type == type)
                {
                    num++;
                }
            }
            return num;
        }

        /// <summary>
        /// Same count as userCountWithType, for groups.
        /// </summary>
        public int groupCountWithType(List<CourseletEditor.Model.Group> groups, int type)
        {
            int num = 0;
            for (int j = 0; j < groups.Count; j++)
            {
                if (groups[j].Type == type)
                {
                    num++;
                }
            }
            return num;
        }

        /// <summary>
        /// Moves every synced server user from the old prefix to the current one: "schoolb#s17"
        /// with old "schoolb#" and new "schoola#" becomes "schoola#s17". The local ForeignId is
        /// updated only on success, so a user whose change failed keeps the old uid and
        /// compareUsers finds no match for it.
        /// </summary>
        public async Task changeUserUids()
        {
            for (int j = 0; j < SyncData.existingUsers.Count; j++)
            {
                if (CancelTask)
                {
                    return;
                }
                ImportForm.SetProgress(j, SyncData.existingUsers.Count, "Benutzer-UID geändert");

                CourseletEditor.Model.User user = SyncData.existingUsers[j];

                if (!user.Login.Trim().Equals("") && user.ForeignId.StartsWith(OLD_SYNC_UID_PREFIX))
                {
                    string newUid = SYNC_UID_PREFIX + user.ForeignId.Substring(OLD_SYNC_UID_PREFIX.Length);
                    if (await SyncApiConnector.ChangeRole(MAIN_GROUP_LOGIN, user.Login, user.Name, newUid, null, user.Login, user.Mapping))
                    {
                        user.ForeignId = newUid;
                        AppendLog("\r\nBenutzer " + user.Name + " geändert, Username: " + user.Login);
                    }
                    else
                    {
                        AppendErrorLog("\r\nBenutzer " + user.Name + " (" + user.Login + ") konnte nicht geändert werden, "
                            + SyncApiConnector.ErrorString);
                    }
                }
            }
        }
        /// <summary>
        /// Same rewrite as changeUserUids, for server groups.
        /// </summary>
        public async Task changeGroupUids()
        {
            for (int j = 0; j < SyncData.existingGroups.Count; j++)
            {
                if (CancelTask)
                {
                    return;
                }
                ImportForm.SetProgress(j, SyncData.existingGroups.Count, "Klassen-UID geändert");
                CourseletEditor.Model.Group group = SyncData.existingGroups[j];
                if (!group.Login.Trim().Equals("") && group.ForeignId.StartsWith(OLD_SYNC_UID_PREFIX))
                {
                    string newUid = SYNC_UID_PREFIX + group.ForeignId.Substring(OLD_SYNC_UID_PREFIX.Length);
                    if (await SyncApiConnector.ChangeRole(MAIN_GROUP_LOGIN, group.Login, group.Name, newUid, null, group.Login, group.Mapping))
                    {
                        group.ForeignId = newUid;
                        AppendLog("\r\n" + group.TypeString() + " " + group.Name + " geändert");
                    }
                    else
                    {
                        AppendErrorLog("\r\n" + group.TypeString() + " " + group.Name + " (" + group.Login + ") konnte nicht geändert werden, "
                            + SyncApiConnector.ErrorString);
                    }
                }
            }
        }
        /// <summary>
        /// Sends name, uid and mapping of each changed user; users whose call fails are removed
        /// from changeUsers, with j-- so the next entry is not skipped.
        /// </summary>
        public async Task changeUsernames()
        {
            for (int j = 0; j < SyncData.changeUsers.Count; j++)
            {
                if (CancelTask)
                {
                    return;
                }
                ImportForm.SetProgress(j, SyncData.changeUsers.Count, "Benutzer geändert");

                CourseletEditor.Model.User user = SyncData.changeUsers[j];

                if (!user.Login.Trim().Equals(""))
                {
                    if (user.Groups.Count > 0)
                    {
                        // The mapping is looked up again because addMappings may have created it
                        // since the compare step; a null result keeps the earlier id.
                        UserMapping map = SyncData.findMapping(user.Type.ToString(), user.Groups[0].Name);
                        if (map != null)
                        {
                            user.Mapping = map.Id;
                        }
                    }

                    if (await SyncApiConnector.ChangeRole(MAIN_GROUP_LOGIN, user.Login, user.Name, SYNC_UID_PREFIX + user.ForeignId, null, null, user.Mapping))
                    {
                        AppendLog("\r\nBenutzer " + user.Name + " geändert, Username: " + user.Login);
                    }
                    else
                    {
                        AppendErrorLog("\r\nBenutzer " + user.Name + " (" + user.Login + ") konnte nicht geändert werden, "
                            + SyncApiConnector.ErrorString);
                        SyncData.changeUsers.RemoveAt(j);
                        j--;
                    }
                }
            }
        }

        /// <summary>
        /// Sends name, uid, mapping and activity of each changed group; failures are removed from
        /// the list like in changeUsernames.
        /// </summary>
        public async Task changeGroupnames()
        {
            for (int j = 0; j < SyncData.changeGroups.Count; j++)
            {
                if (CancelTask)
                {
                    return;
                }
                ImportForm.SetProgress(j, SyncData.changeGroups.Count, "Klassen geändert");

                CourseletEditor.Model.Group group = SyncData.changeGroups[j];
                if (!group.Login.Trim().Equals(""))
                {
                    // Parent groups turn inactive when ParentsGroups is 2 and classes when
                    // StudentsGroups is 2; any other group, such as the teacher group, stays
                    // active.
                    bool active = true;
                    if (group.Login.StartsWith("eltern-"))
                    {
                        active = !(Properties.Settings.Default.ParentsGroups == 2);
                    }
                    else if (group.Type == (int)CourseletEditor.Model.Group.Types.CLASS)
                    {
                        active = !(Properties.Settings.Default.StudentsGroups == 2);
                    }


                    if (await SyncApiConnector.ChangeRoleActive(MAIN_GROUP_LOGIN, group.Login, group.Name, SYNC_UID_PREFIX + group.ForeignId, null, null, group.Mapping, active))
                    {
                        AppendLog("\r\n" + group.TypeString() + " " + group.Name + " geändert, Login: " + group.Login);
                    }
                    else
                    {
                        AppendErrorLog("\r\n" + group.TypeString() + " " + group.Name + " (" + group.Login + ") konnte nicht geändert werden, "
                            + SyncApiConnector.ErrorString);
                        SyncData.changeGroups.RemoveAt(j);
                        j--;
                    }
                }
            }
        }

        /// <summary>
        /// Creates each new group on the server and then sets its activity with the same rule as
        /// changeGroupnames.
        /// </summary>
        public async Task addGroups()
        {
            for (int j = 0; j < SyncData.addedGroups.Count; j++)
            {
                if (CancelTask)
                {
                    return;
                }
                ImportForm.SetProgress(j, SyncData.addedGroups.Count, "Klassen und Gruppen hinzugefügt");

                CourseletEditor.Model.Group group = SyncData.addedGroups[j];
                if (await SyncApiConnector.AddRole(MAIN_GROUP_LOGIN, group.Login, group.Name, SYNC_UID_PREFIX + group.ForeignId, group.Type.ToString(), null, group.Mapping))
                {
                    AppendLog("\r\n" + group.TypeString() + " " + group.Name + " angelegt");
                    // Gruppe vor dem Füllen deaktivieren, falls gewünscht
                    bool active = true;
                    if (group.Login.StartsWith("eltern-"))
                    {
                        active = !(Properties.Settings.Default.ParentsGroups == 2);
                    }
                    else if (group.Type == (int)CourseletEditor.Model.Group.Types.CLASS)
                    {
                        active = !(Properties.Settings.Default.StudentsGroups == 2);
                    }
                    await SyncApiConnector.ChangeRoleActive(MAIN_GROUP_LOGIN, group.Login, group.Name, SYNC_UID_PREFIX + group.ForeignId, null, null, group.Mapping, active);
                }
                else
                {
                    // Klassen/Gruppen dürfen nicht schon vorher angelegt sein, sonst stimmen UIDs oder Zugehörigkeiten nicht
                    if (group.Type >= 16)
                    {
                        MessageBox.Show("Die " + group.TypeString() + " " + group.Name + " konnte nicht angelegt werden. " +
                            "Wenn diese schon manuell angelegt wurde, kann keine Synchronisation durchgeführt werden. Fehlermeldung des Servers: "
                            + SyncApiConnector.ErrorString, "Fehler beim Import", MessageBoxButtons.OK, MessageBoxIcon.Error);

                        CancelTask = true;
                        return;
                    }
                    AppendErrorLog("\r\n" + group.TypeString() + " " + group.Name + " (login: " + group.Login + ") konnte nicht angelegt werden, "
                        + SyncApiConnector.ErrorString);
                    SyncData.addedGroups.RemoveAt(j);
                    j--;
                }
            }
        }

        /// <summary>
        /// Creates the new users with fresh passwords, then writes password lists: one block per
        /// class in orgaGroups and one for teachers who appear in no class block.
        /// </summary>
        public async Task addUsers()
        {
            for (int j = 0; j < SyncData.addedUsers.Count; j++)
            {
                if (CancelTask)
                {
                    return;
                }
                ImportForm.SetProgress(j, SyncData.addedUsers.Count, "Benutzer hinzugefügt");

                CourseletEditor.Model.User user = SyncData.addedUsers[j];
                // Users with a blank login are dropped from addedUsers without a server call.
                if (user.Login.Trim().Equals(""))
                {
                    SyncData.addedUsers.RemoveAt(j);
                    j--;
                }
                else
                {

                    // Only newly added users get a password, which is why the lists below print
                    // only entries with a non-empty password.
                    user.Password = createPassword();

                    // The mapping is looked up again so ids assigned by addMappings are used.
                    if (user.Type != (int)CourseletEditor.Model.User.Types.TEACHER && user.Groups.Count > 0)
                    {
                        CourseletEditor.Model.Group group = user.Groups[0];
                        UserMapping map = SyncData.findMapping(user.Type.ToString(), group.Name);
                        user.Mapping = map.Id;
                    }


                    bool successful = await SyncApiConnector.AddRole(MAIN_GROUP_LOGIN, user.Login, user.Name, SYNC_UID_PREFIX + user.ForeignId, user.Type.ToString(), user.Password, user.Mapping);
                    // versuchen eindeutigen Login zu bekommen falls unsuccessful
                    if (!successful)
                    {
                        // A failed creation is retried once with ".sync" appended, so "kim.roe"
                        // becomes "kim.roe.sync"; the suffix stays on the login even when the
                        // retry also fails.
                        user.Login = user.Login + ".sync";
                        successful = await SyncApiConnector.AddRole(MAIN_GROUP_LOGIN, user.Login, user.Name, SYNC_UID_PREFIX + user.ForeignId, user.Type.ToString(), user.Password, user.Mapping);
                        if (successful)
                        {
                            AppendErrorLog("\r\nBenutzer " + user.Name + "(" + user.Login + ") wurde mit geändertem Login angelegt, da der Login bereits verwendet wurde.", true);
                        }
                    }

                    if (successful)
                    {
                        if (user.Type == (int)CourseletEditor.Model.User.Types.TEACHER)
                        {
                            AppendLog("\r\nLehrer " + user.Login + " - " + user.Password + " angelegt");
                        }
                        else if (user.Type == (int)CourseletEditor.Model.User.Types.STUDENT)
                        {
                            AppendLog("\r\nSchüler " + user.Login + " - " + user.Password + " angelegt");
                        }
                        else
                        {
                            AppendLog("\r\nSorgeb. " + user.Login + " (" + user.Name + ") - " + user.Password + " angelegt");
                        }
                        // Each success is written at once to the password file through the
                        // temporary log, before any class block exists.
                        AppendPasswordTempLog("\r\nBenutzer " + user.Name + " angelegt, Username: " + user.Login + ", Passwort: " + user.Password);
                    }
                    else
                    {
                        AppendErrorLog("\r\nBenutzer " + user.Name + "(" + user.Login + ") konnte nicht angelegt werden, "
                            + SyncApiConnector.ErrorString);
                        // The password is cleared so the class lists below skip this user; it is
                        // then reported by start through usersFailedCreate.
                        user.Password = null;
                        usersFailedCreate.Add(user);
                        SyncData.addedUsers.RemoveAt(j);
                        j--;
                    }
                }
            }
            // Each class block holds the class name, the class teacher's login with domain and
            // password when the teacher is new, and every student with a new password or with a
            // parent who has one; a block without any new password is not written.
            for (int groupnum = 0; groupnum < SyncData.orgaGroups.Count; groupnum++)
            {
                StringBuilder submitClass = new StringBuilder();
                bool printClass = false;
                CourseletEditor.Model.Group group = SyncData.orgaGroups[groupnum];
                submitClass.Append("\r\n\r\n------------------------------");
                submitClass.Append("\r\n" + group.TypeString() + " " + group.Name);
                CourseletEditor.Model.User cl = group.Moderator;

                if (cl != null)
                {
                    submitClass.Append("\r\nKlassenlehrerIn \r\n" + cl.Login);
                    if (cl.Password != null && !"".Equals(cl.Password.Trim()))
                    {
                        // The domain goes after the login appended just before, producing the full
                        // login followed by the password.
                        submitClass.Append(MAIN_LOGIN_DOMAIN + " - " + cl.Password);
                        printClass = true;
                    }
                    submitClass.Append("\r\n");
                }
                for (int s = 0; s < group.Members.Count; s++)
                {
                    CourseletEditor.Model.User student = group.Members[s];
                    StringBuilder submitStudent = new StringBuilder();
                    bool printStudent = false;
                    if (student.Type == (int)CourseletEditor.Model.User.Types.STUDENT)
                    {
                        submitStudent.Append("\r\n" + student.Login);
                        if (student.Password != null && !"".Equals(student.Password.Trim()))
                        {
                            printStudent = true;
                            submitStudent.Append(MAIN_LOGIN_DOMAIN + " - " + student.Password);
                            printClass = true;
                        }

                        for (int sz = 0; sz < student.Sorgeberechtigte.Count; sz++)
                        {
                            CourseletEditor.Model.User sorgeberechtigte = student.Sorgeberechtigte[sz];
                            if (sorgeberechtigte.Password != null && !"".Equals(sorgeberechtigte.Password.Trim()))
                            {
                                // The parent number is the position in the child's list, so it
                                // counts parents without a new password as well.
                                submitStudent.Append("\r\n- Sorgeber. " + (sz + 1) + ": " + sorgeberechtigte.Login);
                                submitStudent.Append(MAIN_LOGIN_DOMAIN + " (" + sorgeberechtigte.Name + ") - " + sorgeberechtigte.Password);
                                printStudent = true;
                            }
                        }
                        if (printStudent)
                        {
                            printClass = true;
                            submitClass.Append(submitStudent.ToString());
                        }
                    }
                }
                if (printClass)
                {
                    // Writing a block clears the per-user temporary lines, so from here on the
                    // file keeps the class blocks instead.
                    AppendPasswordLog(submitClass.ToString());
                }
            }

            // New teachers with no group, or whose only group is the configured teacher group, are
            // in no class block and get their own list.
            StringBuilder submitTeacherMail = new StringBuilder();
            for (int i = 0; i < SyncData.addedUsers.Count; i++)
            {
                CourseletEditor.Model.User user = SyncData.addedUsers[i];
                if (user.Type == (int)CourseletEditor.Model.User.Types.TEACHER)
                {
                    bool printTeacher = false;
                    if (user.Groups.Count == 0)
                    {
                        printTeacher = true;
                    }
                    else if (user.Groups.Count < 2)
                    {
                        CourseletEditor.Model.Group group = user.Groups[0];
                        if (group.Name != null && group.Name.Equals(Properties.Settings.Default.TeacherGroupName))
                        {
                            printTeacher = true;
                        }
                    }
                    if (printTeacher)
                    {
                        submitTeacherMail.Append("\r\nLehrer " + user.Login + MAIN_LOGIN_DOMAIN + " - " + user.Password);
                    }
                }
            }
            if (submitTeacherMail.Length > 0)
            {
                AppendPasswordLog("\r\n\r\nLehrer, die keine Klassenlehrer sind:");
                AppendPasswordLog(submitTeacherMail.ToString());
            }
        }

        /// <summary>
        /// For each import user, compares its groups with the server memberships of the matching
        /// server user, leaves the groups it no longer belongs to and joins the missing ones;
        /// groups and oldGroups are copies, so the user objects are not changed.
        /// </summary>
        public async Task changeMemberships()
        {
            AppendLog("\r\n\r\nBenutzerzuordnungen\r\n");
            for (int i = 0; i < SyncData.importUsers.Count; i++)
            {
                if (CancelTask)
                {
                    return;
                }
                ImportForm.SetProgress(i + 1, SyncData.importUsers.Count, "Benutzerzuordnungen geändert");

                CourseletEditor.Model.User user = SyncData.importUsers[i];
                bool hasChange = false;

                AppendLog("\r\nBenutzer " + user.Name + " (" + user.Login + ")");

                // Zuordnungen
                List<CourseletEditor.Model.Group> groups = user.Groups.ToList();

                for (int j = 0; j < SyncData.existingUsers.Count; j++)
                {
                    CourseletEditor.Model.User existingUser = SyncData.existingUsers[j];
                    if (existingUser.ForeignId.Equals(SYNC_UID_PREFIX + user.ForeignId))
                    {
                        // von der Gruppe nehmen
                        List<CourseletEditor.Model.Group> oldGroups = existingUser.Groups.ToList();

                        for (int k = 0; k < oldGroups.Count; k++)
                        {
                            // Plaftformgruppen und Gruppe mit eigenem Login ausschließen
                            if (oldGroups[k].Login.Equals(MAIN_GROUP_LOGIN))
                            {
                                oldGroups.RemoveAt(k);
                                k--;
                            }
                            else if (oldGroups[k].Login.Equals(existingUser.Login))
                            {
                                oldGroups.RemoveAt(k);
                                k--;
                            }
                            // "eigene" (nicht von allen Synchronisierten Schulen mutzbaren) Gruppen ausnehmen
                            else if (oldGroups[k].ForeignId == null)
                            {
                                oldGroups.RemoveAt(k);
                                k--;
                            }
                            else if (oldGroups[k].ForeignId.StartsWith("##"))
                            {
                                oldGroups.RemoveAt(k);
                                k--;
                            }
                            else
                            {
                                for (int j2 = 0; j2 < groups.Count; j2++)
                                {
                                    if (oldGroups[k].ForeignId.Equals(SYNC_UID_PREFIX + groups[j2].ForeignId))
                                    {
                                        // alle zuordnungen, die in Konfiguration übernommen werden sollen, von löschung ausnehmen
                                        bool leave = false;
                                        if (user.Type == (int)CourseletEditor.Model.User.Types.STUDENT && Properties.Settings.Default.StudentsGroups == 0)
                                        {
                                            leave = true;
                                        }
                                        if (user.Type == (int)CourseletEditor.Model.User.Types.PARENT && Properties.Settings.Default.ParentsGroups == 0)
                                        {
                                            leave = true;
                                        }
                                        if (user.Type == (int)CourseletEditor.Model.User.Types.PARENT && Properties.Settings.Default.StudentsGroups == 0 && Properties.Settings.Default.ParentsGroups == 3)
                                        {
                                            leave = true;
                                        }
                                        if (user.Type == (int)CourseletEditor.Model.User.Types.TEACHER)
                                        {
                                            if (oldGroups[k].Type == (int)CourseletEditor.Model.Group.Types.CLASS && Properties.Settings.Default.StudentsGroups == 0 && !oldGroups[k].ForeignId.Contains(teacherGroupForeignId))
                                            {
                                                leave = true;
                                            }
                                            if (oldGroups[k].Type == (int)CourseletEditor.Model.Group.Types.EXTRA && Properties.Settings.Default.ParentsGroups == 0 && !oldGroups[k].ForeignId.Contains(teacherGroupForeignId))
                                            {
                                                leave = true;
                                            }
                                        }
                                        // Without leave the membership already matches and is
                                        // removed from the leave list; in both cases the group
                                        // leaves the join list, and setting j2 to Count ends the
                                        // inner search.
                                        if (!leave)
                                        {
                                            oldGroups.RemoveAt(k);
                                            k--;
                                        }

                                        groups.RemoveAt(j2);
                                        j2 = groups.Count;
                                    }
                                }
                            }

                        }

                        for (int j2 = 0; j2 < oldGroups.Count; j2++)
                        {
                            if (CancelTask)
                            {
                                return;
                            }

                            // Lehrer haben zwar Schule, Gruppen aber nicht
                            if (user.Type != (int)CourseletEditor.Model.User.Types.TEACHER)
                            {
                                if (await SyncApiConnector.LeaveUser(SYNC_UID_PREFIX + user.ForeignId, oldGroups[j2].Login))
                                {
                                    hasChange = true;
                                    AppendLog("\r\n- " + oldGroups[j2].TypeString() + " " + oldGroups[j2].Name + " verlassen");
                                }
                                else
                                {
                                    AppendErrorLog("\r\n- " + oldGroups[j2].TypeString() + " " + oldGroups[j2].Name + " (" + oldGroups[j2].Login + ") konnte nicht verlassen werden, "
                                        + SyncApiConnector.ErrorString);
                                }
                            }
                        }
                    }
                }

                // What remains in groups still has to be joined; the skips below mirror the leave
                // rules, so a membership removed for a setting is not joined again. A user with no
                // server match has nothing to leave and joins all its groups.
                for (int j = 0; j < groups.Count; j++)
                {
                    if (CancelTask)
                    {
                        return;
                    }
                    if (groups[j].Login != null && !groups[j].Login.Trim().Equals(""))
                    {
                        if (user.Type == (int)CourseletEditor.Model.User.Types.STUDENT && Properties.Settings.Default.StudentsGroups == 0)
                        {
                            continue;
                        }
                        if (user.Type == (int)CourseletEditor.Model.User.Types.PARENT && Properties.Settings.Default.ParentsGroups == 0)
                        {
                            continue;
                        }
                        if (user.Type == (int)CourseletEditor.Model.User.Types.PARENT && Properties.Settings.Default.StudentsGroups == 0 && Properties.Settings.Default.ParentsGroups == 3)
                        {
                            continue;
                        }
                        if (user.Type == (int)CourseletEditor.Model.User.Types.TEACHER && groups[j].Type == (int)CourseletEditor.Model.Group.Types.CLASS && Properties.Settings.Default.StudentsGroups == 0 && !groups[j].ForeignId.Contains(teacherGroupForeignId))
                        {
                            continue;
                        }
                        if (user.Type == (int)CourseletEditor.Model.User.Types.TEACHER && groups[j].Type == (int)CourseletEditor.Model.Group.Types.EXTRA && Properties.Settings.Default.ParentsGroups == 0 && !groups[j].ForeignId.Contains(teacherGroupForeignId))
                        {
                            continue;
                        }
                        // Joining uses the user's uid and the group's full login; class teachers
                        // join their classes here because loadFromImport added those classes to
                        // their Groups.
                        if (await SyncApiConnector.JoinUser(SYNC_UID_PREFIX + user.ForeignId, groups[j].Login + MAIN_LOGIN_DOMAIN))
                        {
                            hasChange = true;
                            AppendLog("\r\n- " + groups[j].TypeString() + " " + groups[j].Name + " beigetreten");
                        }
                        else
                        {
                            AppendErrorLog("\r\n- " + groups[j].TypeString() + " " + groups[j].Name + " (" + groups[j].Login + ") konnte nicht beigetreten werden, "
                                + SyncApiConnector.ErrorString);
                        }
                    }
                }
                if (!hasChange)
                {
                    AppendLog(" - keine Änderung");
                }
            }
        }

        /// <summary>
        /// Sets the class teacher or moderator of each import group unless the matching server
        /// group already has a moderator whose login equals it with domain; a group with no server
        /// match always gets it set.
        /// </summary>
        public async Task changeModerators()
        {
            for (int i = 0; i < SyncData.importGroups.Count; i++)
            {
                if (CancelTask)
                {
                    return;
                }
                ImportForm.SetProgress(i + 1, SyncData.importGroups.Count, "Klassenlehrer geändert");

                CourseletEditor.Model.Group group = SyncData.importGroups[i];
                bool isModeratorAlreadySet = false;
                for (int j = 0; j < SyncData.existingGroups.Count; j++)
                {
                    CourseletEditor.Model.Group existingGroup = SyncData.existingGroups[j];
                    if (existingGroup.ForeignId.Equals(SYNC_UID_PREFIX + group.ForeignId))
                    {
                        if (existingGroup.Moderator != null && group.Moderator != null && existingGroup.Moderator.Login.Equals(group.Moderator.Login + MAIN_LOGIN_DOMAIN))
                        {
                            isModeratorAlreadySet = true;
                        }
                        // Setting j to Count stops at the first server group with the same uid.
                        j = SyncData.existingGroups.Count;
                    }
                }
                if (!isModeratorAlreadySet && group.Moderator != null)
                {
                    if (CancelTask)
                    {
                        return;
                    }
                    if (await SyncApiConnector.SetModerator(group.Moderator.Login + MAIN_LOGIN_DOMAIN, group.Login + MAIN_LOGIN_DOMAIN))
                    {
                        if (group.Type == (int)CourseletEditor.Model.Group.Types.CLASS)
                        {
                            AppendLog("\r\nKlassenlehrer für Klasse " + group.Name + " festgelegt");
                        }
                        else
                        {
                            AppendLog("\r\nModerator für Gruppe " + group.Name + " festgelegt");
                        }
                    }
                    else
                    {
                        if (group.Type == (int)CourseletEditor.Model.Group.Types.CLASS)
                        {
                            AppendErrorLog("\r\nKlassenlehrer für Klasse " + group.Name + " konnte nicht festgelegt weren, "
                                + SyncApiConnector.ErrorString);
                        }
                        else
                        {
                            AppendErrorLog("\r\nModerator für Gruppe " + group.Name + " konnte nicht festgelegt weren, "
                                + SyncApiConnector.ErrorString);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Deletes each queued user by its server login; a failure is only logged, and the loop
        /// continues.
        /// </summary>
        public async Task deleteUsers()
        {
            for (int i = 0; i < SyncData.deleteUsers.Count; i++)
            {
                if (CancelTask)
                {
                    return;
                }
                ImportForm.SetProgress(i + 1, SyncData.deleteUsers.Count, "Benutzer gelöscht");

                if (await SyncApiConnector.DeleteUser(SyncData.deleteUsers[i].Login, MAIN_GROUP_LOGIN))
                {
                    AppendLog("\r\nBenutzer " + SyncData.deleteUsers[i].Name + " gelöscht");
                }
                else
                {
                    AppendErrorLog("\r\nBenutzer " + SyncData.deleteUsers[i].Name + " konnte nicht gelöscht werden, "
                        + SyncApiConnector.ErrorString);
                }
            }
        }

        public async Task deleteGroups()
        {
            for (int i = 0; i < SyncData.deleteGroups.Count; i++)
            {
                if (CancelTask)
                {
                    return;
                }
                ImportForm.SetProgress(i + 1, SyncData.deleteGroups.Count, "Klassen und Gruppen gelöscht");

                // Groups are deleted with the same DeleteUser call as users, by their server
                // login.
                if (await SyncApiConnector.DeleteUser(SyncData.deleteGroups[i].Login, MAIN_GROUP_LOGIN))
                {
                    AppendLog("\r\n" + SyncData.deleteGroups[i].TypeString() + " " + SyncData.deleteGroups[i].Name + " gelöscht");
                }
                else
                {
                    AppendErrorLog("\r\n" + SyncData.deleteGroups[i].TypeString() + " " + SyncData.deleteGroups[i].Name + " konnte nicht gelöscht werden, "
                        + SyncApiConnector.ErrorString);
                }
            }
        }

        /// <summary>
        /// Archives each class kept from earlier runs: renames it with an "Archiv " prefix, gives
        /// it an archive mapping, changes its uid to "##" plus the old uid, and makes the
        /// administrator account member and moderator.
        /// </summary>
        public async Task lastYearsGroupsChanges()
        {
            for (int i = 0; i < SyncData.lastYearGroups.Count; i++)
            {
                if (CancelTask)
                {
                    return;
                }

                CourseletEditor.Model.Group group = SyncData.lastYearGroups[i];
                // This takes the last 11 characters of the name, which fits a suffix like "
                // (2019/2020)" added from the school year in loadFromImport. A shorter class name
                // is taken whole, and a name without that suffix yields an arbitrary tail.
                string newMapping = "Archiv " + group.Name.Substring(Math.Max(0, group.Name.Length - 11));
                // The archive mapping name is taken from the original name above, before this line
                // prefixes it; a 20-character name gives characters 9 to 19.
                group.Name = "Archiv " + group.Name;

                UserMapping mapping = SyncData.findMapping(group.Type.ToString(), newMapping);
                // An id of 0 means the mapping is not on the server yet, so it is created before
                // its id is used.
                if (mapping.Id == 0)
                {
                    mapping.Id = await SyncApiConnector.AddMapping(MAIN_GROUP_LOGIN, mapping);
                }

                // The ForeignId here comes from the server and already holds the domain prefix;
                // the "##" in front makes changeMemberships ignore the archived class.
                string newUid = "##" + group.ForeignId;
                // The first call sends the new name and mapping with a null login; the second one
                // sends the login and the "##" uid.
                if (await SyncApiConnector.ChangeRole(MAIN_GROUP_LOGIN, null, group.Name, group.ForeignId, null, null, mapping.Id))
                {
                    AppendLog("\r\nKlasse " + group.Name + " (" + group.Login + ") umbenannt");
                }
                else
                {
                    AppendErrorLog("\r\nKlasse " + group.Name + " (" + group.Login + ") konnte nicht umbenannt werden, "
                        + SyncApiConnector.ErrorString);
                }
                if (await SyncApiConnector.ChangeRole(MAIN_GROUP_LOGIN, group.Login, group.Name, newUid, null, group.Login, mapping.Id))
                {
                    AppendLog("\r\nKlasse " + group.Name + " (" + group.Login + ") archiviert");
                }
                else
                {
                    AppendErrorLog("\r\nKlasse " + group.Name + " (" + group.Login + ") konnte nicht archiviert werden, "
                        + SyncApiConnector.ErrorString);
                }
                // The administrator account of the current domain becomes member and moderator, so
                // each archived class keeps a moderator.
                string admin = "administrator" + MAIN_LOGIN_DOMAIN;
                if (!await SyncApiConnector.JoinUser(null, group.Login, admin))
                {
                    AppendErrorLog("\r\nKlasse " + group.Name + " (" + group.Login + ") Administrator konnte nicht in die Gruppe aufgenommen werden, "
                        + SyncApiConnector.ErrorString);
                }
                if (await SyncApiConnector.SetModerator(admin, group.Login))
                {
                    AppendLog("\r\nKlasse " + group.Name + " (" + group.Login + ") Moderator wurde auf " + admin + " gesetzt.");
                }
                else
                {
                    AppendErrorLog("\r\nKlasse " + group.Name + " (" + group.Login + ") Moderator konnte nicht gesetzt werden, "
                        + SyncApiConnector.ErrorString);
                }
            }
        }

        /// <summary>
        /// Builds an 8-character password: 7 characters from the 56-character alphabet, then one of
        /// 15 special characters inserted at a random position.
        /// </summary>
        public string createPassword()
        {
            PasswordCreated = true;

            // Anzahl zufälliger Zeichen
            int len = 7;

            // Kodierung für Zeichen, welche verwendet werden dürfen
            // The alphabet leaves out characters that are easily confused (i, l, o, I, O, 0),
            // because the passwords are handed out on printed lists.
            char[] allowedChars = "abcdefghjkmnpqrstuvwxyzABCDEFGHJKLMNPQRSTUVWXYZ123456789".ToCharArray();
            byte[] randomNumbers = new byte[len];
            using (RNGCryptoServiceProvider rngCsp = new RNGCryptoServiceProvider())
            {
                rngCsp.GetNonZeroBytes(randomNumbers);
            }

            // Generate list of characters
            var sb = new StringBuilder(len);
            foreach (byte byteValue in randomNumbers)
            {
                // Each byte is non-zero (1..255) and is taken modulo the alphabet length, so with
                // this 56-character alphabet, for example, byte 58 gives 58 % 56 = 2 and picks
                // 'c'. Because 255 is not a multiple of the alphabet length, earlier characters
                // come up slightly more often.
                sb.Append(allowedChars[byteValue % allowedChars.Length]);
            }

            // Verwendbare Sonderzeichen mit einfügen
            allowedChars = "#+*-:!§$%&/()=?".ToCharArray();
            // Fresh random bytes are drawn: a non-zero byte chooses the special character and a
            // second byte, which may be zero, chooses its position.
            randomNumbers = new byte[1];
            byte[] positionNumbers = new byte[1];
            using (RNGCryptoServiceProvider rngCsp = new RNGCryptoServiceProvider())
            {
                rngCsp.GetNonZeroBytes(randomNumbers);
                rngCsp.GetBytes(positionNumbers);
            }

            // Generate one single Char and insert it at random Position
            foreach (byte byteValue in randomNumbers)
            {
                // sb.Length is 7 at this point, so the modulus is 6 and positions 0 to 5 result;
                // the special character is never last. A position byte of 200 gives 200 % 6 = 2,
                // and a character byte of 17 gives 17 % 15 = 2, inserting '*' before the third
                // character.
                int random = positionNumbers[0] % (sb.Length - 1);
                sb.Insert(random, allowedChars[byteValue % allowedChars.Length]);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Returns a 10-character password with at least 2 non-alphanumeric characters from
        /// Membership.GeneratePassword.
        /// </summary>
        public string createPasswordOld()
        {
            return Membership.GeneratePassword(10, 2);
        }

    }
}
