// Stand-in for the school platform's service, used for running and testing ElteDex here.
// Runs the JSON-RPC batches against the in-memory state: one reply per call that ran, and a failed
// call (FATAL with errno and a German message) ends its batch.
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;

namespace Platform;

public class RpcError(string errno, string message) : Exception(message) { public string Errno => errno; }

public class Service(string seedPath, string statePath, string baseUrl)
{
    public readonly object Gate = new();
    public PlatformState State = PlatformState.Load(seedPath);
    readonly Dictionary<string, string> sessions = new();   // session id -> user login
    readonly Dictionary<string, string> nonces = new();     // nonce id -> key

    static readonly string[] FocusObjects = { "courselets", "trusts", "administration", "session_files", "files" };

    /// <summary>What one batch works with: its session and the focus chosen by set_focus.</summary>
    class Batch { public string? SessionId, FocusObject; public Role? FocusRole; public bool Changed; }

    public void Reset()
    {
        State = PlatformState.Load(seedPath);
        sessions.Clear(); nonces.Clear();
        Save();
    }

    public void Save() => State.Save(statePath);

    public string FileUrl(string id) => $"{baseUrl}/session_files/{Uri.EscapeDataString(id)}";

    public JsonArray Run(JsonArray calls)
    {
        var replies = new JsonArray();
        var batch = new Batch();
        foreach (var node in calls)
        {
            var call = node as JsonObject ?? new JsonObject();
            var method = Str(call, "method") ?? "";
            var p = call["params"] as JsonObject ?? new JsonObject();
            var result = new JsonObject { ["return"] = "OK", ["method"] = method };
            bool failed = false;
            try { Call(method, p, batch, result); }
            catch (RpcError e)
            {
                result = new JsonObject { ["return"] = "FATAL", ["method"] = method, ["errno"] = e.Errno, ["error"] = e.Message };
                failed = true;
            }
            replies.Add(new JsonObject { ["jsonrpc"] = "2.0", ["id"] = call["id"]?.DeepClone(), ["result"] = result });
            if (failed) break;
        }
        if (batch.Changed) Save();
        return replies;
    }

    void Call(string method, JsonObject p, Batch b, JsonObject r)
    {
        switch (method)
        {
            case "login": Login(p, b, r); return;
            case "set_session":
                var sid = Str(p, "session_id");
                if (sid == null || !sessions.ContainsKey(sid)) throw new RpcError("105", "Die Sitzung ist unbekannt oder wurde beendet.");
                b.SessionId = sid; b.FocusObject = null; b.FocusRole = null;
                return;
            case "get_nonce":
                var id = Hex(16);
                nonces[id] = Hex(32);
                r["nonce"] = new JsonObject { ["id"] = id, ["key"] = nonces[id] };
                return;
            case "get_information":
                if (b.SessionId != null) r["session_id"] = b.SessionId;
                return;
            case "get_state": Me(b); return;
            case "logout": Me(b); sessions.Remove(b.SessionId!); b.SessionId = null; return;
            case "set_focus": SetFocus(p, b); return;
            case "register_master": RegisterMaster(p, b, r); return;
            case "get_users": GetUsers(p, b, r); return;
            case "get_mappings":
                var inst = Institution(b);
                r["mappings"] = new JsonArray(State.Mappings.Where(m => m.Institution == inst.Login).Select(MappingJson).ToArray());
                return;
            case "add_mapping": AddMapping(p, b, r); return;
            case "delete_mapping":
                var institution = Institution(b);
                var mid = Int(p, "id");
                var mapping = State.Mappings.Find(m => m.Id == mid && m.Institution == institution.Login)
                    ?? throw new RpcError("404", $"Die Zuordnung {mid} existiert nicht.");
                State.Mappings.Remove(mapping);
                foreach (var role in State.Roles) if (role.Mapping1 == mapping.Id) role.Mapping1 = null;
                b.Changed = true;
                return;
            case "add_user": AddUser(p, b, r); return;
            case "set_user": SetUser(p, b); return;
            case "join_user":
            case "leave_user": JoinOrLeave(method == "join_user", p, b); return;
            case "delete_user": DeleteUser(p, b); return;
            case "get_file_upload_url": GetFileUploadUrl(p, b, r); return;
            case "get_file_download_url": GetFileDownloadUrl(p, b, r); return;
            case "import_session_file": ImportSessionFile(p, b, r); return;
            default: throw new RpcError("400", $"Die Methode '{method}' ist unbekannt.");
        }
    }

    // ---- sessions and sign-in ----

    Role Me(Batch b)
    {
        if (b.SessionId == null) throw new RpcError("101", "Es wurde keine Sitzung angegeben.");
        if (!sessions.TryGetValue(b.SessionId, out var login)) throw new RpcError("105", "Die Sitzung ist unbekannt oder wurde beendet.");
        return State.Find(login) ?? throw new RpcError("105", "Die Sitzung ist unbekannt oder wurde beendet.");
    }

