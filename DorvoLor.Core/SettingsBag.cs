/*
 * A string-keyed dictionary of settings whose accessors take SettingsKeys values and use each
 * key's ToString name as the dictionary key. Values written and read with the same enum value
 * therefore meet at the same entry.
 */
using System;
using System.Collections.Generic;

namespace DorvoLor.Core
{
    public class SettingsBag : Dictionary<string, object>
    {
        /// <summary>
        /// Adds the key when it is absent and overwrites it otherwise, so repeated calls keep one
        /// entry per key.
        /// </summary>
        public void SetValue(SettingsKeys key, object value)
        {
            if (!ContainsKey(key.ToString()))
            {
                Add(key.ToString(), value);
            }
            else
            {
                this[key.ToString()] = value;
            }
        }

        /// <summary>
        /// Unlike the typed getters below, this and GetString throw KeyNotFoundException for a
        /// missing key, and GetString also throws when the stored value is null.
        /// </summary>
        public object GetObject(SettingsKeys key)
        {
            return this[key.ToString()];
        }

        public string GetString(SettingsKeys key)
        {
            return this[key.ToString()].ToString();
        }

        /// <summary>
        /// A missing key yields false here, 0 from GetInt and null from GetDateTime. Present values
        /// go through the ToBool, ToInt and ToDateTime conversions.
        /// </summary>
        public bool GetBool(SettingsKeys key)
        {
            return ContainsKey(key.ToString()) ? this[key.ToString()].ToBool() : false;
        }

        public int GetInt(SettingsKeys key)
        {
            if (ContainsKey(key.ToString()))
            {
                return this[key.ToString()].ToInt();
            }
            return 0;
        }

        public DateTime? GetDateTime(SettingsKeys key)
        {
            if (ContainsKey(key.ToString()))
            {
                return this[key.ToString()].ToDateTime();
            }
            return null;
        }
    }
}
