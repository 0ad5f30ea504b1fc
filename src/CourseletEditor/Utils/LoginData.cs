/*
 * Keeps the signed-in user, session id, password and token in static fields that the web service
 * code reads and writes, and keeps a history of past logins in the application settings. The
 * history is a JSON array of user objects. It is encrypted with Windows DPAPI for the current
 * Windows user and Base64-encoded before it is stored. GetHistory decodes it. AddHistory and
 * RemoveHistory load the list, change it, write the whole array back and save the settings. A
 * history that cannot be decrypted or parsed comes back as an empty list instead of an exception.
 */
using CourseletEditor.Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

namespace CourseletEditor.Utils
{
    internal class LoginData
    {

        public static User CurrentLoginUser = null;

        public static string CurrentUser = "";
        public static string CurrentSession = "";
        public static string CurrentPassword = "";
        public static string CurrentToken = null;

        /// <summary>
        /// A null setting gives an empty list. If Unprotect fails it returns an empty string,
        /// JArray.Parse then throws and the exception is caught, so a corrupt or foreign-user
        /// history also gives an empty list.
        /// </summary>
        public static List<User> GetHistory()
        {
            List<User> list = new List<User>();
            if (PropertiesHelper.getSettings().LoginHistory != null)
            {
                try
                {
                    JArray jarray = JArray.Parse(
                            Unprotect(PropertiesHelper.getSettings().LoginHistory)
                        );
                    foreach (JObject jobject in jarray)
                    {
                        // Entries without a login are skipped, and an entry without a token gets a
                        // null token.
                        if (jobject["login"] != null)
                        {
                            list.Add(new User((string)jobject["login"], (string)jobject["token"]));
                        }
                    }
                }
                catch (JsonReaderException)
                {

                }
                catch (JsonException)
                {

                }
            }
            return list;
        }

        /// <summary>
        /// Moves the user to the end of the list with the new token. For example, history [a, b]
        /// with AddHistory("a", t) becomes [b, a(t)], so the most recent login is always last. The
        /// login match uses case-sensitive Equals.
        /// </summary>
        public static void AddHistory(string username, string token)
        {
            List<User> history = GetHistory();
            foreach (User user in history)
            {
                if (user.Login.Equals(username))
                {
                    // The break is required because removing from a list during foreach would
                    // throw on the next iteration, so only the first matching entry is removed.
                    history.Remove(user);
                    break;
                }
            }
            history.Add(new User(username, token));

            JArray jarray = new JArray();
            foreach (User user in history)
            {
                jarray.Add(user.ToJObject());
            }

            PropertiesHelper.getSettings().LoginHistory = Protect(jarray.ToString());
            PropertiesHelper.getSettings().Save();
        }

        /// <summary>
        /// An unknown username still rewrites and saves the unchanged list.
        /// </summary>
        public static void RemoveHistory(string username)
        {
            List<User> history = GetHistory();
            foreach (User user in history)
            {
                if (user.Login.Equals(username))
                {
                    history.Remove(user);
                    break;
                }
            }

            JArray jarray = new JArray();
            foreach (User user in history)
            {
                jarray.Add(user.ToJObject());
            }

            PropertiesHelper.getSettings().LoginHistory = Protect(jarray.ToString());
            PropertiesHelper.getSettings().Save();
        }

        /// <summary>
        /// Passed as the optional entropy to both Protect and Unprotect, so data protected with it
        /// can only be unprotected with the same array.
        /// </summary>
        private static byte[] s_aditionalEntropy = { 0, 0, 0, 0, 0 };

        /// <summary>
        /// Encodes as ASCII, so any non-ASCII character is stored as '?'. The encrypted bytes are
        /// then Base64-encoded so they fit in a string setting.
        /// </summary>
        public static string Protect(string original)
        {
            return Convert.ToBase64String(Protect(Encoding.ASCII.GetBytes(original)));
        }

        /// <summary>
        /// Reverses Protect. Returns an empty string when the input is not valid Base64 or
        /// decryption fails.
        /// </summary>
        public static string Unprotect(string original)
        {
            try
            {
                byte[] byteArray = Convert.FromBase64String(original);
                byteArray = Unprotect(byteArray);
                if (byteArray != null)
                {
                    return Encoding.ASCII.GetString(byteArray);
                }
            }
            catch (FormatException)
            {

            }
            return "";
        }

        public static byte[] Protect(byte[] data)
        {
            try
            {
                // Encrypt the data using DataProtectionScope.CurrentUser. The result can be decrypted
                //  only by the same current user.
                return ProtectedData.Protect(data, s_aditionalEntropy, DataProtectionScope.CurrentUser);
            }
            catch (CryptographicException)
            {
                return null;
            }
        }

        /// <summary>
        /// Fails for data encrypted by another Windows user or altered data. In that case it writes
        /// the message to the console and returns null.
        /// </summary>
        public static byte[] Unprotect(byte[] data)
        {
            try
            {
                //Decrypt the data using DataProtectionScope.CurrentUser.
                return ProtectedData.Unprotect(data, s_aditionalEntropy, DataProtectionScope.CurrentUser);
            }
            catch (CryptographicException e)
            {
                Console.Write(e.Message);
                return null;
            }
        }
    }
}
