/*
 * Builds batched JSON requests for an administration web service that manages users, groups and
 * user mappings. Each public Create… method makes the same four calls in a fixed order: a session
 * call with the current login session, a focus call on "administration" for the given account, one
 * call for the operation itself, and a get-information call. The Add… methods for each operation
 * build a JObject of the form {"method": name, "params": {...}} and pass it to the inherited Add.
 * They leave optional parameters out rather than sending placeholder values.
 */
using Newtonsoft.Json.Linq;

namespace ElteDex.WebService
{
    class SyncRequestFactory : CourseletEditor.WebService.BaseRequestFactory
    {
        public SyncRequestFactory()
        {
        }

        /// <summary>
        /// Passing -1 as the type keeps the type filter out of get_users. The offset is passed on,
        /// and AddGetUsersRequest drops it when it is not positive.
        /// </summary>
        public void CreateGetUsersRequest(string login, int offset)
        {
            AddSetSessionRequest(CourseletEditor.Utils.LoginData.CurrentSession);
            AddSetFocusRequest("administration", login);
            AddGetUsersRequest(offset, -1);
            AddGetInformationRequest();
        }

        public void CreateGetGroupsRequest(string login, int offset)
        {
            AddSetSessionRequest(CourseletEditor.Utils.LoginData.CurrentSession);
            AddSetFocusRequest("administration", login);
            // Same listing as CreateGetUsersRequest, but filtered to groups.
            AddGetUsersRequest(offset, (int)CourseletEditor.Model.Group.Types.EXTRA);
            AddGetInformationRequest();
        }

        

        public void CreateGetMappingsRequest(string login)
        {
            AddSetSessionRequest(CourseletEditor.Utils.LoginData.CurrentSession);
            AddSetFocusRequest("administration", login);
            AddGetMappingsRequest();
            AddGetInformationRequest();
        }

        /// <summary>
        /// The mapping argument is sent as the numeric "id" of delete_mapping, the same kind of id
        /// that AnalyzeAddMapping returns.
        /// </summary>
        public void CreateDeleteMappingsRequest(string login, int mapping)
        {
            AddSetSessionRequest(CourseletEditor.Utils.LoginData.CurrentSession);
            AddSetFocusRequest("administration", login);
            AddDeleteMappingRequest(mapping);
            AddGetInformationRequest();
        }

        public void CreateAddMappingsRequest(string login, string name, string type, int subType)
        {
            AddSetSessionRequest(CourseletEditor.Utils.LoginData.CurrentSession);
            AddSetFocusRequest("administration", login);
            AddAddMappingRequest(name, type, subType);
            AddGetInformationRequest();
        }

        public void CreateAddUserRequest(string login, string userLogin, string name, string uid, string type, string password, int mapping)
        {
            AddSetSessionRequest(CourseletEditor.Utils.LoginData.CurrentSession);
            AddSetFocusRequest("administration", login);
            AddAddUserRequest(userLogin, name, uid, type, password, mapping);
            AddGetInformationRequest();
        }

        /// <summary>
        /// Passes everything on to AddSetUserRequest. A non-null oldLogin makes the request
        /// identify the user by that login, and then name and userLogin are not sent.
        /// </summary>
        public void CreateChangeUserRequest(string login, string userLogin, string name, string uid, string password, string oldLogin, int mapping, bool active)
        {
            AddSetSessionRequest(CourseletEditor.Utils.LoginData.CurrentSession);
            AddSetFocusRequest("administration", login);
            AddSetUserRequest(userLogin, name, uid, password, oldLogin, mapping, active);
            AddGetInformationRequest();
        }

        /// <summary>
        /// Focus is set on the group's login. The user is identified by userUid when one is given,
        /// and by userLoginOptional only when userUid is null.
        /// </summary>
        public void CreateJoinUserRequest(string userUid, string groupLogin, string userLoginOptional)
        {
            AddSetSessionRequest(CourseletEditor.Utils.LoginData.CurrentSession);
            AddSetFocusRequest("administration", groupLogin);
            AddJoinUserRequest(userUid, userLoginOptional);
            AddGetInformationRequest();
        }

        public void CreateLeaveUserRequest(string userUid, string groupLogin)
        {
            AddSetSessionRequest(CourseletEditor.Utils.LoginData.CurrentSession);
            AddSetFocusRequest("administration", groupLogin);
            AddLeaveUserRequest(userUid);
            AddGetInformationRequest();
        }

        /// <summary>
        /// Uses the set_user method on the focused group to flag the named account as both admin
        /// and moderator.
        /// </summary>
        public void CreateSetModeratorRequest(string moderatorLogin, string groupLogin)
        {
            AddSetSessionRequest(CourseletEditor.Utils.LoginData.CurrentSession);
            AddSetFocusRequest("administration", groupLogin);
            AddSetModeratorRequest(moderatorLogin);
            AddGetInformationRequest();
        }

        public void CreateDeleteUserRequest(string userLogin, string schoolLogin)
        {
            AddSetSessionRequest(CourseletEditor.Utils.LoginData.CurrentSession);
            AddSetFocusRequest("administration",schoolLogin);
            AddDeleteUserRequest(userLogin);
            AddGetInformationRequest();
        }




