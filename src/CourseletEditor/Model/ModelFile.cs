/*
 * Builds a file record from a JSON object. The id and name are always read; size, upload URL and
 * download URL are set only when their keys are present, and otherwise keep 0 or null.
 */
using Newtonsoft.Json.Linq;

namespace CourseletEditor.Model
{
    class ModelFile
    {
        public string Id;
        public string Name;
        public long Filesize;
        public string DownloadUrl;
        public string UploadUrl;

        public ModelFile(JObject json)
        {
            Id = (string)json["id"];
            Name = (string)json["name"];
            if (json["size"] != null) Filesize = (long)json["size"];
            if (json["upload_url"] != null) UploadUrl = (string)json["upload_url"];
            if (json["download_url"] != null) DownloadUrl = (string)json["download_url"];
        }
    }
}
