// Stand-in for Plugin.Settings (Xam.Plugins.Settings): CrossSettings.Current, an ISettings whose values
// (string, int, bool) are kept, as the plug-in does on Android, in the app's default shared preferences:
// shared_prefs/<package>_preferences.xml in the Android stand-in's data folder (Android's file format,
// which PreferenceManager.GetDefaultSharedPreferences there reads too). Values outlive the program.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.StandIn;
using Plugin.Settings.Abstractions;

namespace Plugin.Settings.Abstractions
{
    public interface ISettings
    {
        string GetValueOrDefault(string key, string defaultValue);

        int GetValueOrDefault(string key, int defaultValue);

        bool GetValueOrDefault(string key, bool defaultValue);

        void AddOrUpdateValue(string key, string value);

        void AddOrUpdateValue(string key, int value);

        void AddOrUpdateValue(string key, bool value);
    }
}

namespace Plugin.Settings
{
    public static class CrossSettings
    {
        private static readonly Lazy<ISettings> current = new Lazy<ISettings>(() => new SettingsImplementation());

        public static ISettings Current => current.Value;
    }

    /// <summary>A value is an element of the kind of its type: &lt;string name="k"&gt;v&lt;/string&gt;,
    /// &lt;int name="k" value="1"/&gt;, &lt;boolean name="k" value="true"/&gt;. A key held under another kind
    /// reads as missing (the default).</summary>
    internal sealed class SettingsImplementation : ISettings
    {
        private readonly object gate = new object();

        private static string File => Path.Combine(Host.DataDirectory, "shared_prefs", Host.PackageName + "_preferences.xml");

        public string GetValueOrDefault(string key, string defaultValue) => Find("string", key)?.Value ?? defaultValue;

        public int GetValueOrDefault(string key, int defaultValue)
        {
            XElement e = Find("int", key);
            return e == null ? defaultValue : int.Parse((string)e.Attribute("value"), CultureInfo.InvariantCulture);
        }

        public bool GetValueOrDefault(string key, bool defaultValue)
        {
            XElement e = Find("boolean", key);
            return e == null ? defaultValue : (string)e.Attribute("value") == "true";
        }

        public void AddOrUpdateValue(string key, string value) => Write(key, new XElement("string", new XAttribute("name", key), value ?? ""));

        public void AddOrUpdateValue(string key, int value)
            => Write(key, new XElement("int", new XAttribute("name", key), new XAttribute("value", value.ToString(CultureInfo.InvariantCulture))));

        public void AddOrUpdateValue(string key, bool value)
            => Write(key, new XElement("boolean", new XAttribute("name", key), new XAttribute("value", value ? "true" : "false")));

        private XElement Find(string kind, string key)
        {
            lock (gate)
                return Load().Root.Elements(kind).FirstOrDefault(e => (string)e.Attribute("name") == key);
        }

        private void Write(string key, XElement value)
        {
            lock (gate)
            {
                XDocument doc = Load();
                doc.Root.Elements().Where(e => (string)e.Attribute("name") == key).Remove();
                doc.Root.Add(value);
                Directory.CreateDirectory(Path.GetDirectoryName(File));
                doc.Save(File);
            }
        }

        private static XDocument Load()
            => System.IO.File.Exists(File) ? XDocument.Load(File) : new XDocument(new XDeclaration("1.0", "utf-8", "yes"), new XElement("map"));
    }
}