    void Login(JsonObject p, Batch b, JsonObject r)
    {
        var user = State.Find(Str(p, "login"));
        if (user != null && (user.Type >= 16 || !user.Enabled)) user = null;
        if (p.ContainsKey("hash") || p.ContainsKey("nonce_id"))
        {
            // A nonce serves once: it is used up by any attempt, good or bad.
            var hasKey = nonces.Remove(Str(p, "nonce_id") ?? "", out var key);
            var (salt, app, hash) = (Str(p, "salt") ?? "", Str(p, "application") ?? "", Str(p, "hash"));
            if (!hasKey || user == null || Str(p, "algorithm") != "sha512"
                || !user.Trusts.Any(t => t.Application == app && Sha512Hex(key + salt + t.Token) == hash))
                throw new RpcError("100", "Die Anmeldung ist fehlgeschlagen: Benutzername oder Schlüssel ungültig.");
        }
        else if (user?.Password == null || user.Password != Str(p, "password"))
            throw new RpcError("100", "Benutzername oder Passwort falsch.");
        var sid = Hex(16);
        sessions[sid] = user!.Login;
        b.SessionId = sid; b.FocusObject = null; b.FocusRole = null;
        r["user"] = RoleJson(user);
        var member = new JsonArray();
        foreach (var login in user.Member)
        {
            var role = State.Find(login);
            if (role == null) continue;
            var json = RoleJson(role);
            var rights = user.Rights.GetValueOrDefault(login) ?? new List<string>();
            json["rights"] = new JsonArray(rights.Select(x => JsonValue.Create(x)).ToArray());
            json["member_rights"] = json["rights"]!.DeepClone();
            member.Add(json);
        }
        r["member"] = member;
    }

    void SetFocus(JsonObject p, Batch b)
    {
        var me = Me(b);
        var obj = Str(p, "object");
        if (obj == null || !FocusObjects.Contains(obj)) throw new RpcError("400", $"Das Objekt '{obj}' ist unbekannt.");
        var login = Str(p, "login") ?? me.Login;
        var role = State.Find(login) ?? throw new RpcError("404", $"Die Rolle {login} existiert nicht.");
        bool allowed = obj == "administration"
            ? IsAdmin(me, role)
            : role == me || me.Member.Contains(role.Login) || IsAdmin(me, role);
        if (!allowed) throw new RpcError("403", $"Keine Berechtigung für {obj} von {login}.");
        b.FocusObject = obj;
        b.FocusRole = role;
    }

    /// <summary>The admin right on the role itself or on an institution it belongs to.</summary>
    bool IsAdmin(Role me, Role target) =>
        HasAdminRight(me, target.Login)
        || target.Member.Any(m => State.Find(m)?.Type == 16 && HasAdminRight(me, m));

    static bool HasAdminRight(Role me, string login)
    {
        var right = me.Rights.GetValueOrDefault(login)?.FirstOrDefault(x => x.StartsWith("admin"));
        return right != null && right.Substring(5).Split('.', ',', '|', ' ').Contains("admin");
    }

    void RegisterMaster(JsonObject p, Batch b, JsonObject r)
    {
        var role = Focus(b, "trusts");
        var trust = new Trust { Application = Str(p, "remote_application") ?? "", Title = Str(p, "remote_title") ?? "",
                                Ident = Str(p, "remote_ident") ?? "", Token = Hex(32) };
        role.Trusts.Add(trust);
        b.Changed = true;
        r["trust"] = new JsonObject { ["token"] = trust.Token };
    }

    // ---- administration ----

    Role Focus(Batch b, string obj)
    {
        Me(b);
        if (b.FocusObject != obj || b.FocusRole == null) throw new RpcError("400", $"Dieser Aufruf braucht den Fokus '{obj}'.");
        return b.FocusRole;
    }

    Role Institution(Batch b) => Focus(b, "administration") is { Type: 16 } role ? role
        : throw new RpcError("400", "Dieser Aufruf braucht den Fokus auf eine Institution.");

    Role GroupFocus(Batch b) => Focus(b, "administration") is { IsGroup: true } role ? role
        : throw new RpcError("400", "Dieser Aufruf braucht den Fokus auf eine Klasse oder Gruppe.");

    static string Domain(Role institution) => institution.Login[(institution.Login.IndexOf('@') + 1)..];

