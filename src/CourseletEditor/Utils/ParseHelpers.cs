/*
 * String extension methods that wrap text in a stream and deserialize trimmed XML or JSON into a
 * class type, with one JavaScriptSerializer shared by all JSON calls.
 */
using System.IO;
using System.Web.Script.Serialization;
using System.Xml;
using System.Xml.Serialization;

namespace CourseletEditor.Utils
{
    public static class ParseHelpers
    {
        static JavaScriptSerializer json;
        /// <summary>
        /// Created on the first JSON parse and reused for every later one.
        /// </summary>
        static JavaScriptSerializer JSON => json ?? (json = new JavaScriptSerializer());

        public static Stream ToStream(this string @this)
        {
            var stream = new MemoryStream();
            var writer = new StreamWriter(stream);
            writer.Write(@this);
            writer.Flush();
            // Rewinding lets the reader start at the first written byte.
            stream.Position = 0;
            return stream;
        }

        public static T ParseXML<T>(this string @this) where T : class
        {
            // Trimming matters because an XML declaration must be the very first thing in a
            // document.
            var reader = XmlReader.Create(ToStream(@this.Trim()), new XmlReaderSettings() { ConformanceLevel = ConformanceLevel.Document });
            // The as cast returns null instead of throwing when the result is not a T.
            return new XmlSerializer(typeof(T)).Deserialize(reader) as T;
        }

        public static T ParseJSON<T>(this string @this) where T : class
        {
            return JSON.Deserialize<T>(@this.Trim());
        }
    }
}
