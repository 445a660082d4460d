// Stand-in for Android's resource system (aapt's table + the Resources lookup): numeric ids come from the
// app's generated Resource class (named by [assembly: ResourceDesigner("Ns.Resource", IsApplication=true)],
// as Resource.designer.cs does), the files from the app's Resources/ folder (layout/, menu/, values/,
// drawable/, raw/) and Assets/ folder next to the app assembly, unless the host sets other folders.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Runtime;

namespace Android.StandIn
{
    public static class ResourceTable
    {
        internal static readonly XNamespace AndroidNs = "http://schemas.android.com/apk/res/android";
        internal static readonly XNamespace AppNs = "http://schemas.android.com/apk/res-auto";

        private static readonly object gate = new object();
        private static Type resourceClass;
        private static string resourceDirectory, assetsDirectory;
        private static Dictionary<int, KeyValuePair<string, string>> byId;
        private static Dictionary<string, int> byName;
        private static Dictionary<string, XElement> values;

        /// <summary>The app's Resource class (nested Id, Layout, Array … with const int fields).</summary>
        public static Type ResourceClass
        {
            get { lock (gate) return resourceClass ?? (resourceClass = FindResourceClass()); }
            set { lock (gate) { resourceClass = value; byId = null; byName = null; } }
        }

        /// <summary>The app's Resources folder; default: "Resources" beside the assembly of the Resource class.</summary>
        public static string ResourceDirectory
        {
            get { lock (gate) return resourceDirectory ?? (resourceDirectory = BesideApp("Resources")); }
            set { lock (gate) { resourceDirectory = value; values = null; } }
        }

        /// <summary>The app's Assets folder; default: "Assets" beside the assembly of the Resource class.</summary>
        public static string AssetsDirectory
        {
            get { lock (gate) return assetsDirectory ?? (assetsDirectory = BesideApp("Assets")); }
            set { lock (gate) assetsDirectory = value; }
        }

        private static string BesideApp(string folder)
        {
            Type t = ResourceClass;
            string dir = t != null && !string.IsNullOrEmpty(t.Assembly.Location)
                ? Path.GetDirectoryName(t.Assembly.Location)
                : AppDomain.CurrentDomain.BaseDirectory;
            return Path.Combine(dir, folder);
        }

        private static Type FindResourceClass()
        {
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (a.IsDynamic)
                    continue;
                foreach (ResourceDesignerAttribute r in a.GetCustomAttributes(typeof(ResourceDesignerAttribute), false))
                    if (r.IsApplication && a.GetType(r.FullName) != null)
                        return a.GetType(r.FullName);
            }
            return null;
        }

        private static void Load()
        {
            if (byId != null)
                return;
            var ids = new Dictionary<int, KeyValuePair<string, string>>();
            var names = new Dictionary<string, int>(StringComparer.Ordinal);
            foreach (Type t in new[] { typeof(Android.Resource), ResourceClass })
            {
                if (t == null)
                    continue;
                string prefix = t == typeof(Android.Resource) ? "android:" : "";
                foreach (Type nested in t.GetNestedTypes())
                {
                    string kind = KindOf(nested.Name);
                    foreach (FieldInfo f in nested.GetFields(BindingFlags.Public | BindingFlags.Static))
                    {
                        if (f.FieldType != typeof(int))
                            continue;
                        int id = (int)f.GetValue(null);
                        names[prefix + kind + "/" + f.Name] = id;
                        if (!ids.ContainsKey(id) && kind != "styleable")
                            ids[id] = new KeyValuePair<string, string>(prefix + kind, f.Name);
                    }
                }
            }
            byName = names;
            byId = ids;
        }

        private static string KindOf(string nestedClassName)
        {
            switch (nestedClassName)
            {
                case "Attribute": return "attr";
                case "Dimension": return "dimen";
                default: return nestedClassName.ToLowerInvariant();
            }
        }