    void GetUsers(JsonObject p, Batch b, JsonObject r)
    {
        var inst = Institution(b);
        var type = Int(p, "type");
        var withMembers = Bool(p, "member") ?? true;
        var users = new JsonArray();
        foreach (var role in State.RolesOf(inst).Where(x => type == null || x.Type == type).Skip(Math.Max(0, Int(p, "offset") ?? 0)).Take(50))
        {
            var json = RoleJson(role);
            if (withMembers)
                json["member"] = new JsonArray(role.Member.Select(State.Find).OfType<Role>().Select(m => (JsonNode?)RoleJson(m)).ToArray());
            if (role.IsGroup && State.Find(role.Moderator) is Role moderator) json["moderator"] = RoleJson(moderator);
            users.Add(json);
        }
        r["users"] = users;
    }

    void AddMapping(JsonObject p, Batch b, JsonObject r)
    {
        var inst = Institution(b);
        var name = Str(p, "name");
        if (string.IsNullOrEmpty(name)) throw new RpcError("400", "Der Name der Zuordnung fehlt.");
        var mapping = new MappingEntry { Id = State.NextMappingId++, Institution = inst.Login, Name = name,
                                         Type = Str(p, "type") ?? "", SubType = Int(p, "sub_type") ?? 0 };
        State.Mappings.Add(mapping);
        b.Changed = true;
        r["mapping"] = MappingJson(mapping);
    }

    void AddUser(JsonObject p, Batch b, JsonObject r)
    {
        var inst = Institution(b);
        var userName = Str(p, "user_name");
        var type = Int(p, "type") ?? 0;
        if (string.IsNullOrWhiteSpace(userName) || userName.Contains('@')) throw new RpcError("400", "Der Benutzername fehlt oder ist ungültig.");
        if (type is not (1 or 2 or 3 or 17 or 18)) throw new RpcError("400", $"Der Typ '{Str(p, "type")}' ist ungültig.");
        var login = userName + "@" + Domain(inst);
        if (State.Find(login) != null) throw new RpcError("409", $"Der Benutzername {login} ist bereits vergeben.");
        var uid = Str(p, "uid");
        if (State.FindByUid(uid) != null) throw new RpcError("409", $"Die UID {uid} ist bereits vergeben.");
        var role = new Role { Login = login, Name = Str(p, "fullname") ?? userName, Uid = string.IsNullOrEmpty(uid) ? null : uid,
                              Type = type, Password = Str(p, "password"), Member = { inst.Login } };
        var mapping = Int(p, "mapping1") ?? 0;
        if (mapping > 0) role.Mapping1 = CheckMapping(inst, mapping);
        State.Roles.Add(role);
        b.Changed = true;
        r["user"] = RoleJson(role);
    }

    int CheckMapping(Role inst, int id) =>
        State.Mappings.Any(m => m.Id == id && m.Institution == inst.Login) ? id : throw new RpcError("404", $"Die Zuordnung {id} existiert nicht.");

    void SetUser(JsonObject p, Batch b)
    {
        var focus = Focus(b, "administration");
        if (focus.IsGroup)
        {
            // On a class or group: make that user its moderator (and a member).
            var login = Str(p, "login");
            var user = State.Find(login) ?? throw new RpcError("404", $"Der Benutzer {login} existiert nicht.");
            focus.Moderator = user.Login;
            if (!user.Member.Contains(focus.Login)) user.Member.Add(focus.Login);
            if (Bool(p, "is_admin") == true) user.Rights[focus.Login] = new List<string> { "admin.admin" };
            b.Changed = true;
            return;
        }
        var inst = Institution(b);
        var byLogin = Str(p, "login");
        var uid = Str(p, "uid");
        var role = byLogin != null ? State.Find(byLogin) : State.FindByUid(uid);
        if (role == null || !role.Member.Contains(inst.Login))
            throw new RpcError("404", $"Der Benutzer {byLogin ?? uid} existiert nicht.");
        if (byLogin != null && uid != null && uid != role.Uid)
        {
            if (State.FindByUid(uid) != null) throw new RpcError("409", $"Die UID {uid} ist bereits vergeben.");
            role.Uid = uid == "" ? null : uid;
        }
        if (Str(p, "fullname") is string fullname) role.Name = fullname;
        if (Str(p, "user_name") is string userName)
        {
            if (userName == "" || userName.Contains('@')) throw new RpcError("400", "Der Benutzername ist ungültig.");
            var newLogin = userName + "@" + Domain(inst);
            if (newLogin != role.Login)
            {
                if (State.Find(newLogin) != null) throw new RpcError("409", $"Der Benutzername {newLogin} ist bereits vergeben.");
                var oldLogin = role.Login;
                State.Rename(role, newLogin);
                foreach (var key in sessions.Where(s => s.Value == oldLogin).Select(s => s.Key).ToList()) sessions[key] = newLogin;
            }
        }
        if (Str(p, "password") is string password) role.Password = password;
        if (Int(p, "mapping1") is int mapping) role.Mapping1 = mapping == 0 ? null : CheckMapping(inst, mapping);
        if (Bool(p, "is_enabled") is bool enabled) role.Enabled = enabled;
        b.Changed = true;
    }

