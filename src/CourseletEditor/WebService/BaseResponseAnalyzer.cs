/*
 * Parses the reply to a JSON-RPC batch and finds results by method name or by request id. It
 * copies login results into LoginData's static fields. Every Analyze method runs Analyze first.
 * Analyze sets Success, keeps the first error and updates CurrentSession from the get_information
 * reply. An unparsable or empty reply leaves Response null, so Success becomes false and every
 * lookup returns null.
 */
using CourseletEditor.Model;
using CourseletEditor.Utils;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Linq;
using System.Windows.Forms;

namespace CourseletEditor.WebService
{
    internal class BaseResponseAnalyzer
    {

        public JArray Response;
        public bool Success = false;
        public string NonceId = null;
        public string NonceKey = null;
        public string errorCode = null;
        public string errorMessage = null;

        /// <summary>
        /// The "" that a failed Post returns fails to parse here, which leaves Response null.
        /// </summary>
        public BaseResponseAnalyzer(string response)
        {
            try
            {
                Response = JArray.Parse(response);
            }
            catch (JsonReaderException)
            {
            }
        }

        public void AnalyzePasswortLogin()
        {
            Analyze();

            if (Success)
            {
                JObject login = ObjectForMethod("login");
                // The user comes from the login result's user object and the groups from its
                // member array.
                LoginData.CurrentLoginUser = new Model.User((JObject)login["user"]);
                LoginData.CurrentLoginUser.LoadGroups((JArray)login["member"]);

                JObject trust = ObjectForMethod("register_master");
                if (trust != null)
                {
                    // Present only when the batch contained register_master, meaning the login was
                    // made with createTrust.
                    LoginData.CurrentToken = (string)trust["trust"]["token"];
                }
            }
        }

        public void AnalyzeGetNonce()
        {
            Analyze();

            if (Success)
            {
                JObject nonce = ObjectForMethod("get_nonce");
                // Kept for LoginToken, which passes both values into the second request.
                NonceId = (string)nonce["nonce"]["id"];
                NonceKey = (string)nonce["nonce"]["key"];
            }
        }

        public void AnalyzeLoginWithToken()
        {
            Analyze();

            if (Success)
            {
                JObject login = ObjectForMethod("login");
                LoginData.CurrentLoginUser = new Model.User((JObject)login["user"]);
                LoginData.CurrentLoginUser.LoadGroups((JArray)login["member"]);
            }
        }

        public string AnalyzeGetFileDownloadUrl()
        {
            Analyze();
            
            // Read even when Success is false. It returns null when the result or its file is
            // missing.
            JObject file_download_url = ObjectForMethod("get_file_download_url");
            if (file_download_url != null && file_download_url["file"] != null)
            {
                return new ModelFile((JObject)file_download_url["file"]).DownloadUrl;
            }
            else
            {
                return null;
            }
        }

        public ModelFile AnalyzeGetFileUploadUrl()
        {
            Analyze();

            JObject file_upload_url = ObjectForMethod("get_file_upload_url");
            if (file_upload_url != null && file_upload_url["file"] != null)
            {
                return new ModelFile((JObject)file_upload_url["file"]);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Success stays true unless some entry's result has a return field other than "OK".
        /// Entries without a return field count as successful. Only the first failing entry's errno
        /// and error are kept, and the session id is updated only when no entry failed.
        /// </summary>
        public void Analyze()
        {
            if (Response == null)
            {
                this.Success = false;
                return;
            }

            this.Success = true;

            for (int i = 0; i < Response.Count(); i++)
            {
                // Example: a result with return "ERROR" and errno "105" sets Success false and
                // errorCode "105". RecoverSession would then try to log in again.
                if (Response[i]["result"]["return"] != null && !((string)Response[i]["result"]["return"]).Equals("OK"))
                {
                    this.Success = false;
                    this.errorCode = (string)Response[i]["result"]["errno"];
                    this.errorMessage = (string)Response[i]["result"]["error"];
                    return; // stop analysing all other results further
                }
            }

            // The reply whose id equals the get_information id that the factory sends.
            JObject session_information = ObjectForId(BaseRequestFactory.REQUEST_ID_GET_INFORMATION);

            if (session_information != null && session_information["session_id"] != null)
            {
                LoginData.CurrentSession = (string)session_information["session_id"];
            }
        }

        public JObject ObjectForMethod(string method)
        {
            if (Response == null)
            {
                return null;
            }
            for (int i = 0; i < Response.Count(); i++)
            {
                // The first entry whose result method matches is returned. The match is
                // case-sensitive.
                string current = (string)Response[i]["result"]["method"];
                if (method.Equals(current))
                {
                    return (JObject)Response[i]["result"];
                }
            }
            return null;
        }

        public JObject ObjectForId(int id)
        {
            if (Response == null)
            {
                return null;
            }
            for (int i = 0; i < Response.Count(); i++)
            {
                // Entries are matched by the numeric id the factory assigned. The first match is
                // returned.
                int current = (int)Response[i]["id"];
                if (id.Equals(current))
                {
                    return (JObject)Response[i]["result"];
                }
            }
            return null;
        }
    }
}
