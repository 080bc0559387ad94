// Stand-in for BepInEx, the loader that hosts the plug-in: only the members the plug-in calls.
// ConfigFile does the real work, handing the file to ini-parser.
using System.Globalization;
using System.Reflection;
using BepInEx.Configuration;
using BepInEx.Logging;
using IniParser;
using IniParser.Model;
using UnityEngine;

namespace BepInEx
{
    public class BepInPlugin : Attribute
    {
        public string GUID { get; }
        public string Name { get; }

        /// <summary>
        /// The Version argument is dropped here, whereas BepInEx keeps it as the attribute's
        /// Version property.
        /// </summary>
        public BepInPlugin(string GUID, string Name, string Version) {
            this.GUID = GUID;
            this.Name = Name;
        }
    }

    public abstract class BaseUnityPlugin : MonoBehaviour
    {
        public ConfigFile Config { get; }
        protected ManualLogSource Logger { get; }

        // The working folder stands for the game's root.
        protected BaseUnityPlugin() {
            var info = GetType().GetCustomAttribute<BepInPlugin>();
            Logger = Logging.Logger.CreateLogSource(info.Name);
            Config = new ConfigFile(Path.Combine("BepInEx", "config", info.GUID + ".cfg"));
        }
    }
}

namespace BepInEx.Configuration
{
    public class ConfigFile
    {
        private readonly string path;
        private readonly FileIniDataParser parser = new FileIniDataParser();
        private readonly IniData data;

        public ConfigFile(string path) {
            this.path = path;
            parser.Parser.Configuration.CommentString = "#";
            data = File.Exists(path) ? parser.ReadFile(path) : new IniData();
        }

        public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, string description) {
            return Bind(section, key, defaultValue, new ConfigDescription(description));
        }

        // Returns the value the file holds, else the default, and writes the file back with it.
        public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, ConfigDescription configDescription) {
            var text = data[section][key];
            var value = text == null ? defaultValue : (T)Convert.ChangeType(text, typeof(T), CultureInfo.InvariantCulture);
            if (configDescription.AcceptableValues != null)
                value = (T)configDescription.AcceptableValues.Clamp(value);
            data[section][key] = Convert.ToString(value, CultureInfo.InvariantCulture);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            parser.WriteFile(path, data);
            return new ConfigEntry<T>(value);
        }
    }

    public class ConfigEntry<T>
    {
        /// <summary>
        /// Value is read-only here, whereas in BepInEx a ConfigEntry's Value can be set and the
        /// change is saved to the file.
        /// </summary>
        public T Value { get; }

        internal ConfigEntry(T value) {
            Value = value;
        }
    }

    public class ConfigDescription
    {
        public AcceptableValueBase AcceptableValues { get; }

        /// <summary>
        /// The description text is discarded here, so the written file has no description comments,
        /// which BepInEx writes above each setting.
        /// </summary>
        public ConfigDescription(string description, AcceptableValueBase acceptableValues = null) {
            AcceptableValues = acceptableValues;
        }
    }

    public abstract class AcceptableValueBase
    {
        public abstract object Clamp(object value);
    }

    public class AcceptableValueRange<T> : AcceptableValueBase where T : IComparable
    {
        private readonly T min;
        private readonly T max;

        public AcceptableValueRange(T min, T max) {
            this.min = min;
            this.max = max;
        }

        public override object Clamp(object value) {
            var v = (T)value;
            return v.CompareTo(min) < 0 ? min : v.CompareTo(max) > 0 ? max : v;
        }
    }
}

namespace BepInEx.Logging
{
    public class ManualLogSource
    {
        private readonly string sourceName;

        public ManualLogSource(string sourceName) {
            this.sourceName = sourceName;
        }

        public void LogInfo(object data) {
            Console.WriteLine($"[Info: {sourceName}] {data}");
        }

        public void LogError(object data) {
            Console.WriteLine($"[Error: {sourceName}] {data}");
        }
    }

    public static class Logger
    {
        public static ManualLogSource CreateLogSource(string sourceName) {
            return new ManualLogSource(sourceName);
        }
    }
}