    void JoinOrLeave(bool join, JsonObject p, Batch b)
    {
        var group = GroupFocus(b);
        var key = Str(p, "uid") ?? Str(p, "login");
        var role = (p.ContainsKey("uid") ? State.FindByUid(Str(p, "uid")) : State.Find(Str(p, "login")))
            ?? throw new RpcError("404", $"Der Benutzer {key} existiert nicht.");
        if (role == group) throw new RpcError("400", "Eine Gruppe kann nicht sich selbst beitreten.");
        if (join && !role.Member.Contains(group.Login)) role.Member.Add(group.Login);
        if (!join) { role.Member.Remove(group.Login); role.Rights.Remove(group.Login); }
        b.Changed = true;
    }

    void DeleteUser(JsonObject p, Batch b)
    {
        var inst = Institution(b);
        var login = Str(p, "login");
        var role = State.Find(login);
        if (role == null || role == inst || !role.Member.Contains(inst.Login))
            throw new RpcError("404", $"Der Benutzer {login} existiert nicht.");
        State.Delete(role);
        foreach (var key in sessions.Where(s => s.Value == role.Login).Select(s => s.Key).ToList()) sessions.Remove(key);
        b.Changed = true;
    }

    // ---- files ----

    void GetFileUploadUrl(JsonObject p, Batch b, JsonObject r)
    {
        Focus(b, "session_files");
        var name = Str(p, "name");
        if (string.IsNullOrEmpty(name)) throw new RpcError("400", "Der Dateiname fehlt.");
        var file = new StoredFile { Id = (State.NextFileId++).ToString(), Name = name, Owner = Me(b).Login };
        State.SessionFiles.Add(file);
        b.Changed = true;
        r["file"] = new JsonObject { ["id"] = file.Id, ["name"] = file.Name, ["upload_url"] = FileUrl(file.Id) };
    }

    StoredFile SessionFile(JsonObject p, Batch b)
    {
        var id = Str(p, "id");
        var me = Me(b);
        return State.SessionFiles.Find(f => f.Id == id && f.Owner == me.Login)
            ?? throw new RpcError("404", $"Die Sitzungsdatei {id} existiert nicht.");
    }

    void GetFileDownloadUrl(JsonObject p, Batch b, JsonObject r)
    {
        Focus(b, "session_files");
        var file = SessionFile(p, b);
        r["file"] = new JsonObject { ["id"] = file.Id, ["name"] = file.Name, ["size"] = file.Content.Length, ["download_url"] = FileUrl(file.Id) };
    }

    void ImportSessionFile(JsonObject p, Batch b, JsonObject r)
    {
        var target = Focus(b, "files");
        var file = SessionFile(p, b);
        State.SessionFiles.Remove(file);
        file.Owner = target.Login;
        file.FolderId = Str(p, "folder_id");
        file.Description = Str(p, "description");
        target.Files.Add(file);
        b.Changed = true;
        r["file"] = new JsonObject { ["id"] = file.Id, ["name"] = file.Name, ["size"] = file.Content.Length };
    }

    // ---- JSON helpers ----

    static JsonObject RoleJson(Role role)
    {
        var json = new JsonObject { ["login"] = role.Login, ["name_hr"] = role.Name, ["uid"] = role.Uid, ["type"] = role.Type,
                                    ["is_enabled"] = role.Enabled, ["mapping1"] = role.Mapping1 };
        foreach (var key in new[] { "uid", "mapping1" }) if (json[key] == null) json.Remove(key);
        return json;
    }

    static JsonNode MappingJson(MappingEntry m) =>
        new JsonObject { ["id"] = m.Id, ["name"] = m.Name, ["type"] = m.Type, ["sub_type"] = m.SubType };

    /// <summary>A parameter as text; numbers and booleans are given in their JSON spelling.</summary>
    static string? Str(JsonObject p, string key) => p[key] switch
    {
        JsonValue v when v.TryGetValue(out string? s) => s,
        JsonValue v => v.ToJsonString(),
        _ => null,
    };

    static int? Int(JsonObject p, string key) => p[key] switch
    {
        JsonValue v when v.TryGetValue(out int i) => i,
        JsonValue v when v.TryGetValue(out string? s) && int.TryParse(s, out var i) => i,
        _ => null,
    };

    static bool? Bool(JsonObject p, string key) => p[key] switch
    {
        JsonValue v when v.TryGetValue(out bool x) => x,
        JsonValue v when Int(p, key) is int i => i != 0,
        JsonValue v when v.TryGetValue(out string? s) => s == "true",
        _ => null,
    };

    static string Hex(int bytes) => Convert.ToHexStringLower(RandomNumberGenerator.GetBytes(bytes));

    static string Sha512Hex(string text) => Convert.ToHexStringLower(SHA512.HashData(Encoding.UTF8.GetBytes(text)));
}
