namespace Milestone.Accelerator.Resources.Locales {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Strings {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Strings() {
        }

        public static global::System.Resources.ResourceManager ResourceManager =>
            resourceMan ??= new global::System.Resources.ResourceManager("Milestone.Accelerator.Resources.Locales.Strings", typeof(Strings).Assembly);

        public static global::System.Globalization.CultureInfo Culture {
            get => resourceCulture;
            set => resourceCulture = value;
        }

        public static string DisableEventsFmt => ResourceManager.GetString("DisableEventsFmt", resourceCulture);
        public static string DranetiaConnectTitle => ResourceManager.GetString("DranetiaConnectTitle", resourceCulture);
        public static string DranetiaTitle => ResourceManager.GetString("DranetiaTitle", resourceCulture);
        public static string EnableEventsFmt => ResourceManager.GetString("EnableEventsFmt", resourceCulture);
    }
}
