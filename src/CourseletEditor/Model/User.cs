/*
 * Models a user read from JSON, with an optional base user and the groups the user belongs to, and
 * checks rights per group. LoadGroups fills Groups sorted by name, with an entry for the user's
 * own login placed first. HasRightInGroup and GetLoginForRight then search that list by login.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CourseletEditor.Model
{
    public class User : Role
    {
        public User BaseUser;
        public List<Group> Groups = new List<Group>();
        public List<User> Sorgeberechtigte = new List<User>();
        public string Token;
        public bool isModerator = false;

        public enum Types { TEACHER = 1, STUDENT = 2, PARENT = 3 }

        public User() { }

        public User(string login, string token)
        {
            Login = login;
            Token = token;
        }

        public JObject ToJObject()
        {
            // Writes only the login and token, not the name or groups.
            return new JObject() { { "login", Login }, { "token", Token } };
        }

        public User(JObject json) : base(json)
        {
            if(json["base_user"] != null)
            {
                BaseUser = new User((JObject)json["base_user"]);
            }

            Groups = new List<Group>();
            
            if (json["member"] != null)
            {
                LoadGroups((JArray)json["member"]);
            }
        }

        public void LoadGroups(JArray groups)
        {
            Groups = new List<Group>();
            // The user's own entry carries only the login and name, so it has no member rights. It
            // is inserted after sorting, so it always stays at index 0.
            Group u = new Group() { Login = Login, Name = Name };

            if (groups != null)
            {
                for (int j = 0; j < groups.Count(); j++)
                {
                    Groups.Add(new Group((JObject)groups[j]));
                }
            }

            Groups = Groups.OrderBy(o => o.Name).ToList();
            Groups.Insert(0, u);
        }

        public bool HasRightInGroup(string group, string module, string right)
        {
            // A request for the user's own login is checked against the user's inherited rights,
            // not the group list.
            if(group.Equals(Login))
            {
                return HasRight(module, right);
            }
            foreach(Group g in Groups)
            {
                if(group.Equals(g.Login))
                {
                    return g.HasRight(module, right);
                }
            }
            return false;
        }

        public string GetLoginForRight(string module, string right)
        {
            foreach (Group g in Groups)
            {
                // Skips the user's own entry and returns the first other group, in name order,
                // that grants the right; returns null when none does.
                if (!g.Login.Equals(Login) && g.HasRight(module, right))
                {
                    return g.Login;
                }
            }
            return null;
        }
    }
}
