/*
 * Holds application settings and resolves each value from, in order, an in-memory edit, a registry
 * value read through AppSettings, the appSettings section of the executable's configuration and
 * finally a built-in default. Load returns a read-only root instance. CreateWriteInstance derives
 * an editable instance that records assignments in a dictionary until Save writes them through
 * AppSettings.SetRegistryValue. After writing, Save raises the root's Changed event and then runs
 * any delegates registered with AddSaveDelegate. Each setting is described by a static PropInfo
 * whose default value also fixes the type its property getter casts to.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text;
using System.Configuration;
using System.ComponentModel;
using System.Security.Cryptography;

using WellaFen.RennoVik;


namespace WellaFen.RennoVik.Classes
{
    /// <summary>
    /// User settings.
    /// </summary>
    sealed class UserSettings
    {
        /// <summary>
        /// Load user settings.
        /// </summary>
        public static UserSettings Load()
        {
            // Opens the configuration that belongs to the running executable.
            string configFileName = Application.ExecutablePath;
            System.Configuration.Configuration configuration = ConfigurationManager.OpenExeConfiguration(configFileName);
            // The result has no edits and no root and is read-only, so its setters throw; it
            // serves as the root that write instances report to.
            return new UserSettings(configuration, null, true);
        }

        /// <summary>
        /// Save user settings.
        /// </summary>
        public void Save()
        {
            // Only a write instance collects edits, and the dictionary is created on the first
            // changed value. With no edits nothing is written and Changed is not raised, but the
            // save delegates below still run. Edits are not cleared after saving.
            if (editedProperties != null)
            {
                foreach (KeyValuePair<PropInfo, object> pair in editedProperties)
                {
                    // The property name may hold a backslash path: the last block is the value
                    // name and the earlier blocks, rejoined with single backslashes, form the
                    // section. For example A\B\C gives section A\B and name C, while ProxyPort
                    // gives section "" and name ProxyPort. RemoveEmptyEntries drops doubled or
                    // edge backslashes, so a name made only of backslashes yields zero blocks.
                    string[] blocks = pair.Key.Name.Split(new char[] {'\\'}, StringSplitOptions.RemoveEmptyEntries);
                    if (blocks.Length == 0)
                        throw new ApplicationException("Internal error saving settings, ZERO blocks.");
                    string name = blocks[blocks.Length - 1];
                    StringBuilder sb = new StringBuilder();
                    for (int i = 0; i < blocks.Length - 1; i++)
                    {
                        if (sb.Length > 0)
                            sb.Append("\\");
                        sb.AppendFormat("{0}", blocks[i]);
                    }
                    // Encoded string properties are encrypted here and decrypted again by
                    // GetProperty, so the stored form differs from what the getter returns.
                    AppSettings.SetRegistryValue(sb.ToString(), name, Encode(pair.Key, pair.Value));
                }

                // Notifies listeners on the root this write instance came from, not on this
                // instance, so subscribers attached to the object returned by Load see saved
                // changes.
                rootSettings.RaiseChanged();
            }
            if (onSaveDelegates != null)
            {
                // Delegates run after the values are written and Changed has fired, in the
                // dictionary's enumeration order.
                foreach (UserSettingsSaveDelegate onSaveDelegate in onSaveDelegates.Values)
                {
                    onSaveDelegate();
                }
            }
        }

        /// <summary>
        /// Add save delegate.
        /// </summary>
        public void AddSaveDelegate(string name, UserSettingsSaveDelegate onSaveDelegate)
        {
            // Only write instances accept delegates; registering a second delegate under an
            // existing name replaces the first.
            if (isReadonly)
                throw new ApplicationException("Global user settings is not editable.");
            if (onSaveDelegates == null)
                onSaveDelegates = new Dictionary<string, UserSettingsSaveDelegate>();
            onSaveDelegates[name] = onSaveDelegate;
        }

        /// <summary>
        /// Settings changed event.
        /// </summary>
        public event EventHandler Changed
        {
            // Subscriptions go into the private changed field, which RaiseChanged invokes; Save on
            // a write instance raises it on its root.
            add
            {
                this.changed += value;
            }
            remove
            {
                this.changed -= value;
            }
        }

        /// <summary>
        /// Create a new instance that will account all assignment of new property values.
        /// </summary>
        public UserSettings CreateWriteInstance()
        {
            // The new instance shares this configuration, starts with no edits and keeps this
            // instance as its root. Unedited properties still read through the registry and
            // configuration, and its Save notifies this instance's Changed subscribers.
            return new UserSettings(configuration, this, false);
        }

        /// <summary>
        /// Create a read-only copy of this instance, including edited property values.
        /// </summary>
        public UserSettings Copy()
        {
            // The copy gets a new dictionary holding the same keys and values, so later edits on
            // either side do not show in the other; it has no root and is read-only.
            UserSettings us = new UserSettings(configuration, null, true);
            if (editedProperties != null)
            {
                us.editedProperties = new Dictionary<PropInfo, object>();
                foreach (KeyValuePair<PropInfo, object> pair in editedProperties)
                {
                    us.editedProperties.Add(pair.Key, pair.Value);
                }
            }
            return us;
        }

        /// <summary>
        /// Save calls this on rootSettings.
        /// </summary>
        void RaiseChanged()
        {
            if (changed != null)
                changed(this, EventArgs.Empty);
        }

        UserSettings(System.Configuration.Configuration configuration, UserSettings rootSettings, bool isReadonly)
        {
            this.rootSettings = rootSettings;
            this.configuration = configuration;
            this.isReadonly = isReadonly;
        }
        
        /// <summary>
        /// Null until SetProperty records the first value that differs from the effective one. Keys
        /// are the static PropInfo instances, and PropInfo does not override equality, so lookups
        /// match by reference.
        /// </summary>
        Dictionary<PropInfo, object> editedProperties;
        /// <summary>
        /// Keyed by the name given to AddSaveDelegate; null until the first registration.
        /// </summary>
        Dictionary<string, UserSettingsSaveDelegate> onSaveDelegates;
        System.Configuration.Configuration configuration;
        /// <summary>
        /// True for instances made by Load and Copy; SetProperty and AddSaveDelegate throw when it
        /// is set.
        /// </summary>
        bool isReadonly;
        
        #region settings properties
        
        /// <summary>
        /// Arguments are name, section, default value, whether a registry value may override the
        /// configuration, and whether stored strings are encrypted. The default's runtime type
        /// picks both the configuration TypeConverter and the cast in the property getter, so
        /// EnableAutoUpdates reads as BooleanEx.
        /// </summary>
        static PropInfo PropEnableAutoUpdates = new PropInfo("EnableAutoUpdates", null, BooleanEx.Undefined, true, false);
        static PropInfo PropExternTextEditor = new PropInfo("ExternTextEditor", null, String.Empty, true, false);
        static PropInfo PropExternHexEditor = new PropInfo("ExternHexEditor", null, String.Empty, true, false);
        static PropInfo PropUseProxy = new PropInfo("UseProxy", null, false, true, false);
        static PropInfo PropProxyServer = new PropInfo("ProxyServer", null, String.Empty, true, false);
        /// <summary>
        /// The default is boxed as short so the (short) unboxing in ProxyPort succeeds and
        /// Object.Equals in SetProperty compares short with short.
        /// </summary>
        static PropInfo PropProxyPort = new PropInfo("ProxyPort", null, (short)0, true, false);
        static PropInfo PropProxyTimeout = new PropInfo("ProxyTimeout", null, 20, true, false);
        static PropInfo PropProxyUsr = new PropInfo("ProxyUsr", null, String.Empty, true, false);
        static PropInfo PropProxyPwd = new PropInfo("ProxyPwd", null, String.Empty, true, true);
        /// <summary>
        /// Encode and Decode act only on string values, so the encode flag changes nothing while
        /// this value is an int.
        /// </summary>
        static PropInfo PropPreviewLineCount = new PropInfo("PreviewLineCount", null, 10, true, true);
        static PropInfo PropDeleteToRecycleBin = new PropInfo("DeleteToRecycleBin", null, true, true, false);
        /// <summary>
        /// The stored key is ExpandCopyPath, while the property is AlwaysExpandCopyPath.
        /// </summary>
        static PropInfo PropAlwaysExpandCopyPath = new PropInfo("ExpandCopyPath", null, false, true, false);

        #endregion // settings properties

        /// <summary>
        /// Set only on write instances; Save raises Changed through it.
        /// </summary>
        UserSettings rootSettings;
        EventHandler changed;

        #region properties

        /// <summary>
        /// Each property below casts the boxed result of GetProperty to the type of its PropInfo
        /// default; a stored value of another type makes that cast throw InvalidCastException.
        /// </summary>
        public BooleanEx EnableAutoUpdates
        {
            get
            {
                return (BooleanEx)GetProperty(PropEnableAutoUpdates);
            }
            set
            {
                SetProperty(PropEnableAutoUpdates, value);
            }
        }

        public string ExternTextEditor
        {
            get
            {
                return (string)GetProperty(PropExternTextEditor);
            }
            set
            {
                SetProperty(PropExternTextEditor, value);
            }
        }

        public string ExternHexEditor
        {
            get
            {
                return (string)GetProperty(PropExternHexEditor);
            }
            set
            {
                SetProperty(PropExternHexEditor, value);
            }
        }

        public bool UseProxy
        {
            get
            {
                return (bool)GetProperty(PropUseProxy);
            }
            set
            {
                SetProperty(PropUseProxy, value);
            }
        }

        public string ProxyServer
        {
            get
            {
                return (string)GetProperty(PropProxyServer);
            }
            set
            {
                SetProperty(PropProxyServer, value);
            }
        }

        public short ProxyPort
        {
            get
            {
                return (short)GetProperty(PropProxyPort);
            }
            set
            {
                SetProperty(PropProxyPort, value);
            }
        }

        public string ProxyUser
        {
            get
            {
                return (string)GetProperty(PropProxyUsr);
            }
            set
            {
                SetProperty(PropProxyUsr, value);
            }
        }

        public string ProxyPwd
        {
            get
            {
                return (string)GetProperty(PropProxyPwd);
            }
            set
            {
                SetProperty(PropProxyPwd, value);
            }
        }

        public int ProxyTimeout
        {
            get
            {
                return (int)GetProperty(PropProxyTimeout);
            }
            set
            {
                SetProperty(PropProxyTimeout, value);
            }
        }

        public int PreviewLineCount
        {
            get
            {
                return (int)GetProperty(PropPreviewLineCount);
            }
            set
            {
                SetProperty(PropPreviewLineCount, value);
            }
        }

        /// <summary>
        /// Indicates whether files or folders will be deleted to Recycle Bin.
        /// </summary>
        public bool DeleteToRecycleBin
        {
            get
            {
                return (bool)GetProperty(PropDeleteToRecycleBin);
            }
            set
            {
                SetProperty(PropDeleteToRecycleBin, value);
            }
        }

        /// <summary>
        /// Indicates whether copying path will be done using expanded environment variables.
        /// </summary>
        public bool AlwaysExpandCopyPath
        {
            get
            {
                return (bool)GetProperty(PropAlwaysExpandCopyPath);
            }
            set
            {
                SetProperty(PropAlwaysExpandCopyPath, value);
            }
        }

        #endregion // properties

        #region private methods

        /// <summary>
        /// Refuses read-only instances and properties that do not allow user values. The new value
        /// is compared with the effective one, meaning the pending edit if any, else the result of
        /// GetProperty, and an equal value records nothing. For example, with ProxyTimeout
        /// resolving to 20, setting 20 adds no entry and setting 30 stores 30 until Save.
        /// </summary>
        void SetProperty(PropInfo property, object value)
        {
            if (isReadonly)
                throw new ApplicationException("Global user settings is not editable.");
            if (!property.AllowUserRefine)
                throw new ApplicationException(String.Format("Property {0} cannot be redefined by user.", property.Name));
            object oldValue = null;
            if (editedProperties == null || !editedProperties.TryGetValue(property, out oldValue))
                oldValue = GetProperty(property);
            if (Object.Equals(oldValue, value))
                return;
            if (editedProperties == null)
                editedProperties = new Dictionary<PropInfo, object>();
            editedProperties[property] = value;
        }

        /// <summary>
        /// The registry is read with the section and the plain name, while the configuration key
        /// joins them as Section\Name; with a null or empty section both are just the name.
        /// </summary>
        object GetProperty(PropInfo property)
        {
            if (property == null) throw new ArgumentNullException("property");

            string name, section;
            if (String.IsNullOrEmpty(property.Section))
            {
                section = "";
                name = property.Name;
            }
            else
            {
                section = property.Section;
                name = property.Section + "\\" + property.Name;
            }
            
            // Properties that do not allow user values skip edits and the registry and go straight
            // to the configuration.
            if (property.AllowUserRefine)
            {
                object value;
                if (editedProperties != null && editedProperties.TryGetValue(property, out value))
                {
                    return value;
                }
                else
                {
                    bool isUserValue;                    
                    // The returned value is used only when isUserValue is true; otherwise lookup
                    // falls through to the configuration file.
                    object regValue = AppSettings.GetRegistryValue(section, property.Name, property.DefaultValue, out isUserValue);
                    if (isUserValue)
                        return Decode(property, regValue);
                }
            }

            KeyValueConfigurationElement kv = configuration.AppSettings.Settings[name];
            if (kv != null)
            {
                string stringValue = kv.Value;
                // The converter is chosen from the default's type, so a configuration string of
                // "30" for ProxyTimeout becomes the int 30, and a string it cannot parse makes
                // ConvertFromString throw. GetType needs a non-null default, which each PropInfo
                // above has.
                TypeConverter tc = TypeDescriptor.GetConverter(property.DefaultValue.GetType());
                if (tc != null)
                    return Decode(property, tc.ConvertFromString(stringValue));
            }
            return Decode(property, property.DefaultValue); // default value
        }

        /// <summary>
        /// Reverses Encode. Non-encoded properties and non-string values pass through, and an empty
        /// string stays empty. A value that fails to decrypt with CryptographicException reads as
        /// an empty string instead of throwing.
        /// </summary>
        object Decode(PropInfo property, object value)
        {
            if (!property.Encode || !(value is string))
                return value;

            string source = (string)value;
            if (source.Length == 0)
                return source;
            object result;
            try
            {
                result = CryptographyHelper.DecodeFromBase64(CryptographyAlgo.AES, property.Name, source);
            }
            catch (CryptographicException)
            {
                result = String.Empty;
            }
            return result;
        }

        /// <summary>
        /// Encrypts a non-empty string of an encoded property with AES, passing the property name
        /// to the helper, and returns the Base64 text. Every other value is returned as is, so Save
        /// stores it unchanged.
        /// </summary>
        object Encode(PropInfo property, object value)
        {
            if (!property.Encode || !(value is string))
                return value;
            string source = (string)value;
            if (source.Length == 0)
                return source;
            return CryptographyHelper.EncodeToBase64(CryptographyAlgo.AES, property.Name, source);
        }

        #endregion // private methods
    }

    /// <summary>
    /// Immutable description of one setting. It does not override Equals or GetHashCode, so a
    /// dictionary keyed by it only matches the same instance.
    /// </summary>
    class PropInfo 
    {
        public string Name { get; private set; }
        public string Section { get; private set; }
        public object DefaultValue { get; private set; }
        public bool AllowUserRefine { get; private set; }
        public bool Encode { get; private set; }

        public PropInfo(string name, string section, object defaultValue, bool allowUserRefine, bool encode)
        {
            Name = name;
            Section = section;
            DefaultValue = defaultValue;
            AllowUserRefine = allowUserRefine;
            Encode = encode;
        }
    }
}
