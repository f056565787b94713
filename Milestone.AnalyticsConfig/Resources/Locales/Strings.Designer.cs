namespace Milestone.AnalyticsConfig.Resources.Locales {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Strings {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Strings() {
        }

        public static global::System.Resources.ResourceManager ResourceManager =>
            resourceMan ??= new global::System.Resources.ResourceManager("Milestone.AnalyticsConfig.Resources.Locales.Strings", typeof(Strings).Assembly);

        public static global::System.Globalization.CultureInfo Culture {
            get => resourceCulture;
            set => resourceCulture = value;
        }

        public static string AnalyticsConfigurationTitle => ResourceManager.GetString("AnalyticsConfigurationTitle", resourceCulture);
        public static string AnalyticsTabName => ResourceManager.GetString("AnalyticsTabName", resourceCulture);
        public static string DranetiaTitle => ResourceManager.GetString("DranetiaTitle", resourceCulture);
    }
}
