// Stand-in for the school platform's service, used for running and testing ElteDex here.
// The data it keeps: roles (users, institutions, classes, groups), mappings and files. It is read
// from the seed file and written, whole and indented, to the state file after every change.
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Platform;

public class Role
{
    public string Login = "", Name = "";
    public string? Uid, Password, Moderator;
    public int Type;                  // 1 teacher, 2 student, 3 parent, 16 institution, 17 class, 18 group
    public bool Enabled = true;
    public int? Mapping1;
    public List<string> Member = new();                             // logins of the roles it belongs to
    public Dictionary<string, List<string>> Rights = new();         // its rights in those roles
    public List<Trust> Trusts = new();
    public List<StoredFile> Files = new();                          // its file storage
    [JsonIgnore] public bool IsGroup => Type == 17 || Type == 18;
}

public class Trust
{
    public string Application = "", Title = "", Ident = "", Token = "";
}

public class MappingEntry
{
    public int Id, SubType;
    public string Institution = "", Name = "", Type = "";
}

public class StoredFile
{
    public string Id = "", Name = "";
    public string? Owner, FolderId, Description;
    public byte[] Content = Array.Empty<byte>();
}

public class PlatformState
{
    [JsonPropertyName("_comment")]
    public string Comment => "State of the stand-in for the school platform's service (ElteDex tests); written after every change.";
    public List<Role> Roles = new();
    public List<MappingEntry> Mappings = new();
    public List<StoredFile> SessionFiles = new();
    public int NextMappingId = 1, NextFileId = 1;

    static readonly JsonSerializerOptions Options = new()
    {
        IncludeFields = true,
        WriteIndented = true,
        PropertyNamingPolicy = JsonNamingPolicy.SnakeCaseLower,
        DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
        Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
    };

    public static PlatformState Load(string path) =>
        JsonSerializer.Deserialize<PlatformState>(File.ReadAllText(path), Options)
        ?? throw new InvalidDataException("empty state file " + path);

    public void Save(string path)
    {
        var tmp = path + ".tmp";
        File.WriteAllText(tmp, JsonSerializer.Serialize(this, Options));
        File.Move(tmp, path, true);
    }

    public Role? Find(string? login) => login == null ? null : Roles.Find(r => r.Login == login);

    public Role? FindByUid(string? uid) => string.IsNullOrEmpty(uid) ? null : Roles.Find(r => r.Uid == uid);

    /// <summary>The roles that belong to an institution (not the institution itself), in creation order.</summary>
    public IEnumerable<Role> RolesOf(Role institution) =>
        Roles.Where(r => r != institution && r.Member.Contains(institution.Login));

    /// <summary>Gives a role a new login; memberships, moderators, rights and file owners follow it.</summary>
    public void Rename(Role role, string newLogin)
    {
        var old = role.Login;
        foreach (var r in Roles)
        {
            for (int i = 0; i < r.Member.Count; i++) if (r.Member[i] == old) r.Member[i] = newLogin;
            if (r.Moderator == old) r.Moderator = newLogin;
            if (r.Rights.Remove(old, out var rights)) r.Rights[newLogin] = rights;
        }
        foreach (var f in SessionFiles) if (f.Owner == old) f.Owner = newLogin;
        role.Login = newLogin;
    }

    /// <summary>Deletes a role together with every membership, moderator entry and right that names it.</summary>
    public void Delete(Role role)
    {
        Roles.Remove(role);
        foreach (var r in Roles)
        {
            r.Member.Remove(role.Login);
            r.Rights.Remove(role.Login);
            if (r.Moderator == role.Login) r.Moderator = null;
        }
        SessionFiles.RemoveAll(f => f.Owner == role.Login);
    }
}
