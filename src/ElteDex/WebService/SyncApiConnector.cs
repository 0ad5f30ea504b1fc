/*
 * Runs each administration call as one batch round trip: a caller fills a SyncRequestFactory
 * through a callback, Send posts it with BaseApiConnector, and an analyzer callback turns the
 * response into the typed result. On failure the error text goes into the shared static
 * ErrorString, and on a first failure BaseApiConnector.RecoverSession decides whether to try once
 * more, so a call is posted at most twice. GetUsers and GetGroups page through roles with repeated
 * Send calls, while the other methods are single calls.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CourseletEditor.WebService;
using ElteDex.Model;
using Newtonsoft.Json.Linq;

namespace ElteDex.WebService
{
    /// <summary>
    /// The administration calls of the sync. Each call runs in the current session; when it
    /// fails, RecoverSession may sign in again, and then the call is sent once more.
    /// </summary>
    class SyncApiConnector
    {
        /// <summary>
        /// The error text of the last failed call.
        /// </summary>
        public static string ErrorString = "";

        /// <summary>
        /// Builds the batch anew for each try, so that a retry runs in the recovered session.
        /// </summary>
        internal static async Task<T> Send<T>(Action<SyncRequestFactory> create, Func<SyncResponseAnalyzer, T> analyze)
        {
            // Attempt 0 is the first post. The loop only goes round again after a failed first
            // attempt whose recovery returned true.
            for (int attempt = 0; ; attempt++)
            {
                SyncRequestFactory srf = new SyncRequestFactory();
                // create runs again on every attempt, so it must only add requests to the factory
                // it is given and must not rely on being called once.
                create(srf);
                SyncResponseAnalyzer sra = new SyncResponseAnalyzer(await BaseApiConnector.Post(srf.Request.ToString()));
                // analyze runs before Success is read, even when the call failed. The bool
                // overload below depends on this order: it calls Analyze and then reads Success. A
                // failed call returns whatever analyze gave, such as false or null.
                T result = analyze(sra);
                if (sra.Success)
                {
                    return result;
                }
                // Set only on failure and never cleared, so after a later success it still holds
                // the text of the last failed call.
                ErrorString = sra.errorMessage;
                if (attempt > 0 || !await BaseApiConnector.RecoverSession(sra))
                {
                    return result;
                }
            }
        }

        internal static Task<bool> Send(Action<SyncRequestFactory> create)
        {
            return Send(create, sra => { sra.Analyze(); return sra.Success; });
        }

        public static Task<JArray> GetUsers(string login, Action<int> progress)
        {
            return GetRoles(login, false, progress);
        }

        public static Task<JArray> GetGroups(string login, Action<int> progress)
        {
            return GetRoles(login, true, progress);
        }

        /// <summary>
        /// Reads page after page until an empty one; null when a page could not be read.
        /// </summary>
        static async Task<JArray> GetRoles(string login, bool groupsOnly, Action<int> progress)
        {
            JArray roles = new JArray();
            while (true)
            {
                // Users and groups are both read from the users array of the get_users result.
                JArray page = await Send(srf =>
                    {
                        // The offset is the number of roles collected so far. For example, after
                        // two pages of 50, the third request starts at 100. A retry inside Send
                        // reuses the same offset, because roles only grows after a page arrives.
                        if (groupsOnly) srf.CreateGetGroupsRequest(login, roles.Count);
                        else srf.CreateGetUsersRequest(login, roles.Count);
                    },
                    sra => sra.AnalyzeGetUsers() ? (JArray)sra.ObjectForMethod("get_users")["users"] : null);
                if (page == null)
                {
                    // A failed page drops the pages already read, so the caller gets null rather
                    // than a partial list.
                    return null;
                }
                if (page.Count == 0)
                {
                    return roles;
                }
                foreach (JToken role in page)
                {
                    roles.Add(role);
                }
                // Reports the running total after each non-empty page. progress may be null.
                progress?.Invoke(roles.Count);
            }
        }

        public static Task<List<UserMapping>> GetUserMappings(string login)
        {
            return Send(srf => srf.CreateGetMappingsRequest(login), sra => sra.AnalyzeGetMappings());
        }

        public static Task<int> AddMapping(string login, UserMapping mapping)
        {
            return Send(srf => srf.CreateAddMappingsRequest(login, mapping.Name, mapping.GroupType, mapping.SubType), sra => sra.AnalyzeAddMapping());
        }

        public static Task<bool> DeleteMapping(string login, UserMapping mapping)
        {
            return Send(srf => srf.CreateDeleteMappingsRequest(login, mapping.Id));
        }

        public static Task<bool> AddRole(string login, string userLogin, string name, string uid, string type, string password, int mapping)
        {
            return Send(srf => srf.CreateAddUserRequest(login, userLogin, name, uid, type, password, mapping));
        }

        public static Task<bool> ChangeRole(string login, string userLogin, string name, string uid, string password, string oldLogin, int mapping)
        {
            // Always sends active as true.
            return ChangeRoleActive(login, userLogin, name, uid, password, oldLogin, mapping, true);
        }

        public static Task<bool> ChangeRoleActive(string login, string userLogin, string name, string uid, string password, string oldLogin, int mapping, bool active)
        {
            return Send(srf => srf.CreateChangeUserRequest(login, userLogin, name, uid, password, oldLogin, mapping, active));
        }

        public static Task<bool> JoinUser(string userUid, string groupLogin)
        {
            return JoinUser(userUid, groupLogin, null);
        }

        public static Task<bool> JoinUser(string userUid, string groupLogin, string userLogin)
        {
            return Send(srf => srf.CreateJoinUserRequest(userUid, groupLogin, userLogin));
        }

        public static Task<bool> LeaveUser(string userUid, string groupLogin)
        {
            return Send(srf => srf.CreateLeaveUserRequest(userUid, groupLogin));
        }

        public static Task<bool> SetModerator(string moderatorLogin, string groupLogin)
        {
            return Send(srf => srf.CreateSetModeratorRequest(moderatorLogin, groupLogin));
        }

        public static Task<bool> DeleteUser(string userLogin, string schoolLogin)
        {
            return Send(srf => srf.CreateDeleteUserRequest(userLogin, schoolLogin));
        }
    }
}