        /// <summary>The kind ("id", "layout", "android:color" …) and name of a resource id, or null.</summary>
        internal static KeyValuePair<string, string>? Lookup(int id)
        {
            lock (gate)
            {
                Load();
                return byId.TryGetValue(id, out var e) ? e : (KeyValuePair<string, string>?)null;
            }
        }

        /// <summary>The name of a resource id (e.g. "btnConnect"), or null.</summary>
        public static string NameOf(int id) => Lookup(id)?.Value;

        /// <summary>The id of "kind/name" (e.g. "id/btnConnect", "android:color/Transparent"), or 0.</summary>
        public static int IdOf(string kind, string name)
        {
            lock (gate)
            {
                Load();
                if (byName.TryGetValue(kind + "/" + name, out int id))
                    return id;
                // aapt keeps names as written; Xamarin's field names may differ in case only
                foreach (var e in byName)
                    if (string.Equals(e.Key, kind + "/" + name, StringComparison.OrdinalIgnoreCase))
                        return e.Value;
                return 0;
            }
        }

        /// <summary>Resolves "@+id/x", "@id/x", "@string/x", "@android:color/x" to its id (0 if unknown).</summary>
        internal static int Resolve(string reference)
        {
            if (string.IsNullOrEmpty(reference) || reference[0] != '@')
                return 0;
            string r = reference.Substring(1).TrimStart('+');
            bool framework = r.StartsWith("android:", StringComparison.Ordinal);
            if (framework)
                r = r.Substring(8);
            int slash = r.IndexOf('/');
            if (slash < 0)
                return 0;
            return IdOf((framework ? "android:" : "") + r.Substring(0, slash), r.Substring(slash + 1));
        }

        /// <summary>The file of a resource id under Resources/&lt;kind&gt;*/ (any qualifier folder), or null.</summary>
        internal static string FileOf(int id)
        {
            var e = Lookup(id);
            return e == null ? null : FindFile(e.Value.Key, e.Value.Value);
        }

        internal static string FindFile(string kind, string name)
        {
            string root = ResourceDirectory;
            if (!Directory.Exists(root))
                return null;
            // Folders are tried shortest name first, so the unqualified folder (for example
            // "layout") is found before "layout-land" or any other qualifier folder. Android
            // instead picks the folder that best matches the device's current configuration.
            foreach (string dir in Directory.GetDirectories(root).OrderBy(d => d.Length))
            {
                string folder = Path.GetFileName(dir);
                if (!(folder.Equals(kind, StringComparison.OrdinalIgnoreCase) || folder.StartsWith(kind + "-", StringComparison.OrdinalIgnoreCase)))
                    continue;
                foreach (string file in Directory.GetFiles(dir))
                {
                    string fileName = Path.GetFileName(file);
                    string bare = fileName.EndsWith(".9.png", StringComparison.OrdinalIgnoreCase)
                        ? fileName.Substring(0, fileName.Length - 6)
                        : Path.GetFileNameWithoutExtension(file);
                    if (bare.Equals(name, StringComparison.OrdinalIgnoreCase))
                        return file;
                }
            }
            return null;
        }

        /// <summary>The XML of a layout or menu id.</summary>
        internal static XElement LoadXml(int id)
        {
            string file = FileOf(id);
            if (file == null)
            {
                var e = Lookup(id);
                throw new Android.Content.Res.Resources.NotFoundException(e == null
                    ? "Resource ID #0x" + id.ToString("x")
                    : "Resource file of " + e.Value.Key + "/" + e.Value.Value + " not found under " + ResourceDirectory);
            }
            return XDocument.Load(file).Root;
        }

