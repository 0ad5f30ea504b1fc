/*
 * Holds the application's user-scoped settings, here a single LoginHistory1 string, through
 * ApplicationSettingsBase, which loads and saves values by property name. Code reads and writes
 * them through the shared Default instance.
 */
namespace ElteDex.WebService {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "14.0.0" +
        ".0")]
    internal sealed class ZenreNiaSettings : global::System.Configuration.ApplicationSettingsBase {
        
        /// <summary>
        /// Synchronized wraps the single instance so that calls to it from several threads are
        /// serialized.
        /// </summary>
        private static ZenreNiaSettings defaultInstance = ((ZenreNiaSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new ZenreNiaSettings())));

        public static ZenreNiaSettings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LoginHistory1 {
            get {
                // The indexer key must match the property name, because ApplicationSettingsBase
                // looks settings up by that name.
                return ((string)(this["LoginHistory1"]));
            }
            set {
                this["LoginHistory1"] = value;
            }
        }

        private void SettingChangingEventHandler(object sender, global::System.Configuration.SettingChangingEventArgs e)
        {
        }

        private void SettingsSavingEventHandler(object sender, global::System.ComponentModel.CancelEventArgs e)
        {
        }
    }
}
