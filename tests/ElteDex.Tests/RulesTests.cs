using ElteDex.Utils;
using Xunit;

namespace ElteDex.Tests
{
    public class RulesTests
    {
        [Fact]
        public void NamingSchemesFillTheirTemplates()
        {
            var syncer = new SaxSyncer();
            Properties.Settings.Default.ShortenFirstnames = false;
            Assert.Equal("anna-maria.schulz", syncer.createLogin("Anna Maria", "Schulz", NameConvention.FIRST_LAST));
            Assert.Equal("schulz.anna-maria", syncer.createLogin("Anna Maria", "Schulz", NameConvention.LAST_FIRST));
            Assert.Equal("lehrer.mueller", syncer.createLogin("Jörg", "Müller", NameConvention.TEACHER_LAST));
            Assert.Equal("j.mueller", syncer.createLogin("Jörg", "Müller", NameConvention.F_LAST));
            Assert.Equal("s-joerg.mueller", syncer.createLogin("Jörg", "Müller", NameConvention.S_FIRST_LAST));
            Assert.Equal("joerg.m", syncer.createLogin("Jörg", "Müller", NameConvention.FIRST_L));
        }
    }
}
