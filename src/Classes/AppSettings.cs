/*
 * Stores and reads per-user values under one fixed registry root, with an optional subkey path
 * added to it. Reads convert the stored value to the type of the caller's default, so the caller
 * can cast the result to that type.
 */
using System;
using System.Globalization;
using Microsoft.Win32;

namespace WellaFen.RennoVik.Classes
{
    /// <summary>
    /// Per-user values kept in the registry under HKEY_CURRENT_USER\Software\WellaFen\RennoVik.
    /// </summary>
    internal static class AppSettings
    {
        private const string RootKey = @"Software\WellaFen\RennoVik";

        public static void SetRegistryValue(string key, string valueName, object value)
        {
            // CreateSubKey opens the key, or creates it and any missing parents, so a write needs
            // no check that the key exists.
            using (RegistryKey regKey = Registry.CurrentUser.CreateSubKey(GetKeyPath(key)))
            {
                regKey.SetValue(valueName, value);
            }
        }

        public static object GetRegistryValue(string key, string valueName, object defaultValue)
        {
            bool isUserValue;
            return GetRegistryValue(key, valueName, defaultValue, out isUserValue);
        }

        /// <summary>
        /// Returns the stored value in the type of defaultValue, or defaultValue when none is
        /// stored.
        /// </summary>
        public static object GetRegistryValue(string key, string valueName, object defaultValue, out bool isUserValue)
        {
            object value = null;
            // OpenSubKey returns null when the key does not exist, which leaves value null and
            // returns the default.
            using (RegistryKey regKey = Registry.CurrentUser.OpenSubKey(GetKeyPath(key)))
            {
                if (regKey != null)
                    value = regKey.GetValue(valueName);
            }
            // isUserValue is true whenever a value was found, even if it equals the default.
            isUserValue = value != null;
            if (value == null)
                return defaultValue;
            if (defaultValue == null)
                return value;
            Type type = defaultValue.GetType();
            if (type.IsInstanceOfType(value))
                return value;
            if (type.IsEnum)
                return (value is string) ? Enum.Parse(type, (string)value) : Enum.ToObject(type, value);
            // Example: the string "42" is stored and the default is (int)0, so ChangeType gives
            // 42. Text that cannot be converted throws rather than falling back to the default.
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        private static string GetKeyPath(string key)
        {
            return String.IsNullOrEmpty(key) ? RootKey : RootKey + "\\" + key;
        }
    }
}
