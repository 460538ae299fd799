// Stand-ins for outside services that are not rebuilt or are a device's:
// - Firebase.Database (a server): a small working replacement keeping the JSON tree in a file under persistentDataPath;
//   set and read of a path.
// - Firebase.Auth (sign-in): signs in an anonymous user whose id is kept locally.
// - ES2 (Easy Save 2): saves and loads a value under its key in a file under persistentDataPath.
// - NPBinding (native plugins, a device's): the network is reported connected; SendEmail: the mail composer.
// - MiniJSON: only its namespace is named by the game.
using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Firebase.Database
{
    public class DataSnapshot
    {
        readonly JToken value;
        internal DataSnapshot(string key, JToken value) { Key = key; this.value = value; }
        public string Key { get; }
        public bool Exists => value != null && value.Type != JTokenType.Null;
        public string GetRawJsonValue() => Exists ? value.ToString(Newtonsoft.Json.Formatting.None) : null;
    }

    public class DatabaseReference
    {
        readonly FirebaseDatabase db; readonly string[] path;
        internal DatabaseReference(FirebaseDatabase db, string[] path) { this.db = db; this.path = path; }
        public string Key => path.Length == 0 ? null : path[path.Length - 1];
        public DatabaseReference Child(string pathString) =>
            new DatabaseReference(db, path.Concat(pathString.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries)).ToArray());

        /// <summary>Replaces the value at this path.</summary>
        public void SetRawJsonValue(string json) => db.Write(path, json == null ? null : JToken.Parse(json));
        /// <summary>Replaces the value at this path with a plain value (number, bool, string).</summary>
        public void SetValue(object value) => db.Write(path, value == null ? null : JToken.FromObject(value));
        public DataSnapshot GetValue() => new DataSnapshot(Key, db.Read(path));
    }

    public class FirebaseDatabase
    {
        readonly string file;
        FirebaseDatabase(string file) { this.file = file; }
        public static FirebaseDatabase DefaultInstance => new FirebaseDatabase(Path.Combine(Application.persistentDataPath, "database.json"));
        public DatabaseReference RootReference => new DatabaseReference(this, new string[0]);

        JObject Load() => File.Exists(file) ? JObject.Parse(File.ReadAllText(file)) : new JObject();
        internal JToken Read(string[] path)
        {
            JToken t = Load();
            foreach (var p in path) { t = (t as JObject)?[p]; if (t == null) return null; }
            return t.DeepClone();
        }
        internal void Write(string[] path, JToken value)
        {
            var root = Load();
            JObject node = root;
            for (int i = 0; i < path.Length - 1; i++)
            {
                if (!(node[path[i]] is JObject next)) node[path[i]] = next = new JObject();
                node = next;
            }
            if (path.Length == 0) root = value as JObject ?? new JObject();
            else if (value == null) node.Remove(path[^1]);
            else node[path[^1]] = value;
            File.WriteAllText(file, root.ToString());
        }
    }
}

namespace Firebase.Auth
{
    public class FirebaseUser
    {
        internal FirebaseUser(string id, bool anonymous) { UserId = id; IsAnonymous = anonymous; }
        public string UserId { get; }
        public bool IsAnonymous { get; }
    }
    public class FirebaseAuth
    {
        public static FirebaseAuth DefaultInstance { get; } = new FirebaseAuth();
        static string File => Path.Combine(Application.persistentDataPath, "auth-user");
        public FirebaseUser CurrentUser => System.IO.File.Exists(File) ? new FirebaseUser(System.IO.File.ReadAllText(File).Trim(), true) : null;
        /// <summary>Signs in the anonymous user of this machine, making one on the first call.</summary>
        public FirebaseUser SignInAnonymously()
        {
            if (!System.IO.File.Exists(File)) System.IO.File.WriteAllText(File, Guid.NewGuid().ToString("N"));
            return CurrentUser;
        }
        /// <summary>Linking an account to the platform's game service: not available on this machine.</summary>
        public FirebaseUser LinkWithGameService(FirebaseUser user)
        {
            Debug.Log("Game service sign-in is not available here; the account stays anonymous.");
            return null;
        }
    }
}

public static class ES2
{
    static string FileOf(string identifier, out string key)
    {
        key = identifier.Split('?')[0];
        return Path.Combine(Application.persistentDataPath, "es2.json");
    }
    public static void Save<T>(T param, string identifier)
    {
        var f = FileOf(identifier, out var key);
        var o = File.Exists(f) ? JObject.Parse(File.ReadAllText(f)) : new JObject();
        o[key] = JToken.FromObject(param);
        File.WriteAllText(f, o.ToString());
    }
    public static bool Exists(string identifier) { var f = FileOf(identifier, out var key); return File.Exists(f) && JObject.Parse(File.ReadAllText(f))[key] != null; }
    public static T Load<T>(string identifier) { var f = FileOf(identifier, out var key); return JObject.Parse(File.ReadAllText(f))[key].ToObject<T>(); }
}

namespace NativeProtocol
{
    public class NetworkConnectivity : MonoBehaviour { public bool IsConnected => true; }
    public static class NPBinding
    {
        static NetworkConnectivity connectivity;
        public static NetworkConnectivity NetworkConnectivity => connectivity ??= new GameObject("NPBinding", true).AddComponent<NetworkConnectivity>();
    }
}
/// <summary>The device's mail composer (a device's, not rebuilt): a mail is "sent" by being logged.</summary>
public class SendEmail : MonoBehaviour
{
    public static readonly System.Collections.Generic.List<string> sent = new System.Collections.Generic.List<string>();
    public bool IsMailServiceAvailable() => true;
    public void SendPlainTextMail() { sent.Add("mail"); Debug.Log("Mail composer opened."); }
}

namespace MiniJSON
{
    /// <summary>Only the namespace is named by the game; nothing in it is used.</summary>
    internal static class Unused { }
}
