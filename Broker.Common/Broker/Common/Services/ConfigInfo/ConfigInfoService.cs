/*
 * Keeps one Configuration loaded from a .config path and hands out, replaces and saves its named
 * sections, with every access under one lock. Get returns a stored section of the asked type or
 * adds a default-constructed one under that key. Set swaps or removes a section. Changes from Get
 * and Set stay in memory until Save writes them.
 */
namespace Broker.Common.Services.ConfigInfo {
    using System;
    using System.Configuration;

    using Broker.Common.Types;

    /// <summary>
    /// Sections of this assembly's own .config file (Broker.Common.dll.config beside the dll),
    /// e.g. "broker". A section missing from the file is created with its defaults.
    /// </summary>
    internal class ConfigInfoService : IConfigInfoService {
        private readonly object _lock = new();
        private readonly Configuration _config;

        /// <summary>
        /// The default path is the loaded assembly's file path with ".config" appended.
        /// </summary>
        public ConfigInfoService() : this(typeof(ConfigInfoService).Assembly.Location + ".config") {
        }

        internal ConfigInfoService(string configPath) {
            _config = Utilities.GetConfig(configPath);
        }

        public T Get<T>(string key) where T : ConfigurationSection {
            lock (_lock) {
                if (_config.GetSection(key) is T section)
                    return section;

                section = Activator.CreateInstance<T>();
                _config.Sections.Add(key, section);
                return section;
            }
        }

        public void Set<T>(string sectionName, T? newValue) where T : ConfigurationSection {
            lock (_lock) {
                if (_config.Sections[sectionName] != null)
                    _config.Sections.Remove(sectionName);

                if (newValue != null)
                    _config.Sections.Add(sectionName, newValue);
            }
        }

        public void Save(string sectionName) {
            lock (_lock) {
                // ForceSave makes the named section be written even when none of its values
                // changed.
                if (_config.Sections[sectionName] is { } section)
                    section.SectionInformation.ForceSave = true;

                _config.Save(ConfigurationSaveMode.Modified);
            }
        }
    }
}
