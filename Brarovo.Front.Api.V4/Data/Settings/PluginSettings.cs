/*
 * Holds a plugin's list of settings together with identifying data, and looks up typed values by
 * key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Security.Permissions;

namespace Brarovo.Front.Api.V4.Data.Settings
{
    [Serializable]
    public sealed class PluginSettings : IPluginSettings
    {
        private readonly List<ISetting> settings;

        public Guid PluginKey { get; set; }
        public Guid? BoundEntityId { get; set; }
        public int Version { get; set; }
        public string DisplayName { get; set; }

        public PluginSettings(Guid pluginKey, Guid? boundEntityId, int version, List<ISetting> settings)
        {
            PluginKey = pluginKey;
            BoundEntityId = boundEntityId;
            Version = version;
            this.settings = settings;
        }

        /// <summary>
        /// SingleOrDefault throws InvalidOperationException when two settings share the key. A
        /// missing key or a setting of another type both give default(TValue).
        /// </summary>
        public TValue TryGetValue<TSetting, TValue>(string key) where TSetting : BaseSetting<TValue>
        {
            var setting = settings.SingleOrDefault(s => s.Key == key) as TSetting;

            if (setting == null)
                return default(TValue);

            return setting.Value;
        }

        public TValue TryGetValue<TValue>(string key)
        {
            // Example: a CheckBox under key "a" looked up as TryGetValue<string>("a") fails the
            // cast to BaseSetting<string>, so null is returned rather than the bool.
            var setting = settings.SingleOrDefault(s => s.Key == key) as BaseSetting<TValue>;

            if (setting == null)
                return default(TValue);

            return setting.Value;
        }

        public TSetting TryGetSetting<TSetting>(string key) where TSetting : class, ISetting
        {
            return settings.SingleOrDefault(s => s.Key == key) as TSetting;
        }

        /// <summary>
        /// Returns the internal list itself, so changes made through it alter later lookups.
        /// </summary>
        public IList<ISetting> GetSettings()
        {
            return settings;
        }
    }
}
