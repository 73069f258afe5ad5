// Stand-in for the BepInEx mod loader: the plug-in attributes and base class, the config folder,
// and config files kept on disk as ini files (read and written by ini-parser).
using System;
using System.Globalization;
using System.IO;
using IniParser;
using IniParser.Model;
using UnityEngine;

namespace BepInEx
{
    public abstract class BaseUnityPlugin : MonoBehaviour
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class BepInPlugin : Attribute
    {
        public BepInPlugin(string GUID, string Name, string Version)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class BepInDependency : Attribute
    {
        [Flags]
        public enum DependencyFlags
        {
            HardDependency = 1
        }

        public BepInDependency(string DependencyGUID, DependencyFlags Flags)
        {
        }
    }

    public static class Paths
    {
        // The loader sets this before any plug-in loads.
        public static string ConfigPath = Path.Combine(Directory.GetCurrentDirectory(), "BepInEx", "config");
    }
}

namespace BepInEx.Configuration
{
    public class ConfigEntry<T>
    {
        public T Value { get; set; }
    }

    // Binding a setting reads its saved value, or writes the default to the file when there is
    // none. A saved value that doesn't parse leaves the default.
    public class ConfigFile
    {
        readonly FileIniDataParser parser = new FileIniDataParser();
        readonly IniData data;
        readonly string configFilePath;

        public ConfigFile(string configPath, bool saveOnInit)
        {
            configFilePath = configPath;
            data = File.Exists(configPath) ? parser.ReadFile(configPath) : new IniData();
            if (saveOnInit)
                Save();
        }

        public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, string description = null)
        {
            var entry = new ConfigEntry<T> { Value = defaultValue };
            if (!data.Sections.ContainsSection(section))
                data.Sections.AddSection(section);
            string saved = data[section][key];
            if (saved == null)
            {
                data[section][key] = Convert.ToString(defaultValue, CultureInfo.InvariantCulture);
                if (description != null)
                    data[section].GetKeyData(key).Comments.Add(" " + description);
                Save();
            }
            else
            {
                try
                {
                    entry.Value = (T)Convert.ChangeType(saved, typeof(T), CultureInfo.InvariantCulture);
                }
                catch (Exception e) when (e is FormatException || e is OverflowException)
                {
                }
            }
            return entry;
        }

        void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(configFilePath));
            parser.WriteFile(configFilePath, data);
        }
    }
}
