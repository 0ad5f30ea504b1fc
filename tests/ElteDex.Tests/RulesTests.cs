/*
 * Checks rules that run without a server: login names from SaxSyncer.createLogin for each
 * NameConvention, reading school-1.xml into users, classes and parent groups, the renames in
 * SyncData that keep logins unique, how Group.HasRight combines own, member and reduced rights,
 * and RtfHtmlConverter in both directions. Several facts write Properties.Settings.Default
 * directly, so later facts see those values; the naming fact puts ShortenFirstnames back in a
 * finally block.
 */
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using CourseletEditor.Model;
using CourseletEditor.Utils;
using ElteDex.Utils;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ElteDex.Tests
{
    /// <summary>
    /// The rules that need no server: naming schemes, reading the SaxSVS file, renames, rights,
    /// converting between RTF and HTML.
    /// </summary>
    public class RulesTests
    {
        [Fact]
        public void NamingSchemesFillTheirTemplates()
        {
            SaxSyncer syncer = new SaxSyncer();
            Properties.Settings.Default.ShortenFirstnames = false;
            // A space in a first name becomes a hyphen: "Anna Maria" gives anna-maria.
            Assert.Equal("anna-maria.schulz", syncer.createLogin("Anna Maria", "Schulz", NameConvention.FIRST_LAST));
            Assert.Equal("schulz.anna-maria", syncer.createLogin("Anna Maria", "Schulz", NameConvention.LAST_FIRST));
            // Umlauts are written out (Jörg as joerg, Müller as mueller); the templates add fixed
            // prefixes or use initials.
            Assert.Equal("lehrer.mueller", syncer.createLogin("Jörg", "Müller", NameConvention.TEACHER_LAST));
            Assert.Equal("j.mueller", syncer.createLogin("Jörg", "Müller", NameConvention.F_LAST));
            Assert.Equal("schueler.weber", syncer.createLogin("Ben", "Weber", NameConvention.STUDENT_LAST));
            Assert.Equal("s-ben.weber", syncer.createLogin("Ben", "Weber", NameConvention.S_FIRST_LAST));
            Assert.Equal("s-weber.ben", syncer.createLogin("Ben", "Weber", NameConvention.S_LAST_FIRST));
            Assert.Equal("joerg.m", syncer.createLogin("Jörg", "Müller", NameConvention.FIRST_L));
            // Accents are dropped and the apostrophe removed: René O'Connor gives rene.oconnor; a
            // null convention builds first.last.
            Assert.Equal("rene.oconnor", syncer.createLogin("René", "O'Connor", null));
            // Without one of the names there is no dot.
            Assert.Equal("weber", syncer.createLogin(null, "Weber", NameConvention.FIRST_LAST));

            Properties.Settings.Default.ShortenFirstnames = true;
            try
            {
                // Shortened, only the first part of the first name is kept, before a space or a
                // hyphen: "Jean-Paul Max" gives jean.
                Assert.Equal("anna.schulz", syncer.createLogin("Anna Maria", "Schulz", NameConvention.FIRST_LAST));
                Assert.Equal("jean.roth", syncer.createLogin("Jean-Paul Max", "Roth", NameConvention.FIRST_LAST));
            }
            finally
            {
                Properties.Settings.Default.ShortenFirstnames = false;
            }
        }

        [Fact]
        public void ImportFileGivesUsersClassesParentsAndClassTeachers()
        {
            // These settings make the import create students and parents, each with their class
            // groups; the expected lists below depend on them.
            Properties.Settings.Default.CreateStudents = true;
            Properties.Settings.Default.CreateParents = true;
            Properties.Settings.Default.StudentsGroups = 1;
            Properties.Settings.Default.ParentsGroups = 1;
            Ui.Run(() =>
            {
                SaxSyncer syncer = TestData.Syncer("school-1.xml");
                syncer.loadFromImport();
                var users = syncer.SyncData.importUsers;

                // Dora has only a past class and Emil is archived; Klaus may not be a guardian.
                Assert.Equal(new[] { "joerg.mueller", "eva.klein", "tom.berg", "anna-maria.schulz", "anna-maria.schulz.e1", "ben.weber", "carla.vogel", "carla.vogel.e1", "finn.roth" },
                    users.Select(u => u.Login).ToArray());
                // Petra Schulz is the parent entry in this list; she gets ForeignId S1-1 and the
                // type PARENT.
                Assert.Equal("S1-1", users.Single(u => u.Name == "Petra Schulz").ForeignId);
                Assert.Equal((int)User.Types.PARENT, users.Single(u => u.Name == "Petra Schulz").Type);

                var groups = syncer.SyncData.importGroups;
                // Each class with parents is followed by its parent group; a class's login holds
                // the school year with hyphens.
                Assert.Equal(new[] { "klasse-5a-2026-2027", "eltern-klasse-5a-2026-2027", "klasse-6b-2026-2027", "eltern-klasse-6b-2026-2027", "klasse-7c-2026-2027" },
                    groups.Select(g => g.Login).ToArray());
                Group class5a = groups[0];
                // The display name keeps the year with a slash, while the login above uses
                // hyphens.
                Assert.Equal("5a (2026/2027)", class5a.Name);
                Assert.Equal("joerg.mueller", class5a.Moderator.Login);
                Assert.Equal(new[] { "anna-maria.schulz", "ben.weber" }, class5a.Members.Select(u => u.Login).ToArray());
                Assert.Equal(new[] { "anna-maria.schulz.e1" }, groups[1].Members.Select(u => u.Login).ToArray());
                // The parent group holds only the parent login and has the type EXTRA.
                Assert.Equal((int)Group.Types.EXTRA, groups[1].Type);
                // The class starting with '#' is left out and said so.
                Assert.Contains("#Förder (2026/2027) - startet mit #", syncer.ErrorLog.ToString());
                Assert.Equal(3, syncer.SyncData.orgaGroups.Count);
            });
            // The classes generated from the schema read the same file.
            saxsvs file = (saxsvs)new XmlSerializer(typeof(saxsvs)).Deserialize(new StringReader(File.ReadAllText(TestData.PathOf("school-1.xml"))));
            Assert.Equal("2026/2027", file.schuljahr);
        }

        [Fact]
        public void RenamesKeepLoginsUnique()
        {
            // Existing logins carry the domain and their ForeignIds a prefix ending in '#', while
            // imported ones have neither; the renames compare them across that difference.
            Utils.SyncData data = new Utils.SyncData();
            data.existingUsers.Add(new User() { Login = "ben.weber@x.example", ForeignId = "x#S9" });
            data.existingUsers.Add(new User() { Login = "anna.schulz@x.example", ForeignId = "x#S1" });
            data.addedUsers.Add(new User() { Login = "ben.weber", ForeignId = "S2" });
            data.addedUsers.Add(new User() { Login = "ben.weber", ForeignId = "S7" });
            data.changeUsers.Add(new User() { Login = "anna.schulz", ForeignId = "S1" });
            data.changeUsers.Add(new User() { Login = "ben.weber", ForeignId = "S8" });
            data.existingGroups.Add(new Group() { Login = "klasse-5a@x.example", ForeignId = "x#K1" });
            data.addedGroups.Add(new Group() { Login = "klasse-5a", ForeignId = "K9" });
            // The first suffix is taken by a group too.
            data.existingGroups.Add(new Group() { Login = "klasse-6b@x.example", ForeignId = "x#K2" });
            data.existingGroups.Add(new Group() { Login = "klasse-6b2@x.example", ForeignId = "x#K3" });
            data.addedGroups.Add(new Group() { Login = "klasse-6b", ForeignId = "K10" });

            // The order matters: renameChangedUsers sees the names already given to added users,
            // which is why S8 ends at ben.weber4.
            data.renameAddedUsers();
            data.renameChangedUsers();
            data.renameAddedGroups();

            // ben.weber exists on the server, so S2 becomes ben.weber2 and S7 ben.weber3.
            Assert.Equal(new[] { "ben.weber2", "ben.weber3" }, data.addedUsers.Select(u => u.Login).ToArray());
            // A user keeps the login that the server already gives it.
            Assert.Equal(new[] { "anna.schulz", "ben.weber4" }, data.changeUsers.Select(u => u.Login).ToArray());
            // klasse-5a exists, so K9 becomes klasse-5a2; for K10 both klasse-6b and klasse-6b2
            // exist, so it becomes klasse-6b3.
            Assert.Equal(new[] { "klasse-5a2", "klasse-6b3" }, data.addedGroups.Select(g => g.Login).ToArray());
        }

        [Fact]
        public void GroupRightNeedsOwnAndMemberRightsAndPassesReducedRights()
        {
            // A right counts only if it is in both rights and member_rights, and, where
            // reduced_rights is given, in that list too.
            Assert.True(Role("{rights:['admin.admin'], member_rights:['admin.admin']}").HasRight("admin", "admin"));
            Assert.False(Role("{rights:[], member_rights:['admin.admin']}").HasRight("admin", "admin"));
            Assert.False(Role("{rights:['admin.admin'], member_rights:['files.rw']}").HasRight("admin", "admin"));
            Assert.False(Role("{rights:['admin.admin'], member_rights:['admin.admin'], reduced_rights:['files.rw']}").HasRight("admin", "admin"));
            Assert.True(Role("{rights:['admin.admin'], member_rights:['admin.admin'], reduced_rights:['admin.admin']}").HasRight("admin", "admin"));
        }

        [Fact]
        public void RtfAndHtmlKeepFormattingLinksAndCharacters()
        {
            RtfHtmlConverter converter = new RtfHtmlConverter();
            // Closing tags that follow one another close in the reverse order of the opened ones.
            Assert.Equal("<b><i><sup>x</sup></i></b>y", converter.getHtmlFromRtf(@"{\rtf1 \b \i \super x\b0\i0\nosupersub y\par }"));
            // A group that ends right after its text closes its formatting.
            Assert.Equal("a<b>fett</b>b", converter.getHtmlFromRtf(@"{\rtf1 a{\b fett}b\par }"));
            // Unicode escapes of five digits, and negative ones for characters above 32767.
            Assert.Equal("\u3039x\U0001F600", converter.getHtmlFromRtf(@"{\rtf1 \u12345?x\u-10179?\u-8704?\par }"));

            // The same converter is used twice: the second result ends with just "zwei" after the
            // font size word, nothing of the first call.
            converter.getRtfFromHtml("eins");
            Assert.EndsWith(@"\fs17 zwei}" + "\r\n", converter.getRtfFromHtml("zwei"));
            // With two links the second still gets its own HYPERLINK field.
            string links = converter.getRtfFromHtml("<a href=\"https://a.example\">A</a> <a href=\"https://b.example\">B</a>");
            Assert.Contains("HYPERLINK \"https://b.example\"", links);
            // strong maps to \b and \b0, span adds nothing, s maps to \strike; the double space is
            // the control word's delimiter plus the text's own space.
            Assert.Contains(@"\b fett\b0  normal \strike weg\strike0 ", converter.getRtfFromHtml("<strong>fett</strong> <span>normal</span> <s>weg</s>"));
        }

        static Group Role(string json)
        {
            // Builds a Group straight from role JSON, as a server reply would hold it, so the
            // rights can be tested without a server.
            return new Group(JObject.Parse(json));
        }
    }
}
