/*
 * These tests run a whole sync from the main window against a freshly reset platform, then read
 * the school's user list back and check the roles, logins, group memberships and archive entries
 * it produced. Each test resets the platform, signs in as administrator, sets settings and form
 * controls, and queues its message-box answers before starting the import. The queued answers
 * matter in order: the first queued answer takes the first message box that opens. Roles, Role and
 * MemberOf turn the returned JSON into lookups by uid and into lists of group logins.
 */
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using CourseletEditor.Utils;
using CourseletEditor.WebService;
using ElteDex.Model;
using ElteDex.WebService;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ElteDex.Tests
{
    /// <summary>
    /// The rules that a sync rests on, run from the main window against the stand-in.
    /// </summary>
    public class SyncTests
    {
        static Task<JArray> Roles()
        {
            return SyncApiConnector.GetUsers(Platform.School, null);
        }

        static JToken Role(JArray roles, string uid)
        {
            // Gives null when no entry has the uid, which the tests use with Assert.Null to check
            // that a user was deleted.
            return roles.FirstOrDefault(r => (string)r["uid"] == uid);
        }

        static string[] MemberOf(JToken role)
        {
            return role["member"].Select(m => ((string)m["login"]).Replace("@" + Platform.Domain, "")).Where(l => l != "info").ToArray();
        }

        [Fact]
        public void SchoolYearLaterRenamesMovesDeletesAndArchives()
        {
            Platform.Reset();
            // Mode 2 is the light mode; the reset must come first so the sign-in starts from the
            // seed.
            TestData.FreshSettings(2);
            Ui.Run(async () =>
            {
                await Platform.SignIn();
                MainForm form = new MainForm();
                form.Show();
                Ui.Field<CheckBox>(form, "checkCreateParents").Checked = true;
                // Queued before the import starts, because the confirmation box opens inside
                // loadFile and would otherwise wait for the 150-second timeout in Ui.Run.
                Ui.Answer(DialogResult.OK);
                await TestData.RunImport(form, "school-1.xml", true);
                Assert.Equal(new[] { "klasse-5a-2026-2027" }, MemberOf(Role(await Roles(), "testschule.example#S1-1")));

                // A class of an earlier run whose name has no school year.
                Assert.True(await SyncApiConnector.AddRole(Platform.School, "klasse-9", "9", "testschule.example#K99", "17", null, 0));
                // With this box checked, the second run turns last year's classes into archive
                // classes instead of deleting them.
                Ui.Field<CheckBox>(form, "checkKeepClasses").Checked = true;
                Ui.Answer(DialogResult.OK);
                string log = await TestData.RunImport(form, "school-2.xml", true);
                JArray roles = await Roles();

                // The class K5 from the new file carries the new school year in its name and in
                // the group logins of its members.
                Assert.Equal("6a (2027/2028)", (string)Role(roles, "testschule.example#K5")["name_hr"]);
                Assert.Equal(new[] { "klasse-6a-2027-2028" }, MemberOf(Role(roles, "testschule.example#S1")));
                Assert.Equal(new[] { "klasse-6a-2027-2028" }, MemberOf(Role(roles, "testschule.example#S1-1")));
                Assert.Equal(new[] { "klasse-7b-2027-2028" }, MemberOf(Role(roles, "testschule.example#S2")));
                // Carla, her guardian and Finn are gone; Tom has his new name and login.
                Assert.Null(Role(roles, "testschule.example#S3"));
                Assert.Null(Role(roles, "testschule.example#S3-1"));
                Assert.Null(Role(roles, "testschule.example#S6"));
                Assert.Equal("tom.lang@testschule.example", (string)Role(roles, "testschule.example#L3")["login"]);
                Assert.Equal("Tom Lang", (string)Role(roles, "testschule.example#L3")["name_hr"]);
                // Last year's classes are kept as archive classes, with the administrator as moderator.
                JToken archive = Role(roles, "##testschule.example#K1");
                Assert.Equal("Archiv 5a (2026/2027)", (string)archive["name_hr"]);
                Assert.Equal("klasse-5a-2026-2027@testschule.example", (string)archive["login"]);
                Assert.Equal(Platform.Admin, (string)archive["moderator"]["login"]);
                Assert.Equal("Archiv 9", (string)Role(roles, "##testschule.example#K99")["name_hr"]);
                // The count 4 in the log agrees with the four "##" uids checked at the end.
                Assert.Contains("4 Klassen archivieren", log);

                var mappings = (await SyncApiConnector.GetUserMappings(Platform.School)).Select(m => m.GroupType + " " + m.Name).OrderBy(m => m);
                // Entries sort as strings of group type and name. Group type 17 is the type passed
                // to AddRole for the hand-made class, and both archive mappings carry it.
                Assert.Equal(new[] { "17 Archiv (2026/2027)", "17 Archiv 9", "2 6a (2027/2028)", "2 7b (2027/2028)", "3 6a (2027/2028)" }, mappings);
                Assert.Equal(4, roles.Count(r => ((string)r["uid"] ?? "").StartsWith("##")));
                form.Close();
            });
        }

        [Fact]
        public void ExtendedModeMakesParentGroupsInactiveClassesAndTheTeacherGroup()
        {
            Platform.Reset();
            // Mode 1 is the extended mode, which offers the class, parents-group and teacher-group
            // options set below.
            TestData.FreshSettings(1);
            Ui.Run(async () =>
            {
                await Platform.SignIn();
                // A login that someone gave out by hand before.
                Assert.True(await SyncApiConnector.AddRole(Platform.School, "ben.weber", "Ben Weber", "manuell-1", "2", "Geheim-123", 0));
                MainForm form = new MainForm();
                form.Show();
                Ui.Field<CheckBox>(form, "checkCreateParents").Checked = true;
                Ui.Field<RadioButton>(form, "radioClassInactive").Checked = true;
                Ui.Field<RadioButton>(form, "radioParentsGroupCreate").Checked = true;
                Ui.Field<RadioButton>(form, "radioTeacherGroupNew").Checked = true;
                Ui.Field<TextBox>(form, "textTeacherGroupNew").Text = "Lehrerzimmer";
                Ui.Answer(DialogResult.OK);   // the confirmation
                // The two answers must stay in this order: the confirmation box comes first and
                // the error box second.
                Ui.Answer(DialogResult.OK);   // the server's error for the taken login
                string log = await TestData.RunImport(form, "school-1.xml", true);
                JArray roles = await Roles();

                Assert.Equal("ben.weber.sync@testschule.example", (string)Role(roles, "testschule.example#S2")["login"]);
                Assert.Contains("wurde mit geändertem Login angelegt", log);
                // The parents group uses the class uid with "eltern-" added, and its moderator is
                // the class teacher's login.
                JToken parents5a = Role(roles, "testschule.example#eltern-K1");
                Assert.Equal("Eltern 5a (2026/2027)", (string)parents5a["name_hr"]);
                Assert.Equal("joerg.mueller@testschule.example", (string)parents5a["moderator"]["login"]);
                Assert.Equal(new[] { "eltern-klasse-5a-2026-2027" }, MemberOf(Role(roles, "testschule.example#S1-1")));
                // With radioClassInactive, the class itself is disabled while its parents group
                // stays enabled.
                Assert.False((bool)Role(roles, "testschule.example#K1")["is_enabled"]);
                Assert.True((bool)parents5a["is_enabled"]);
                JToken teachers = Role(roles, "testschule.example#wws-TeacherGroup");
                Assert.Equal("lehrerzimmer@testschule.example", (string)teachers["login"]);
                Assert.Contains("lehrerzimmer", MemberOf(Role(roles, "testschule.example#L3")));

                // The main window now offers the teacher group as one that exists.
                await Ui.Until(() => Ui.Field<ComboBox>(form, "textTeacherGroupExisting").Items.Count > 0);
                Assert.Equal("Lehrerzimmer", Ui.Field<ComboBox>(form, "textTeacherGroupExisting").SelectedItem);
                Assert.True(Ui.Field<RadioButton>(form, "radioTeacherGroupExisting").Checked);
                form.Close();
            });
        }

        [Fact]
        public void DomainChangeIsOfferedAndRewritesTheUids()
        {
            Platform.Reset();
            TestData.FreshSettings(2);
            Ui.Run(async () =>
            {
                await Platform.SignIn();
                // The account sits under a uid with another domain, so the sync has to ask whether
                // to take it over.
                Assert.True(await SyncApiConnector.AddRole(Platform.School, "joerg.mueller", "Jörg Müller", "altschule.example#L1", "1", "Geheim-123", 0));
                MainForm form = new MainForm();
                form.Show();
                Ui.Answer(DialogResult.OK);    // parents are left out
                Ui.Answer(DialogResult.Yes);   // take over the accounts of the old domain
                Ui.Answer(DialogResult.OK);    // the confirmation
                await TestData.RunImport(form, "school-1.xml", true);
                // Ui.Shown holds the caption of each answered box, which proves the domain
                // question was the one answered with Yes.
                Assert.Contains("Institution geändert?", Ui.Shown);

                JArray roles = await Roles();
                Assert.Equal("joerg.mueller@testschule.example", (string)Role(roles, "testschule.example#L1")["login"]);
                // Exactly one login must remain, so the old account was rewritten rather than
                // copied.
                Assert.Single(roles.Where(r => ((string)r["login"]).StartsWith("joerg.mueller")));
                form.Close();
            });
        }

        [Fact]
        public void EndedSessionIsRecoveredAndABadTokenIsRefused()
        {
            Platform.Reset();
            Ui.Run(async () =>
            {
                await Platform.SignIn();
                // An unknown session value; the next call still succeeds, so the connector signs
                // in again on its own.
                LoginData.CurrentSession = "beendet";
                JArray roles = await Roles();
                // After the reset, the administrator is the only entry the school list holds.
                Assert.Equal(Platform.Admin, (string)roles.Single()["login"]);

                Assert.True(await BaseApiConnector.LoginPassword(Platform.Admin, Platform.Password, true));
                Assert.True(await BaseApiConnector.LoginToken(Platform.Admin, LoginData.CurrentToken));
                // A changed token must be refused, so the accepted token above was really checked.
                Assert.False(await BaseApiConnector.LoginToken(Platform.Admin, LoginData.CurrentToken + "x"));
            });
        }
    }
}
