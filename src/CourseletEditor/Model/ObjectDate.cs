/*
 * Reads a timestamp from "date" and builds a User from the nested "user" object.
 */
using Newtonsoft.Json.Linq;

namespace CourseletEditor.Model
{
    public class ObjectDate
    {
        public long Timestamp;
        public User User;

        public ObjectDate(JObject json)
        {
            Timestamp = (long)json["date"];
            User = new User((JObject)json["user"]);
        }
    }
}
