namespace DallaVan.Web.Properties {
    // The project's settings class as the settings designer generates it; the SMS proxy
    // (DallaVanSMS/parametersOperate.cs) takes its service address from here.

    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {

        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default {
            get {
                return defaultInstance;
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("http://sms.dallavan.example/service.asmx")]
        public string DallaVan_Web_DallaVanSMS_parametersOperate {
            get {
                return ((string)(this["DallaVan_Web_DallaVanSMS_parametersOperate"]));
            }
        }
    }
}
