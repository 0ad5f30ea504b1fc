/*
 * Builds one JSON-RPC 2.0 batch as a JArray that BaseApiConnector posts in a single request. Each
 * Add method appends one call. The Create methods append fixed sequences, and most of them start
 * with set_session from LoginData.CurrentSession and end with get_information. Calls are numbered
 * from a per-instance counter, except get_information, which always gets id 999.
 * BaseResponseAnalyzer finds that reply by this id to read the session id.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Configuration;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

namespace CourseletEditor.WebService
{
    class BaseRequestFactory
    {
        /// <summary>
        /// Serialized with ToString by the connector as the request body.
        /// </summary>
        public JArray Request = new JArray();
        /// <summary>
        /// Last id handed out. It starts at 0, so the first counted call gets id 1.
        /// </summary>
        private int counter = 0;

        /// <summary>
        /// Fixed id for get_information. BaseResponseAnalyzer.Analyze looks it up with ObjectForId,
        /// so both sides must use this same field.
        /// </summary>
        public static int REQUEST_ID_GET_INFORMATION = 999;

        public void Add(JObject request)
        {
            counter++;
            request.Add("jsonrpc", "2.0");
            request.Add("id", counter);
            Request.Add(request);
        }

        /// <summary>
        /// Does not advance counter, so an explicit id can repeat one already used.
        /// </summary>
        public void Add(JObject request, int id)
        {

            request.Add("jsonrpc", "2.0");
            request.Add("id", id);
            Request.Add(request);
        }

        /// <summary>
        /// Example with createTrust true: login gets id 1, set_focus trusts 2, register_master 3,
        /// set_focus courselets 4, get_state 5 and get_information 999. Without the trust calls,
        /// set_focus courselets is 2 and get_state is 3.
        /// </summary>
        public void CreateLoginPasswordRequest(string username, string password, bool createTrust)
        {
            AddLoginRequest(username, password);
            if (createTrust)
            {
                AddSetFocusRequest("trusts");
                AddRegisterMasterRequest();
            }
            AddSetFocusRequest("courselets", username);
            AddGetStateRequest();
            AddGetInformationRequest();
        }

        public void CreateGetNonceRequest()
        {
            AddGetNonceRequest();
            AddGetInformationRequest();
        }

        /// <summary>
        /// Uses the stored session id so the logout applies to that session.
        /// </summary>
        public void CreateLogoutRequest()
        {
            AddSetSessionRequest(Utils.LoginData.CurrentSession);
            AddLogoutRequest();
        }

        public void CreateLoginTokenRequest(string username, string token, string nonceId, string nonceKey)
        {
            AddLoginTokenRequest(username, token, nonceId, nonceKey);
            AddSetFocusRequest("courselets", username);
            AddGetStateRequest();
            AddGetInformationRequest();
        }

        public void CreateGetSessionFileDownloadUrlRequest(string id)
        {
            AddSetSessionRequest(Utils.LoginData.CurrentSession);
            AddSetFocusRequest("session_files");
            AddGetFileDownloadUrl(id);
            AddGetInformationRequest();
        }

        public void CreateGetSessionFileUploadUrlRequest(string name)
        {
            AddSetSessionRequest(Utils.LoginData.CurrentSession);
            AddSetFocusRequest("session_files");
            AddGetFileUploadUrl(name);
            AddGetInformationRequest();
        }

        public void AddGetInformationRequest()
        {
            JObject request = new JObject();
            request.Add("method", "get_information");
            JObject parameter = new JObject();
            request.Add("params", parameter);
            Add(request, REQUEST_ID_GET_INFORMATION);
        }

        public void AddLoginRequest(string username, string password)
        {
            JObject request = new JObject();
            request.Add("method", "login");
            JObject parameter = new JObject();
            parameter.Add("login", username);
            parameter.Add("password", password);
            parameter.Add("is_hidden", 1);
            parameter.Add("is_online", 0);
            request.Add("params", parameter);
            Add(request);
        }

        /// <summary>
        /// The login sends a salt and hash instead of the token. The hash is the lowercase hex
        /// SHA-512 of nonceKey + salt + token, and the nonce id lets the server pair it with the
        /// key.
        /// </summary>
        public void AddLoginTokenRequest(string username, string token, string nonceId, string nonceKey)
        {
            JObject request = new JObject();
            request.Add("method", "login");
            // generate salt
            RNGCryptoServiceProvider provider = new RNGCryptoServiceProvider();
            var random = new Random();
            // Random.Next has an exclusive upper bound, so the salt is 8 to 12 characters long.
            var length = random.Next(8, 13);
            // Each of the length copies of the 62-character alphabet gives one character, picked
            // by NextSecureIndex.
            string salt = new string(Enumerable.Repeat("0123456789qwertyuiopasdfghjklzxcvbnmABCDEFGHIJKLMNOPQRSTUVWXYZ", length)
                .Select(s => s[NextSecureIndex(provider, s.Length)]).ToArray());
            // generate hash
            string saltyKey = nonceKey + salt + token;
            byte[] hashArray = SHA512.Create().ComputeHash(Encoding.UTF8.GetBytes(saltyKey));
            var sb = new StringBuilder();
            for (int i = 0; i < hashArray.Length; i++)
            {
                sb.Append(hashArray[i].ToString("X2"));
            }
            // X2 gives two uppercase hex digits per byte. The 64 SHA-512 bytes become 128
            // characters, which ToLower turns into lowercase.
            string hash = sb.ToString().ToLower();
            // build request
            var parameter = new JObject();
            parameter.Add("login", username);
            parameter.Add("salt", salt);
            parameter.Add("algorithm", "sha512");
            parameter.Add("application", ConfigurationManager.AppSettings["api_remote_application"]);
            parameter.Add("hash", hash);
            parameter.Add("nonce_id", nonceId);
            parameter.Add("is_hidden", 1);
            parameter.Add("is_online", 0);
            request.Add("params", parameter);
            Add(request);
        }

        /// <summary>
        /// Reads 4 random bytes as an unsigned int and takes the remainder by max, giving 0 to
        /// max-1. With max 62, for example, the index is 0 to 61.
        /// </summary>
        private static int NextSecureIndex(RNGCryptoServiceProvider provider, int max)
        {
            byte[] buffer = new byte[4];
            provider.GetBytes(buffer);
            return (int)(BitConverter.ToUInt32(buffer, 0) % (uint)max);
        }

        public void AddSetFocusRequest(string focus)
        {
            AddSetFocusRequest(focus, null);
        }

        /// <summary>
        /// login is only added when it is non-null. The one-argument overload always omits it.
        /// </summary>
        public void AddSetFocusRequest(string focus, string login)
        {
            JObject request = new JObject();
            request.Add("method", "set_focus");
            JObject parameter = new JObject();
            parameter.Add("object", focus);
            if (login != null)
            {
                parameter.Add("login", login);
            }
            request.Add("params", parameter);
            Add(request);
        }

        public void AddSetSessionRequest(string sessionId)
        {
            JObject request = new JObject();
            request.Add("method", "set_session");
            JObject parameter = new JObject();
            parameter.Add("session_id", sessionId);
            request.Add("params", parameter);
            Add(request);
        }

        /// <summary>
        /// Identifies this installation to the server by the configured application, the product
        /// name and user@machine. A successful reply carries the trust token that
        /// AnalyzePasswortLogin stores.
        /// </summary>
        public void AddRegisterMasterRequest()
        {
            JObject request = new JObject();
            request.Add("method", "register_master");
            JObject parameter = new JObject();
            parameter.Add("remote_application", ConfigurationManager.AppSettings["api_remote_application"]);
            parameter.Add("remote_title", Application.ProductName);
            parameter.Add("remote_ident", Environment.UserName + "@" + Environment.MachineName);
            request.Add("params", parameter);
            Add(request);
        }

        public void AddGetNonceRequest()
        {
            JObject request = new JObject();
            request.Add("method", "get_nonce");
            JObject parameter = new JObject();
            request.Add("params", parameter);
            Add(request);
        }

        public void AddGetStateRequest()
        {
            JObject request = new JObject();
            request.Add("method", "get_state");
            JObject parameter = new JObject();
            request.Add("params", parameter);
            Add(request);
        }

        public void AddGetConfigurationRequest()
        {
            JObject request = new JObject();
            request.Add("method", "get_configuration");
            JObject parameter = new JObject();
            request.Add("params", parameter);
            Add(request);
        }

        public void AddGetFileDownloadUrl(string id)
        {
            JObject request = new JObject();
            request.Add("method", "get_file_download_url");
            JObject parameter = new JObject();
            parameter.Add("id", id);
            request.Add("params", parameter);
            Add(request);
        }

        public void AddGetFileUploadUrl(string name)
        {
            JObject request = new JObject();
            request.Add("method", "get_file_upload_url");
            JObject parameter = new JObject();
            parameter.Add("name", name);
            request.Add("params", parameter);
            Add(request);
        }

        public void AddLogoutRequest()
        {
            JObject request = new JObject();
            request.Add("method", "logout");
            JObject parameter = new JObject();
            request.Add("params", parameter);
            Add(request);
        }

    }
}
