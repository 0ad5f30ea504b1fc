using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace ElteDex.WebService
{
    class FileApiConnector
    {
        /// <summary>
        /// Moves an uploaded session file into the file storage of the given user; folder null
        /// means the top folder.
        /// </summary>
        public static Task<bool> ImportSessionFile(string login, string folder, string fileId, string description)
        {
            return SyncApiConnector.Send(srf =>
            {
                srf.AddSetSessionRequest(CourseletEditor.Utils.LoginData.CurrentSession);
                srf.AddSetFocusRequest("files", login);
                JObject param = new JObject();
                param.Add("id", fileId);
                if (folder != null)
                {
                    param.Add("folder_id", folder);
                }
                param.Add("description", description);
                srf.Add(new JObject() { { "method", "import_session_file" }, { "params", param } });
                srf.AddGetInformationRequest();
            });
        }
    }
}
