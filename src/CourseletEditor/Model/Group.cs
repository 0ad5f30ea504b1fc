/*
 * Models a group read from JSON, with its moderator and two lists of rights per module, and
 * decides whether the group grants a right. A request must pass the inherited check, then the
 * member rights, and then the reduced rights when there are any. User loads these groups and asks
 * them for rights.
 */
using CourseletEditor.Utils;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Linq;

namespace CourseletEditor.Model
{
    public class Group : Role
    {
        public User Moderator;
        public List<User> Members = new List<User>();
        public List<string> MemberRights;
        public List<string> ReducedRights;
        public List<Mapping> Mappings;

        public enum Types { CLASS = 17, EXTRA = 18 }

        public Group() { }

        public Group(JObject json) : base(json)
        {
            // The moderator is built only when the object has a login; otherwise Moderator stays
            // null.
            JObject m = (JObject)json["moderator"];
            if(m != null && m["login"] != null)
            {
                Moderator = new User(m);
            }
            JArray mr = (JArray)json["member_rights"];
            // Member rights always become a list here, even when the key is absent, so HasRight
            // can loop over it.
            MemberRights = new List<string>();
            if (mr != null)
            {
                for (int j = 0; j < mr.Count(); j++)
                {
                    MemberRights.Add((string)mr[j]);
                }
            }
            JArray rr = (JArray)json["reduced_rights"];
            // Reduced rights stay null when absent, and HasRight reads that as no reduction.
            if (rr != null)
            {
                ReducedRights = new List<string>();
                for (int j = 0; j < rr.Count(); j++)
                {
                    ReducedRights.Add((string)rr[j]);
                }
            }
        }

        public bool HasRight(string module, string right)
        {
            if (!base.HasRight(module, right))
            {
                return false;
            }

            string mr = null;
            // Takes the first entry that starts with the module name and passes on the rest of it;
            // for example, entry abcXYZ with module abc gives XYZ. When nothing matches, mr stays
            // null.
            foreach (string r in MemberRights)
            {
                if (r.StartsWith(module))
                {
                    mr = r.Substring((module.Length));
                    break;
                }
            }
            if (!Utilities.RightContainsRight(mr, right))
            {
                return false;
            }

            string rr = null;
            if (ReducedRights != null)
            {
                foreach (string r in ReducedRights)
                {
                    if (r.StartsWith(module))
                    {
                        rr = r.Substring((module.Length));
                        break;
                    }
                }
                return Utilities.RightContainsRight(rr, right);
            }
            return true;
        }
    }
}
