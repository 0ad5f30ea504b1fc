/*
 * Sends all calls to a web service and turns failures into empty strings or false instead of
 * exceptions. A login first resolves the user's server through a form post to a lookup service and
 * stores it in ServerUrl. JSON-RPC batches built by BaseRequestFactory are then posted there, and
 * BaseResponseAnalyzer reads the replies, which also updates the session and user in LoginData.
 * The file URL calls recover from a lost session by logging in again with the stored credentials
 * and then repeating themselves. Every call shows the wait cursor while it runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using CourseletEditor.Utils;

namespace CourseletEditor.WebService
{
    class BaseApiConnector
    {
        /// <summary>
        /// When false, RecoverSession shows no message boxes.
        /// </summary>
        public static bool DisplayErrors = true;

        /// <summary>
        /// Error numbers that mean the session is missing or invalid. Only these start an automatic
        /// re-login in RecoverSession.
        /// </summary>
        public static string[] notLoggedIn = new string[] {
            "100", //Login Authenfication
            "101", //Session undefined
            "104", //Session start
            "105", //Session lost
            "106", //Session expired
        };

        /** API URL : Begin */
        public static string ServerUrl = null;
        /// <summary>
        /// Login name that ServerUrl was last resolved for. GetResponsibleHost uses it as the cache
        /// key.
        /// </summary>
        public static string ServerUrlLoginName = null;

        /// <summary>
        /// Address of the lookup service, read from the responsible_host_url app setting with a
        /// built-in fallback.
        /// </summary>
        public static string GetResponsibleHostUrl = System.Configuration.ConfigurationManager.AppSettings["responsible_host_url"] ?? "https://hosts.example/service/get_responsible_host.php";

        /// <summary>
        /// Cached when the same user asks again and a URL is set. The name is stored before the
        /// lookup, so the cache key changes even if the lookup fails. The result reports only
        /// whether ServerUrl is non-null afterwards.
        /// </summary>
        public static async Task<bool> GetResponsibleHost(string username)
        {
            // cache existing value if this is the same user
            if (username != null && username.Equals(ServerUrlLoginName) && ServerUrl != null)
            {
                return true;
            }
            ServerUrlLoginName = username;
            var result = await Post(
                new Dictionary<string, string>
                {
                    { "login", username },
                }
            );
            // only simple xml parsing of return required
            int startNodeStartIndex = result.IndexOf("<host>");
            // Example: for "<host>srv1</host>" the start index is 0 and the end index is 10. The
            // substring starts at 0+6 (the length of "<host>") and has length 10-0-6 = 4, giving
            // "srv1". That value is wrapped with the https scheme and the jsonrpc.php path. A
            // failed Post returns "", so both indexes are -1 and ServerUrl is left unchanged.
            int endNodeStartIndex = result.IndexOf("</host>");
            if (startNodeStartIndex >= 0 && endNodeStartIndex > 0 && endNodeStartIndex > startNodeStartIndex)
            {
                ServerUrl = "https://" + result.Substring( startNodeStartIndex + 6, endNodeStartIndex - startNodeStartIndex - 6 ) + "/jsonrpc.php";
            }
            // result will be true if URL was set correctly before
            return (ServerUrl != null);
        }

        /** API URL : End */


        /** Login APIs : Begin */

        public static async Task<bool> RecoverLogin()
        {
            // Uses the stored token when there is one, otherwise the stored password. createTrust
            // is false, so a recovery never registers a new trust.
            bool result = false;
            if (LoginData.CurrentToken != null && LoginData.CurrentToken.Length > 0)
            {
                result = await LoginToken(LoginData.CurrentUser, LoginData.CurrentToken);
            }
            else
            {
                result = await LoginPassword(LoginData.CurrentUser, LoginData.CurrentPassword, false);
            }
            return result;
        }

        public static async Task<bool> Logout()
        {
            // Without a resolved server, no session can have been opened.
            if (ServerUrl == null)
            {
                return true; // nothing todo, but done
            }
            BaseRequestFactory brf = new BaseRequestFactory();
            brf.CreateLogoutRequest();
            string response = await Post(brf.Request.ToString());
            BaseResponseAnalyzer bra = new BaseResponseAnalyzer(response);
            bra.Analyze();
            return bra.Success;
        }

        /// <summary>
        /// Returns whether the caller may retry. For the error numbers in notLoggedIn it logs in
        /// again and shows the error only if that fails. Any other error, including a null
        /// errorCode from an unreadable reply, shows the message and returns false.
        /// </summary>
        public static async Task<bool> RecoverSession(BaseResponseAnalyzer analyzer)
        {
            // only in defined cases try to recover the lost session by user, password
            if (analyzer.errorCode != null && notLoggedIn.Contains(analyzer.errorCode))
            {
                bool reLogin = await RecoverLogin();
                if (!reLogin)
                {
                    if (DisplayErrors)
                    {
                        MessageBox.Show(analyzer.errorMessage, "Fehler", MessageBoxButtons.OK);
                    }
                }
                return reLogin;
            }
            else
            {
                if (DisplayErrors)
                {
                    MessageBox.Show(analyzer.errorMessage, "Fehler", MessageBoxButtons.OK);
                }
                return false;
            }
        }


        /// <summary>
        /// One batch logs in, optionally registers this machine as trusted, sets focus, and fetches
        /// state and information. On success the analyzer fills CurrentLoginUser and, if a trust
        /// was created, CurrentToken.
        /// </summary>
        public static async Task<bool> LoginPassword(string username, string password, bool createTrust)
        {
            if (await GetResponsibleHost(username))
            {
                BaseRequestFactory brf = new BaseRequestFactory();
                brf.CreateLoginPasswordRequest(username, password, createTrust);
                string response = await Post(brf.Request.ToString());
                BaseResponseAnalyzer bra = new BaseResponseAnalyzer(response);
                bra.AnalyzePasswortLogin();

                return bra.Success;
            }
            return false;
        }

        /// <summary>
        /// Takes two round trips. The first fetches a nonce. The second logs in with a hash built
        /// from the nonce key and the token, so the token itself is not sent.
        /// </summary>
        public static async Task<bool> LoginToken(string username, string token)
        {
            if (await GetResponsibleHost(username))
            {
                BaseRequestFactory brf_gn = new BaseRequestFactory();
                brf_gn.CreateGetNonceRequest();
                string response_gn = await Post(brf_gn.Request.ToString());
                BaseResponseAnalyzer bra_gn = new BaseResponseAnalyzer(response_gn);
                bra_gn.AnalyzeGetNonce();
                if (bra_gn.Success)
                {
                    BaseRequestFactory brf = new BaseRequestFactory();
                    brf.CreateLoginTokenRequest(username, token, bra_gn.NonceId, bra_gn.NonceKey);
                    string response = await Post(brf.Request.ToString());
                    BaseResponseAnalyzer bra = new BaseResponseAnalyzer(response);
                    bra.AnalyzeLoginWithToken();

                    return bra.Success;
                }
                else
                {
                    // Always false here, because the nonce request failed.
                    return bra_gn.Success;
                }
            }
            return false;
        }

        /** Login APIs : End */


        /** Session File APIs : Begin */

        public static async Task<string> GetSessionFileDownloadUrl(string id)
        {
            // The request includes CurrentSession. If it fails and RecoverSession re-logs in, the
            // method calls itself, so the request is rebuilt with the new session id stored by
            // that login. Returns null when no URL is found.
            BaseRequestFactory brf = new BaseRequestFactory();
            brf.CreateGetSessionFileDownloadUrlRequest(id);
            string response = await Post(brf.Request.ToString());
            BaseResponseAnalyzer bra = new BaseResponseAnalyzer(response);
            string url = bra.AnalyzeGetFileDownloadUrl();
            if (!bra.Success)
            {
                if (await RecoverSession(bra))
                {
                    return await GetSessionFileDownloadUrl(id);
                }
            }
            return url;
        }

        public static async Task<Model.ModelFile> GetSessionFileUploadUrl(string name)
        {
            BaseRequestFactory brf = new BaseRequestFactory();
            brf.CreateGetSessionFileUploadUrlRequest(name);
            string response = await Post(brf.Request.ToString());
            BaseResponseAnalyzer bra = new BaseResponseAnalyzer(response);
            Model.ModelFile file = bra.AnalyzeGetFileUploadUrl();
            if (!bra.Success)
            {
                // Same retry as the download case: the request is rebuilt after a successful
                // re-login.
                if (await RecoverSession(bra))
                {
                    return await GetSessionFileUploadUrl(name);
                }
            }
            return file;
        }

        /** Session File APIs : End */


        /** Basic Methods : Begin */

        /*
         * Post JSON request and return response
         */
        public static async Task<string> Post(string json)
        {
            //display just hour glass to the user
            Cursor.Current = Cursors.WaitCursor;
            // Posts to ServerUrl. Any exception, including one from a null ServerUrl, returns "",
            // which BaseResponseAnalyzer treats as an unparsable reply. The cursor is reset on
            // both paths.
            using (var client = new HttpClient())
            {
                var content = new StringContent(json, Encoding.UTF8, "application/json");
                try
                {
                    // PostAsync does not throw on an error HTTP status, so the body is returned
                    // whatever the status code.
                    var response = await client.PostAsync(ServerUrl, content);
                    var responseString = await response.Content.ReadAsStringAsync();
                    Cursor.Current = Cursors.Default;
                    return responseString;
                }
                catch (System.Exception)
                {
                    Cursor.Current = Cursors.Default;
                    return "";
                }
            }
        }

        /*
         * Post HTML request and return response
         */
        public static async Task<string> Post(Dictionary<string, string> values)
        {
            //display just hour glass to the user
            Cursor.Current = Cursors.WaitCursor;
            // Form-encoded post to the lookup service, not ServerUrl. It also returns "" on any
            // exception.
            using (var client = new HttpClient())
            {
                var content = new FormUrlEncodedContent(values);
                try
                {
                    var response = await client.PostAsync(GetResponsibleHostUrl, content);
                    var responseString = await response.Content.ReadAsStringAsync();
                    Cursor.Current = Cursors.Default;
                    return responseString;
                }
                catch (System.Exception)
                {
                    Cursor.Current = Cursors.Default;
                    return "";
                }
            }
        }

        /*
         * Download file : from server to localhost
         */
        public static async Task<bool> DownloadFile(string from, string to)
        {
            // The Uri is built outside the try, so a malformed source address throws to the
            // caller. A download failure only returns false.
            using (var client = new System.Net.WebClient())
            {
                var webLoc = new Uri(from);
                try
                {
                    Cursor.Current = Cursors.WaitCursor;
                    await client.DownloadFileTaskAsync(webLoc, to);
                    Cursor.Current = Cursors.Default;
                    return true;
                }
                catch (System.Exception)
                {
                    Cursor.Current = Cursors.Default;
                    return false;
                }
            }
        }

        /*
         * Upload file : from localhost to server
         */
        public static async Task<bool> UploadFile(string from, string to)
        {
            // Sends the local file with HTTP PUT to the given URL, typically one from
            // GetSessionFileUploadUrl. Returns false on any exception.
            using (var client = new System.Net.WebClient())
            {
                var webLoc = new Uri(to);
                try
                {
                    Cursor.Current = Cursors.WaitCursor;
                    await client.UploadFileTaskAsync(webLoc, "PUT", from);
                    Cursor.Current = Cursors.Default;
                    return true;
                }
                catch (System.Exception)
                {
                    Cursor.Current = Cursors.Default;
                    return false;
                }
            }
        }


        /** Basic Methods : End */

    }
}
