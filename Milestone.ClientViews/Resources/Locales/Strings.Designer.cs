namespace Milestone.ClientViews.Resources.Locales {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Strings {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Strings() {
        }

        public static global::System.Resources.ResourceManager ResourceManager =>
            resourceMan ??= new global::System.Resources.ResourceManager("Milestone.ClientViews.Resources.Locales.Strings", typeof(Strings).Assembly);

        public static global::System.Globalization.CultureInfo Culture {
            get => resourceCulture;
            set => resourceCulture = value;
        }

        public static string ActivateSpaceship => ResourceManager.GetString("ActivateSpaceship", resourceCulture);
        public static string ClientViewsTitle => ResourceManager.GetString("ClientViewsTitle", resourceCulture);
        public static string DranetiaTitle => ResourceManager.GetString("DranetiaTitle", resourceCulture);
        public static string SelectPanoramicTitle => ResourceManager.GetString("SelectPanoramicTitle", resourceCulture);
        public static string SelectPtzTitle => ResourceManager.GetString("SelectPtzTitle", resourceCulture);
    }
}
