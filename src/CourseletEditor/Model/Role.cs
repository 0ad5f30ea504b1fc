/*
 * Holds one platform role read from a JSON object, turns its numeric type into a German label, and
 * answers right checks by handing the text after the module prefix to
 * Utilities.RightContainsRight.
 */
using CourseletEditor.Utils;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace CourseletEditor.Model
{
    /// <summary>
    /// A role on the platform: a user, an institution, a class or a group.
    /// </summary>
    public class Role
    {
        public string Login;
        public string Name;
        public string ForeignId;
        public int Type;
        public int Flag;
        public bool Enabled = true;
        public int Mapping;
        public string Password;
        public bool LoginUnchanged;
        public List<string> Rights = new List<string>();

        public Role() { }

        public Role(JObject json)
        {
            Login = (string)json["login"];
            Name = (string)json["name_hr"];
            ForeignId = (string)json["uid"];
            // Type, Enabled and Mapping are set only when their key is present, because casting a
            // missing token to a value type would fail. When the key is absent they keep 0, true
            // and 0.
            if (json["type"] != null) Type = (int)json["type"];
            if (json["is_enabled"] != null) Enabled = (bool)json["is_enabled"];
            if (json["mapping1"] != null) Mapping = (int)json["mapping1"];
            JArray rights = (JArray)json["rights"];
            if (rights != null)
            {
                foreach (JToken r in rights)
                {
                    Rights.Add((string)r);
                }
            }
        }

        public string TypeString()
        {
            switch (Type)
            {
                case (int)User.Types.TEACHER: return "Lehrer";
                case (int)User.Types.STUDENT: return "Schüler";
                case (int)User.Types.PARENT: return "Sorgeberechtigter";
                case 16: return "Institution";
                case (int)Group.Types.CLASS: return "Klasse";
                case (int)Group.Types.EXTRA: return "Gruppe";
                default: return "Benutzer";
            }
        }

        /// <summary>
        /// The first own right of the module decides, as in Group.HasRight.
        /// </summary>
        public bool HasRight(string module, string right)
        {
            // Example: with Rights ["admin.admin"], HasRight("admin", "admin") finds an entry
            // starting with "admin". The remaining ".admin" splits into "" and "admin", so the
            // result is true. Later entries are never checked.
            foreach (string r in Rights)
            {
                if (r.StartsWith(module))
                {
                    return Utilities.RightContainsRight(r.Substring(module.Length), right);
                }
            }
            return false;
        }
    }
}
