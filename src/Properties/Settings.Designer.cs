namespace dummyReader.Properties
{
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.Collections.Generic.List<global::dummyReader.Instance> Instances
        {
            get { return ((global::System.Collections.Generic.List<global::dummyReader.Instance>)(this["Instances"])); }
            set { this["Instances"] = value; }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string GoogleApiKey
        {
            get { return ((string)(this["GoogleApiKey"])); }
        }
    }
}
