namespace SWD_GUI.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "8.0.0.0")]
    internal sealed partial class SettingsPersist : global::System.Configuration.ApplicationSettingsBase {
        
        private static SettingsPersist defaultInstance = ((SettingsPersist)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new SettingsPersist())));
        
        public static SettingsPersist Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Red")]
        public global::System.Drawing.Color CreateRectClr {
            get {
                return ((global::System.Drawing.Color)(this["CreateRectClr"]));
            }
            set {
                this["CreateRectClr"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Navy")]
        public global::System.Drawing.Color SigBoxRectClr {
            get {
                return ((global::System.Drawing.Color)(this["SigBoxRectClr"]));
            }
            set {
                this["SigBoxRectClr"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Green")]
        public global::System.Drawing.Color TrigRectClr {
            get {
                return ((global::System.Drawing.Color)(this["TrigRectClr"]));
            }
            set {
                this["TrigRectClr"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Turquoise")]
        public global::System.Drawing.Color DocIdClr {
            get {
                return ((global::System.Drawing.Color)(this["DocIdClr"]));
            }
            set {
                this["DocIdClr"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("DarkOrange")]
        public global::System.Drawing.Color DataFldClr {
            get {
                return ((global::System.Drawing.Color)(this["DataFldClr"]));
            }
            set {
                this["DataFldClr"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Peru")]
        public global::System.Drawing.Color ImgFldClr {
            get {
                return ((global::System.Drawing.Color)(this["ImgFldClr"]));
            }
            set {
                this["ImgFldClr"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("MediumBlue")]
        public global::System.Drawing.Color OutPutNmClr {
            get {
                return ((global::System.Drawing.Color)(this["OutPutNmClr"]));
            }
            set {
                this["OutPutNmClr"] = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("DarkGreen")]
        public global::System.Drawing.Color SigBoxOpRectClr {
            get {
                return ((global::System.Drawing.Color)(this["SigBoxOpRectClr"]));
            }
            set {
                this["SigBoxOpRectClr"] = value;
            }
        }
    }
}
