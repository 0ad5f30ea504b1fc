using System.Globalization;
using System.Linq;
using System.Text;

namespace CourseletEditor.Utils
{
    public static class Utilities
    {
        /// <summary>
        /// rights is what follows the module in an entry such as "admin.admin" (".admin"); null
        /// means no right.
        /// </summary>
        public static bool RightContainsRight(string rights, string right)
        {
            return rights != null && rights.Split('.', ',', '|', ' ').Contains(right);
        }

        /// <summary>
        /// Turns a text into characters allowed in an e-mail local part: umlauts and ß are
        /// written out, other accents dropped, spaces become "-", anything else is left out.
        /// </summary>
        public static string emailString(string text)
        {
            if (text == null)
            {
                return "";
            }
            text = text.Replace("ä", "ae").Replace("ö", "oe").Replace("ü", "ue").Replace("ß", "ss")
                .Replace("Ä", "Ae").Replace("Ö", "Oe").Replace("Ü", "Ue");
            StringBuilder sb = new StringBuilder();
            foreach (char c in text.Trim().Normalize(NormalizationForm.FormD))
            {
                if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || c == '.' || c == '-' || c == '_')
                {
                    sb.Append(c);
                }
                else if (c == ' ')
                {
                    sb.Append('-');
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// A login may not start or end with "." or "-", nor hold two of them in a row.
        /// </summary>
        public static string createUsername(string text)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in text)
            {
                bool separator = c == '.' || c == '-';
                if (separator && (sb.Length == 0 || sb[sb.Length - 1] == '.' || sb[sb.Length - 1] == '-'))
                {
                    continue;
                }
                sb.Append(c);
            }
            return sb.ToString().TrimEnd('.', '-');
        }

        /// <summary>
        /// The login part of a group from its name, for example "Lehrer Team" gives "lehrer-team".
        /// </summary>
        public static string loginPartFromName(string name)
        {
            return createUsername(emailString(name.ToLower(CultureInfo.InvariantCulture)));
        }
    }
}
