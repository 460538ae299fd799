// Engine stand-in (Unity): the serializer's part. New instances for null [Serializable] fields and empty lists,
// Instantiate copying an object tree with its serialized fields (references inside the tree pointing at the copies),
// Resources (prefabs and scriptable objects as JSON under Resources/, text assets, blank placeholders for art),
// and JsonUtility handed on to Newtonsoft.Json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    internal static class Serializer
    {
        static readonly Assembly stubs = typeof(Serializer).Assembly;
        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

        internal static bool IsSerializableClass(Type t) =>
            t.IsClass && !t.IsAbstract && t != typeof(string) && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t)
            && t.IsDefined(typeof(SerializableAttribute), false) && !t.IsGenericType;

        static bool IsListType(Type t) => t.IsArray || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>));
        static Type ElementType(Type t) => t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];

        /// <summary>The fields that Unity would serialize (all non-[NonSerialized] fields for the stand-in's own types).</summary>
        internal static FieldInfo[] SerializedFields(Type type)
        {
            if (fieldCache.TryGetValue(type, out var fs)) return fs;
            var list = new List<FieldInfo>();
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || f.IsLiteral) continue;
                    if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    bool own = t.Assembly == stubs;
                    if (!own && (f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false)))) continue;
                    if (!own && !IsSerializableType(f.FieldType)) continue;
                    list.Add(f);
                }
            return fieldCache[type] = list.ToArray();
        }
        static bool IsSerializableType(Type t)
        {
            if (IsListType(t)) { var e = ElementType(t); return !IsListType(e) && IsSerializableType(e); }
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
                || (t.IsValueType && t.Assembly == stubs) || IsSerializableClass(t) || (t.IsValueType && t.IsDefined(typeof(SerializableAttribute), false) && !t.IsGenericType);
        }

        /// <summary>Unity's serializer fills null serialized class fields with new instances and null lists with empty ones.</summary>
        internal static void InitSerializedFields(object o, int depth = 0)
        {
            if (o == null || depth > 7) return;
            foreach (var f in SerializedFields(o.GetType()))
            {
                var ft = f.FieldType;
                var v = f.GetValue(o);
                if (v == null)
                {
                    if (ft.IsArray) f.SetValue(o, Array.CreateInstance(ft.GetElementType(), 0));
                    else if (IsListType(ft)) f.SetValue(o, Activator.CreateInstance(ft));
                    else if (IsSerializableClass(ft)) { var n = Activator.CreateInstance(ft, true); f.SetValue(o, n); InitSerializedFields(n, depth + 1); }
                }
                else if (IsSerializableClass(ft) && !ft.IsValueType) InitSerializedFields(v, depth + 1);
            }
        }

        // ---- Instantiate ----
        internal static Object Instantiate(Object original, Transform parent, bool worldStays, (Vector3 pos, Quaternion rot)? at)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is ScriptableObject so)
            {
                var copy = (ScriptableObject)Activator.CreateInstance(so.GetType(), true);
                CopyFields(so, copy, new Dictionary<Object, Object>());
                copy.name = so.name + "(Clone)";
                return copy;
            }
            var srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null) return original;
            var map = new Dictionary<Object, Object>();
            var clone = CloneTree(srcGo, map);
            foreach (var kv in map.ToList())
                if (kv.Key is Component sc) CopyFields(sc, (Component)kv.Value, map);
            clone.name = srcGo.name + "(Clone)";
            if (parent != null) clone.transform.SetParent(parent, worldStays);
            if (at != null) { clone.transform.position = at.Value.pos; clone.transform.rotation = at.Value.rot; }
            EngineHost.Awaken(clone);
            return original is GameObject ? clone : map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var g = new GameObject(src.name, true) { layer = src.layer, tag = src.tag };
            g.activeSelfValue = src.activeSelfValue;
            map[src] = g;
            if (src.transform is RectTransform) g.AddComponent(typeof(RectTransform));
            map[src.transform] = g.transform;
            foreach (var c in src.components.Skip(1))
            {
                if (c.destroyed) continue;
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.gameObject = g; nc.isAsset = true;
                g.components.Add(nc);
                map[c] = nc;
            }
            foreach (var ch in src.transform.children)
            {
                var cc = CloneTree(ch.gameObject, map);
                cc.transform.parentT = g.transform;
                g.transform.children.Add(cc.transform);
            }
            return g;
        }

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            foreach (var f in SerializedFields(src.GetType()))
                f.SetValue(dst, CopyValue(f.GetValue(src), map, 0));
        }

        static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var m) ? m : o;
                case string _: return v;
            }
            var t = v.GetType();
            if (t.IsValueType) return v;
            if (t.IsArray)
            {
                var a = (Array)v; var r = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) r.SetValue(CopyValue(a.GetValue(i), map, depth), i);
                return r;
            }
            if (IsListType(t))
            {
                var l = (IList)Activator.CreateInstance(t);
                foreach (var e in (IList)v) l.Add(CopyValue(e, map, depth));
                return l;
            }
            if ((IsSerializableClass(t) || t.Assembly == stubs) && depth < 10 && !(v is Delegate))
            {
                var n = Activator.CreateInstance(t, true);
                foreach (var f in SerializedFields(t)) f.SetValue(n, CopyValue(f.GetValue(v), map, depth + 1));
                return n;
            }
            return v;
        }
    }

    /// <summary>
    /// Builds objects from the JSON form of a prefab or a scene: {"name","active","layer","tag","pos","rot","scale",
    /// "components":{"Type":{"field":value}},"children":[...]}. A reference is a path inside the file ("" the root,
    /// "A/B" a child, "/Root/A" from a named root; every object gets a RectTransform; missing objects are made and a missing component of the field's type
    /// is added), "res:Path" another prefab, or for art any name (a blank placeholder). An event takes "Type.Method",
    /// "Type.Method(arg)" or "path>Type.Method".
    /// </summary>
    public static class PrefabLoader
    {
        static Dictionary<string, Type> types;
        class Ctx { public List<GameObject> roots = new List<GameObject>(); public List<(GameObject go, JObject json)> pending = new List<(GameObject, JObject)>(); }

        /// <summary>A component or class type by full or simple name, from the stand-in and the assemblies built on it.</summary>
        public static Type FindType(string name)
        {
            for (int attempt = 0; attempt < 2; attempt++)
            {
                if (types == null)
                {
                    types = new Dictionary<string, Type>();
                    var stubName = typeof(Object).Assembly.GetName().Name;
                    var asms = AppDomain.CurrentDomain.GetAssemblies().Where(a => a == typeof(Object).Assembly || a.GetReferencedAssemblies().Any(r => r.Name == stubName));
                    foreach (var a in asms)
                        foreach (var t in SafeTypes(a))
                        {
                            if (t.FullName != null) types[t.FullName] = t;
                            if (!types.ContainsKey(t.Name) || t.Assembly != typeof(Object).Assembly) types[t.Name] = t;
                        }
                }
                if (types.TryGetValue(name, out var r)) return r;
                types = null; // an assembly may have loaded since
            }
            return null;
        }
        static IEnumerable<Type> SafeTypes(Assembly a) { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); } }

        /// <summary>Builds one prefab (asset mode: no life cycle until it is instantiated).</summary>
        public static GameObject BuildAsset(string json, string defaultName)
        {
            var ctx = new Ctx();
            var root = Create(JObject.Parse(json), null, ctx, defaultName);
            Apply(ctx);
            return root;
        }

        /// <summary>Builds the root objects of a scene and brings them to life (Awake, OnEnable).</summary>
        public static List<GameObject> BuildScene(string json)
        {
            var ctx = new Ctx();
            foreach (JObject o in JArray.Parse(json)) Create(o, null, ctx, "GameObject");
            Apply(ctx);
            foreach (var r in ctx.roots) EngineHost.Awaken(r);
            return ctx.roots;
        }

        static GameObject Create(JObject j, GameObject parent, Ctx ctx, string defaultName)
        {
            var g = new GameObject((string)j["name"] ?? defaultName, true);
            g.AddComponent(typeof(RectTransform));
            if (parent == null) ctx.roots.Add(g); else { g.transform.parentT = parent.transform; parent.transform.children.Add(g.transform); }
            if (j["active"] != null) g.activeSelfValue = (bool)j["active"];
            if (j["layer"] != null) g.layer = j["layer"].Type == JTokenType.String ? LayerMask.NameToLayer((string)j["layer"]) : (int)j["layer"];
            if (j["tag"] != null) g.tag = (string)j["tag"];
            if (j["pos"] != null) g.transform.localPos = (Vector3)Convert(j["pos"], typeof(Vector3), null, null);
            if (j["rot"] != null) g.transform.localRot = (Quaternion)Convert(j["rot"], typeof(Quaternion), null, null);
            if (j["scale"] != null) g.transform.localScl = (Vector3)Convert(j["scale"], typeof(Vector3), null, null);
            if (j["components"] is JObject comps)
                foreach (var p in comps.Properties())
                {
                    var t = FindType(p.Name) ?? throw new Exception("Unknown component type " + p.Name);
                    if (g.GetComponent(t) == null || t == typeof(RectTransform)) g.AddComponent(t);
                }
            ctx.pending.Add((g, j));
            if (j["children"] is JArray ch) foreach (JObject c in ch) Create(c, g, ctx, "GameObject");
            return g;
        }

        static void Apply(Ctx ctx)
        {
            foreach (var (g, j) in ctx.pending.ToList())
                if (j["components"] is JObject comps)
                    foreach (var p in comps.Properties())
                    {
                        var c = g.GetComponent(FindType(p.Name));
                        if (p.Value is JObject fields) ApplyFields(c, fields, g, ctx);
                    }
        }

        static void ApplyFields(object target, JObject fields, GameObject owner, Ctx ctx)
        {
            var t = target.GetType();
            foreach (var p in fields.Properties())
            {
                var f = FindField(t, p.Name);
                if (f != null) { f.SetValue(target, Convert(p.Value, f.FieldType, owner, ctx)); continue; }
                var pr = t.GetProperty(p.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (pr != null && pr.CanWrite) { pr.SetValue(target, Convert(p.Value, pr.PropertyType, owner, ctx)); continue; }
                throw new Exception($"{t.Name} has no field '{p.Name}'");
            }
        }
        static FieldInfo FindField(Type t, string name)
        {
            for (; t != null; t = t.BaseType)
            {
                var f = t.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                if (f != null) return f;
            }
            return null;
        }

        static object Convert(JToken v, Type type, GameObject owner, Ctx ctx)
        {
            if (v == null || v.Type == JTokenType.Null) return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (typeof(Object).IsAssignableFrom(type)) return ResolveRef((string)v, type, owner, ctx);
            if (type == typeof(Vector3) || type == typeof(Vector2))
            {
                var a = (JArray)v; var r = new Vector3((float)a[0], (float)a[1], a.Count > 2 ? (float)a[2] : 0);
                return type == typeof(Vector2) ? (Vector2)r : r;
            }
            if (type == typeof(Color)) { var a = (JArray)v; return new Color((float)a[0], (float)a[1], (float)a[2], a.Count > 3 ? (float)a[3] : 1); }
            if (type == typeof(Quaternion)) return v is JArray e ? Quaternion.Euler((float)e[0], (float)e[1], (float)e[2]) : Quaternion.Euler(0, 0, (float)v);
            if (type == typeof(LayerMask)) return (LayerMask)(v is JArray names ? LayerMask.GetMask(names.Select(n => (string)n).ToArray()) : (int)v);
            if (type.IsEnum) return v.Type == JTokenType.String ? Enum.Parse(type, (string)v) : Enum.ToObject(type, (int)v);
            if (typeof(Events.UnityEventBase).IsAssignableFrom(type))
            {
                var ev = (Events.UnityEventBase)Activator.CreateInstance(type, true);
                foreach (var s in v is JArray arr ? arr.Select(x => (string)x) : new[] { (string)v }) ev.AddPersistent(ParseCall(s, owner, ctx));
                return ev;
            }
            if (type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
            {
                var et = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                var items = (v is JArray ja ? ja.ToList() : new List<JToken> { v }).Select(x => Convert(x, et, owner, ctx)).ToList();
                if (type.IsArray) { var arr = Array.CreateInstance(et, items.Count); for (int i = 0; i < items.Count; i++) arr.SetValue(items[i], i); return arr; }
                var l = (IList)Activator.CreateInstance(type); foreach (var x in items) l.Add(x); return l;
            }
            if (v is JObject o && !type.IsPrimitive && type != typeof(string))
            {
                var inst = Activator.CreateInstance(type, true);
                Serializer.InitSerializedFields(inst);
                ApplyFields(inst, o, owner, ctx);
                return inst;
            }
            return v.ToObject(type);
        }

        static Events.PersistentCall ParseCall(string s, GameObject owner, Ctx ctx)
        {
            string path = null;
            int gt = s.IndexOf('>');
            if (gt >= 0) { path = s.Substring(0, gt); s = s.Substring(gt + 1); }
            string arg = null;
            int par = s.IndexOf('(');
            if (par >= 0) { arg = s.Substring(par + 1, s.LastIndexOf(')') - par - 1); s = s.Substring(0, par); }
            int dot = s.LastIndexOf('.');
            var type = FindType(s.Substring(0, dot)) ?? throw new Exception("Unknown type in event call " + s);
            Object target;
            if (path != null) target = ResolveRef(path, type, owner, ctx);
            else
            {
                target = null;
                for (var t = owner.transform; t != null && target == null; t = t.parentT) target = t.gameObject.GetComponent(type);
                if (target == null) target = ResolveRef("", type, owner, ctx);
            }
            return new Events.PersistentCall { target = target, method = s.Substring(dot + 1), argument = arg };
        }

        static Object ResolveRef(string s, Type type, GameObject owner, Ctx ctx)
        {
            if (s == null) return null;
            if (s.StartsWith("res:"))
            {
                var asset = Resources.Load(s.Substring(4), typeof(GameObject).IsAssignableFrom(type) || typeof(Component).IsAssignableFrom(type) ? typeof(GameObject) : type);
                if (asset is GameObject ag && typeof(Component).IsAssignableFrom(type)) return ag.GetComponent(type);
                return asset;
            }
            if (!typeof(GameObject).IsAssignableFrom(type) && !typeof(Component).IsAssignableFrom(type)) return Resources.Load(s, type);
            GameObject g;
            if (s.StartsWith("/"))
            {
                var parts = s.Substring(1).Split('/');
                g = ctx.roots.FirstOrDefault(r => r.name == parts[0]) ?? throw new Exception("No root object " + parts[0]);
                g = Walk(g, parts.Skip(1));
            }
            else g = Walk(RootOf(owner, ctx), s.Split('/'));
            if (type == typeof(GameObject)) return g;
            var c = g.GetComponent(type);
            if (c == null) c = g.AddComponent(ConcreteFor(type));
            return c;
        }
        static GameObject RootOf(GameObject g, Ctx ctx)
        {
            while (g.transform.parentT != null && !(ctx != null && ctx.roots.Contains(g))) g = g.transform.parentT.gameObject;
            return g;
        }
        static GameObject Walk(GameObject g, IEnumerable<string> parts)
        {
            foreach (var p in parts)
            {
                if (p == "" || p == ".") continue;
                var t = g.transform.children.FirstOrDefault(c => c.name == p);
                if (t == null)
                {
                    var n = new GameObject(p, true);
                    n.AddComponent(typeof(RectTransform));
                    n.transform.parentT = g.transform; g.transform.children.Add(n.transform);
                    t = n.transform;
                }
                g = t.gameObject;
            }
            return g;
        }
        static Type ConcreteFor(Type t)
        {
            if (!t.IsAbstract) return t;
            if (t == typeof(Collider2D)) return typeof(BoxCollider2D);
            if (t == typeof(Renderer)) return typeof(SpriteRenderer);
            if (t == typeof(UI.Graphic) || t == typeof(UI.MaskableGraphic)) return typeof(UI.Image);
            throw new Exception("No concrete component for " + t.Name);
        }
    }

    public class TextAsset : Object
    {
        public string text { get; }
        public TextAsset(string text) { this.text = text; }
    }

    public static class Resources
    {
        static Dictionary<string, string> index;
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        /// <summary>The folder that stands for Assets/Resources (Resources/ beside the program).</summary>
        public static string root = Path.Combine(AppContext.BaseDirectory, "Resources");

        static Dictionary<string, string> Index()
        {
            if (index != null) return index;
            index = new Dictionary<string, string>();
            if (Directory.Exists(root))
                foreach (var f in Directory.EnumerateFiles(root, "*", SearchOption.AllDirectories))
                {
                    var rel = Path.GetRelativePath(root, f).Replace('\\', '/');
                    index[rel.Substring(0, rel.Length - Path.GetExtension(rel).Length).ToLowerInvariant()] = f;
                }
            return index;
        }

        static bool IsArt(Type t) => typeof(Sprite).IsAssignableFrom(t) || typeof(AudioClip).IsAssignableFrom(t) || typeof(Texture).IsAssignableFrom(t)
            || typeof(Material).IsAssignableFrom(t) || typeof(Font).IsAssignableFrom(t) || t == typeof(Video.VideoClip);

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path, Type type)
        {
            if (IsArt(type))
            {
                var a = (Object)Activator.CreateInstance(type, true);
                a.name = path.Substring(path.LastIndexOf('/') + 1);
                return a;
            }
            var key = path.ToLowerInvariant();
            if (!Index().TryGetValue(key, out var file)) return null;
            if (cache.TryGetValue(key, out var hit) && !hit.destroyed) return type.IsInstanceOfType(hit) ? hit : null;
            var text = File.ReadAllText(file);
            Object result;
            if (type == typeof(TextAsset) || !file.EndsWith(".json")) result = new TextAsset(text);
            else
            {
                var j = JToken.Parse(text);
                if (j is JObject jo && jo["$type"] != null)
                {
                    var so = (ScriptableObject)Activator.CreateInstance(PrefabLoader.FindType((string)jo["$type"]), true);
                    jo.Remove("$type");
                    JsonUtility.FromJsonOverwrite(jo.ToString(), so);
                    result = so;
                }
                else if (j is JObject && (type == typeof(GameObject) || type == typeof(Object))) result = PrefabLoader.BuildAsset(text, Path.GetFileNameWithoutExtension(file));
                else result = new TextAsset(text);
            }
            result.name = Path.GetFileNameWithoutExtension(file);
            cache[key] = result;
            return type.IsInstanceOfType(result) ? result : null;
        }

        public static Object[] LoadAll(string path, Type type)
        {
            var prefix = path.ToLowerInvariant().TrimEnd('/') + "/";
            return Index().Keys.Where(k => k.StartsWith(prefix)).OrderBy(k => k).Select(k => Load(k, type)).Where(o => o != null).ToArray();
        }
        public static void UnloadAsset(Object asset) { }
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation { isDone = true };
    }

    public static class JsonUtility
    {
        class UnityContract : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type t) =>
                Serializer.SerializedFields(t).Where(f => !typeof(Object).IsAssignableFrom(f.FieldType)).Cast<MemberInfo>().ToList();
            protected override JsonProperty CreateProperty(MemberInfo m, MemberSerialization ms)
            {
                var p = base.CreateProperty(m, ms); p.Readable = p.Writable = true; return p;
            }
        }
        internal static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            ContractResolver = new UnityContract(), ObjectCreationHandling = ObjectCreationHandling.Replace,
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
        };
        public static string ToJson(object obj) => JsonConvert.SerializeObject(obj, settings);
        public static T FromJson<T>(string json) => JsonConvert.DeserializeObject<T>(json, settings);
        public static void FromJsonOverwrite(string json, object target) => JsonConvert.PopulateObject(json, target, settings);
    }
}