        /// <summary>
        /// Always sends member: true. Example: offset 50 and type -1 give params {"member": true,
        /// "offset": 50}, while offset 0 and type 2 give {"member": true, "type": 2}.
        /// </summary>
        public void AddGetUsersRequest(int offset, int type)
        {
            JObject request = new JObject();
            request.Add("method", "get_users");
            JObject param = new JObject();
            param.Add("member", true);
            // An offset of 0 and a negative offset produce the same request.
            if (offset > 0)
            {
                param.Add("offset", offset);
            }
            // Any negative type drops the filter, not only -1.
            if (type >= 0)
            {
                param.Add("type", type);
            }
            request.Add("params", param);
            Add(request);
        }

        /// <summary>
        /// get_mappings takes no arguments, but an empty params object is still sent, so every
        /// request built here has the same shape.
        /// </summary>
        public void AddGetMappingsRequest()
        {
            JObject request = new JObject();
            request.Add("method", "get_mappings");
            JObject param = new JObject();
            request.Add("params", param);
            Add(request);
        }

        public void AddAddMappingRequest(string name, string type, int subType)
        {
            JObject request = new JObject();
            request.Add("method", "add_mapping");
            JObject param = new JObject();
            param.Add("name", name);
            param.Add("type", type);
            param.Add("sub_type", subType);
            request.Add("params", param);
            Add(request);
        }

        public void AddDeleteMappingRequest(int id)
        {
            JObject request = new JObject();
            request.Add("method", "delete_mapping");
            JObject param = new JObject();
            param.Add("id", id);
            request.Add("params", param);
            Add(request);
        }

        public void AddAddUserRequest(string login, string name, string uid, string type, string password, int mapping)
        {
            JObject request = new JObject();
            request.Add("method", "add_user");
            JObject param = new JObject();
            param.Add("fullname", name);
            param.Add("user_name", login);
            param.Add("uid", uid);
            param.Add("type", type);
            // A null password leaves the field out of the request.
            if(password != null)
            {
                param.Add("password", password);
            }
            // Mapping ids of 0 or below are not sent as mapping1.
            if (mapping > 0)
            {
                param.Add("mapping1", mapping);
            }
            request.Add("params", param);
            Add(request);
        }

        public void AddSetUserRequest(string login, string name, string uid, string password, string oldLogin, int mapping, bool active)
        {
            JObject request = new JObject();
            request.Add("method", "set_user");
            JObject param = new JObject();
            // With oldLogin set, the user is addressed by that login and neither fullname nor
            // user_name is sent, so the name and login arguments are ignored in this case.
            if (oldLogin != null)
            {
                param.Add("login", oldLogin);
            }
            else {
                param.Add("fullname", name);
                if (login != null)
                {
                    param.Add("user_name", login);
                }
            }
            param.Add("uid", uid);
            if (password != null)
            {
                param.Add("password", password);
            }
            // mapping1 has three outcomes. A positive id is sent as is (5 gives mapping1: 5), -1
            // sends mapping1: 0, and 0 or any other negative value leaves the field out.
            if (mapping > 0)
            {
                param.Add("mapping1", mapping);
            } else if (mapping == -1) {
                param.Add("mapping1", 0);
            }
            // is_enabled is always sent, as 1 or 0, so every set_user call built here also sets
            // the enabled flag.
            param.Add("is_enabled", active ? 1 : 0);
            request.Add("params", param);
            Add(request);
        }

        public void AddJoinUserRequest(string uid, string login)
        {
            JObject request = new JObject();
            request.Add("method", "join_user");
            JObject param = new JObject();
            // uid takes precedence. login is sent only when uid is null, and it may itself be
            // null.
            if (uid != null)
            {
                param.Add("uid", uid);
            }
            else
            {
                param.Add("login", login);
            }
            request.Add("params", param);
            Add(request);
        }

        public void AddLeaveUserRequest(string uid)
        {
            JObject request = new JObject();
            request.Add("method", "leave_user");
            JObject param = new JObject();
            param.Add("uid", uid);
            request.Add("params", param);
            Add(request);
        }

        /// <summary>
        /// Sends set_user with only login, is_admin and is_moderator. Both flags are JSON booleans,
        /// unlike the numeric is_enabled used in AddSetUserRequest.
        /// </summary>
        public void AddSetModeratorRequest(string login)
        {
            JObject request = new JObject();
            request.Add("method", "set_user");
            JObject param = new JObject();
            param.Add("login", login);
            param.Add("is_admin", true);
            param.Add("is_moderator", true);
            request.Add("params", param);
            Add(request);
        }

        /// <summary>
        /// Identifies the account to delete by login, within the school account that
        /// CreateDeleteUserRequest puts in focus.
        /// </summary>
        public void AddDeleteUserRequest(string login)
        {
            JObject request = new JObject();
            request.Add("method", "delete_user");
            JObject param = new JObject();
            param.Add("login", login);
            request.Add("params", param);
            Add(request);
        }
    }
}
