namespace websocket_sharp_server.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "11.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("English")]
        public string Language {
            get {
                return ((string)(this["Language"]));
            }
            set {
                this["Language"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ChooseOnStart {
            get {
                return ((bool)(this["ChooseOnStart"]));
            }
            set {
                this["ChooseOnStart"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"<?xml version=""1.0"" encoding=""utf-16""?>
<ArrayOfString xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xmlns:xsd=""http://www.w3.org/2001/XMLSchema"">
  <string>/maintenance/deviceInfo</string>
  <string>/settings/sipAccounts</string>
  <string>/settings/audio</string>
  <string>/settings/general</string>
  <string>/settings/network</string>
  <string>/settings/lighting</string>
  <string>/settings/ringtones</string>
  <string>/settings</string>
  <string>/settings/timeDate</string>
  <string>/settings/display</string>
  <string>/shared/cameras/keys_</string>
  <string>/settings/buttonGroups</string>
  <string>/settings/buttonGroups/keys_</string>
  <string>/shared/sipContacts</string>
  <string>/shared/sipContacts/keys_</string>
  <string>/settings/sipContacts</string>
  <string>/settings/sipContactGroups</string>
  <string>/shared/cameras</string>
  <string>/settings/cameras</string>
  <string>/secrets</string>
  <string>/fromServer/ringtoneSuppression</string>
</ArrayOfString>")]
        public global::System.Collections.Specialized.StringCollection ResourcenListe {
            get {
                return ((global::System.Collections.Specialized.StringCollection)(this["ResourcenListe"]));
            }
            set {
                this["ResourcenListe"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool update {
            get {
                return ((bool)(this["update"]));
            }
            set {
                this["update"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool oldDevices {
            get {
                return ((bool)(this["oldDevices"]));
            }
            set {
                this["oldDevices"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://updates.example/download/configoIP/")]
        public string updateServer {
            get {
                return ((string)(this["updateServer"]));
            }
            set {
                this["updateServer"] = value;
            }
        }
    }
}
