/*
 * Keeps the shell's per-user values as typed properties over the string-keyed store of
 * ApplicationSettingsBase. Each getter casts this[key] to the property's type, and each setter
 * stores the value under the same key. One synchronized instance, reached through Default, is
 * shared by the whole program, so OptionsDialog and Program read and write the same values.
 * Changes stay in memory until Save is called.
 */
namespace Dravotix.MVCShell.Properties {
    
    
    /// <summary>
    /// User settings of the shell, saved when the application exits.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "8.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        /// <summary>
        /// Synchronized returns a thread-safe wrapper. As a static initializer it runs once, before
        /// the first use of Default.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        /// <summary>
        /// When nothing has been saved, the DefaultSettingValue text is converted to the property
        /// type, so "Normal" becomes FormWindowState.Normal.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Normal")]
        public global::System.Windows.Forms.FormWindowState WindowState {
            get {
                return ((global::System.Windows.Forms.FormWindowState)(this["WindowState"]));
            }
            set {
                this["WindowState"] = value;
            }
        }
        
        /// <summary>
        /// The text "300, 300" converts to a Size of width 300 and height 300.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("300, 300")]
        public global::System.Drawing.Size WindowSize {
            get {
                return ((global::System.Drawing.Size)(this["WindowSize"]));
            }
            set {
                this["WindowSize"] = value;
            }
        }
        
        /// <summary>
        /// IDs of the selected plug-ins; null until the first exit saves it.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::System.Collections.ArrayList LoadedPlugins {
            // With no default value the stored value is null, and the cast passes null through
            // rather than throwing. Callers must test for null before enumerating.
            get {
                return ((global::System.Collections.ArrayList)(this["LoadedPlugins"]));
            }
            set {
                this["LoadedPlugins"] = value;
            }
        }
        
        /// <summary>
        /// Defaults to the empty string, not null. The key passed to this[...] must match the
        /// property name, or the indexer throws SettingsPropertyNotFoundException.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string PluginDirectory {
            get {
                return ((string)(this["PluginDirectory"]));
            }
            set {
                this["PluginDirectory"] = value;
            }
        }
        
        /// <summary>
        /// "False" converts to false, so the flag is off until something sets it.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ClearPlugins {
            get {
                return ((bool)(this["ClearPlugins"]));
            }
            set {
                this["ClearPlugins"] = value;
            }
        }
        
        /// <summary>
        /// OptionsDialog edits this through its check box, together with the two folder paths.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool SyncPlugins {
            get {
                return ((bool)(this["SyncPlugins"]));
            }
            set {
                this["SyncPlugins"] = value;
            }
        }
        
        /// <summary>
        /// Also defaults to the empty string. OptionsDialog stores whatever its text box holds,
        /// including an empty value.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string PluginUpdateDirectory {
            get {
                return ((string)(this["PluginUpdateDirectory"]));
            }
            set {
                this["PluginUpdateDirectory"] = value;
            }
        }
    }
}
