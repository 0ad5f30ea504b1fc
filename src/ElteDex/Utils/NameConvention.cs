namespace ElteDex.Utils
{
    /// <summary>
    /// Naming schemes for new logins. Each value is stored in the settings and is the template
    /// that SaxSyncer.createLogin fills: {first}, {last}, {f} and {l} (first letters), and [.],
    /// a dot only when both names are given.
    /// </summary>
    public static class NameConvention
    {
        public const string FIRST_LAST = "{first}[.]{last}";
        public const string LAST_FIRST = "{last}[.]{first}";
        public const string TEACHER_LAST = "lehrer.{last}";
        public const string F_LAST = "{f}[.]{last}";
        public const string STUDENT_LAST = "schueler.{last}";
        public const string S_FIRST_LAST = "s-{first}[.]{last}";
        public const string S_LAST_FIRST = "s-{last}[.]{first}";
        public const string FIRST_L = "{first}[.]{l}";
    }
}