        /// <summary>Every named element of Resources/values*/*.xml, keyed "kind/name" (string-array and
        /// integer-array count as "array").</summary>
        private static Dictionary<string, XElement> Values
        {
            get
            {
                lock (gate)
                {
                    if (values != null)
                        return values;
                    var v = new Dictionary<string, XElement>(StringComparer.Ordinal);
                    string root = ResourceDirectory;
                    if (Directory.Exists(root))
                    {
                        // Longer folder names load first, and later files overwrite the same
                        // "kind/name" key. So whenever the plain "values" folder defines a name,
                        // its definition wins. Android instead takes the value from the qualifier
                        // folder that best matches the current configuration.
                        foreach (string dir in Directory.GetDirectories(root, "values*").OrderByDescending(d => d.Length))
                            foreach (string file in Directory.GetFiles(dir, "*.xml"))
                                foreach (XElement e in XDocument.Load(file).Root.Elements())
                                {
                                    string name = (string)e.Attribute("name");
                                    if (name == null)
                                        continue;
                                    string kind = e.Name.LocalName;
                                    if (kind == "string-array" || kind == "integer-array")
                                        kind = "array";
                                    if (kind == "item" && e.Attribute("type") != null)
                                        kind = (string)e.Attribute("type");
                                    v[kind + "/" + name] = e;
                                }
                    }
                    return values = v;
                }
            }
        }

        private static XElement Value(string kind, int id)
        {
            var e = Lookup(id);
            if (e == null || !Values.TryGetValue(kind + "/" + e.Value.Value, out XElement x))
                throw new Android.Content.Res.Resources.NotFoundException(e == null
                    ? "Resource ID #0x" + id.ToString("x")
                    : kind + "/" + e.Value.Value + " not found in " + Path.Combine(ResourceDirectory, "values"));
            return x;
        }

        /// <summary>Text of a value or text attribute (a literal, or "@string/x"), with references followed and escapes removed.</summary>
        internal static string Text(string raw)
        {
            if (raw == null)
                return "";
            if (raw.StartsWith("@", StringComparison.Ordinal) && raw.Contains("/"))
            {
                string kind = raw.Substring(1, raw.IndexOf('/') - 1);
                if (Values.TryGetValue(kind + "/" + raw.Substring(raw.IndexOf('/') + 1), out XElement x))
                    return Text(x.Value);
            }
            // Only the ends are trimmed: runs of whitespace inside an unquoted string stay as
            // written. Android's resource compiler collapses such runs to a single space.
            string s = raw.Trim();
            if (s.Length >= 2 && s[0] == '"' && s[s.Length - 1] == '"')
                s = s.Substring(1, s.Length - 2);
            var b = new System.Text.StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length)
                {
                    b.Append(s[i]);
                    continue;
                }
                char c = s[++i];
                if (c == 'u' && i + 4 < s.Length && int.TryParse(s.Substring(i + 1, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out int u))
                {
                    b.Append((char)u);
                    i += 4;
                }
                else
                    b.Append(c == 'n' ? '\n' : c == 't' ? '\t' : c);
            }
            return b.ToString();
        }

        internal static string GetString(int id) => Text(Value("string", id).Value);

        internal static string[] GetStringArray(int id) => Value("array", id).Elements("item").Select(i => Text(i.Value)).ToArray();

        internal static int GetColor(int id)
        {
            if (id == Android.Resource.Color.Transparent)
                return 0;
            // A framework color other than Transparent is looked up by its bare name among the
            // app's own values files. It throws NotFoundException when the app does not define it,
            // whereas Android resolves framework colors from the platform's resources.
            return ParseColor(Value("color", id).Value.Trim());
        }

        /// <summary>"#RGB", "#ARGB", "#RRGGBB", "#AARRGGBB" or "@color/x" as an ARGB int.</summary>
        internal static int ParseColor(string s)
        {
            if (s.StartsWith("@", StringComparison.Ordinal))
            {
                int id = Resolve(s);
                if (id == 0)
                    throw new ArgumentException("Unknown color " + s);
                return GetColor(id);
            }
            if (!s.StartsWith("#", StringComparison.Ordinal))
                throw new ArgumentException("Unknown color " + s);
            string h = s.Substring(1);
            if (h.Length == 3 || h.Length == 4)
                h = string.Concat(h.Select(c => new string(c, 2)));
            uint v = uint.Parse(h, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            if (h.Length == 6)
                v |= 0xFF000000;
            else if (h.Length != 8)
                throw new ArgumentException("Unknown color " + s);
            return unchecked((int)v);
        }
    }
}
