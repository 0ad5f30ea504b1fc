/*
 * Holds a numeric id and a name, read from the id and name keys of a JSON object.
 */
using Newtonsoft.Json.Linq;

namespace CourseletEditor.Model
{
    public class Mapping
    {
        public int Id;
        public string Name;

        public Mapping() { }

        public Mapping(JObject json)
        {
            Id = (int)json["id"];
            Name = (string)json["name"];
        }
    }
}
