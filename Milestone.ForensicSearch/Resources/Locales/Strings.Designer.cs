namespace Milestone.ForensicSearch.Resources.Locales {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Strings {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Strings() {
        }

        public static global::System.Resources.ResourceManager ResourceManager =>
            resourceMan ??= new global::System.Resources.ResourceManager("Milestone.ForensicSearch.Resources.Locales.Strings", typeof(Strings).Assembly);

        public static global::System.Globalization.CultureInfo Culture {
            get => resourceCulture;
            set => resourceCulture = value;
        }

        public static string BicycleTitle => ResourceManager.GetString("BicycleTitle", resourceCulture);
        public static string BottomColorTitle => ResourceManager.GetString("BottomColorTitle", resourceCulture);
        public static string BusTitle => ResourceManager.GetString("BusTitle", resourceCulture);
        public static string CarTitle => ResourceManager.GetString("CarTitle", resourceCulture);
        public static string DebugEnabledMsg => ResourceManager.GetString("DebugEnabledMsg", resourceCulture);
        public static string DirectionTitle => ResourceManager.GetString("DirectionTitle", resourceCulture);
        public static string DownTitle => ResourceManager.GetString("DownTitle", resourceCulture);
        public static string DownloadTitle => ResourceManager.GetString("DownloadTitle", resourceCulture);
        public static string DranetiaTitle => ResourceManager.GetString("DranetiaTitle", resourceCulture);
        public static string ForensicSearchTitle => ResourceManager.GetString("ForensicSearchTitle", resourceCulture);
        public static string FramesAnalyzedTitle => ResourceManager.GetString("FramesAnalyzedTitle", resourceCulture);
        public static string HumanHasBagMinimumConfidenceTitle => ResourceManager.GetString("HumanHasBagMinimumConfidenceTitle", resourceCulture);
        public static string HumanHasBagTitle => ResourceManager.GetString("HumanHasBagTitle", resourceCulture);
        public static string HumanTitle => ResourceManager.GetString("HumanTitle", resourceCulture);
        public static string IsCarryingTitle => ResourceManager.GetString("IsCarryingTitle", resourceCulture);
        public static string LargeTruckTitle => ResourceManager.GetString("LargeTruckTitle", resourceCulture);
        public static string LeftTitle => ResourceManager.GetString("LeftTitle", resourceCulture);
        public static string LowerBodyClothingColorMinConfidenceTitle => ResourceManager.GetString("LowerBodyClothingColorMinConfidenceTitle", resourceCulture);
        public static string LowerBodyClothingColorTitle => ResourceManager.GetString("LowerBodyClothingColorTitle", resourceCulture);
        public static string MinimumTimeInSceneTitle => ResourceManager.GetString("MinimumTimeInSceneTitle", resourceCulture);
        public static string MotorcycleTitle => ResourceManager.GetString("MotorcycleTitle", resourceCulture);
        public static string NewVersionAvailableFmt => ResourceManager.GetString("NewVersionAvailableFmt", resourceCulture);
        public static string ObjectDirectionTitle => ResourceManager.GetString("ObjectDirectionTitle", resourceCulture);
        public static string ObjectIdTitle => ResourceManager.GetString("ObjectIdTitle", resourceCulture);
        public static string ObjectTypeMinConfidenceTitle => ResourceManager.GetString("ObjectTypeMinConfidenceTitle", resourceCulture);
        public static string ObjectTypeTitle => ResourceManager.GetString("ObjectTypeTitle", resourceCulture);
        public static string OtherTitle => ResourceManager.GetString("OtherTitle", resourceCulture);
        public static string PickupTruckTitle => ResourceManager.GetString("PickupTruckTitle", resourceCulture);
        public static string RegionFilterTitle => ResourceManager.GetString("RegionFilterTitle", resourceCulture);
        public static string RightTitle => ResourceManager.GetString("RightTitle", resourceCulture);
        public static string TopColorTitle => ResourceManager.GetString("TopColorTitle", resourceCulture);
        public static string TruckTitle => ResourceManager.GetString("TruckTitle", resourceCulture);
        public static string UpTitle => ResourceManager.GetString("UpTitle", resourceCulture);
        public static string UpperBodyClothingColorMinConfidenceTitle => ResourceManager.GetString("UpperBodyClothingColorMinConfidenceTitle", resourceCulture);
        public static string UpperBodyClothingColorTitle => ResourceManager.GetString("UpperBodyClothingColorTitle", resourceCulture);
        public static string VanTitle => ResourceManager.GetString("VanTitle", resourceCulture);
        public static string VehicleColorMinConfidenceTitle => ResourceManager.GetString("VehicleColorMinConfidenceTitle", resourceCulture);
        public static string VehicleColorTitle => ResourceManager.GetString("VehicleColorTitle", resourceCulture);
        public static string VehicleTitle => ResourceManager.GetString("VehicleTitle", resourceCulture);
        public static string VehicleTypeTitle => ResourceManager.GetString("VehicleTypeTitle", resourceCulture);
    }
}
