/*
 * Holds a named group mapping, either created locally with inUse set or read from a JSON object
 * carrying id, name, type and sub_type.
 */
using Newtonsoft.Json.Linq;

namespace ElteDex.Model
{
    public class UserMapping
    {
        public int Id;
        public string Name;
        public string GroupType;
        public int SubType = 1;
        public bool inUse;

        public UserMapping(string name, string groupType)
        {
            this.Name = name;
            this.GroupType = groupType;
            this.inUse = true;
        }

        /// <summary>
        /// Leaves inUse false, and SubType takes the JSON value instead of the default 1.
        /// </summary>
        public UserMapping(JObject json)
        {
            Id = (int)json["id"];
            Name = (string)json["name"];
            GroupType = (string)json["type"];
            SubType = (int)json["sub_type"];
        }
    }
}
