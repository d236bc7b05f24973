/*
 * Generic base for plugin settings, holding a string key, a typed value, a label and a read-only
 * flag.
 */
using System;
using System.Security.Permissions;

namespace Brarovo.Front.Api.V4.Data.Settings
{
    [Serializable]
    public abstract class BaseSetting<T> : ISetting
    {
        public string Key { get; set; }
        public T Value { get; set; }
        public string LabelText { get; set; }
        public bool IsReadonly { get; set; }

        /// <summary>
        /// Key and labelText must be non-null here, but the public setters apply no such check
        /// later. Value may be null or default.
        /// </summary>
        protected BaseSetting(string key, T value, string labelText, bool isReadonly)
        {
            if (key == null)
                throw new ArgumentNullException("key");
            if (labelText == null)
                throw new ArgumentNullException("labelText");

            Key = key;
            Value = value;
            LabelText = labelText;
            IsReadonly = isReadonly;
        }
    }
}
