namespace Broker.Ui.Resources.Languages {
    using System;
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Strings() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Broker.Ui.Resources.Languages.Strings", typeof(Strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add Exclusion zone.
        /// </summary>
        public static string AddExclusionZoneMsg {
            get {
                return ResourceManager.GetString("AddExclusionZoneMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add New Rule..
        /// </summary>
        public static string AddNewRuleMsg {
            get {
                return ResourceManager.GetString("AddNewRuleMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Analytic rules.
        /// </summary>
        public static string AnalyticRulesTitle {
            get {
                return ResourceManager.GetString("AnalyticRulesTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Analytics.
        /// </summary>
        public static string AnalyticTitle {
            get {
                return ResourceManager.GetString("AnalyticTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure to remove the panel {0} from the layout ?.
        /// </summary>
        public static string AreYouSureMsg {
            get {
                return ResourceManager.GetString("AreYouSureMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Audio Detector.
        /// </summary>
        public static string AudioDetectorTitle {
            get {
                return ResourceManager.GetString("AudioDetectorTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bicycle.
        /// </summary>
        public static string BicycleTitle {
            get {
                return ResourceManager.GetString("BicycleTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Blur Radius (Pixel).
        /// </summary>
        public static string BlurRadiusTitle {
            get {
                return ResourceManager.GetString("BlurRadiusTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bus.
        /// </summary>
        public static string BusTitle {
            get {
                return ResourceManager.GetString("BusTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cancel.
        /// </summary>
        public static string CancelTitle {
            get {
                return ResourceManager.GetString("CancelTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Car alarm.
        /// </summary>
        public static string CarAlarmTitle {
            get {
                return ResourceManager.GetString("CarAlarmTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Car.
        /// </summary>
        public static string CarTitle {
            get {
                return ResourceManager.GetString("CarTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Celsius (°C).
        /// </summary>
        public static string CelsiusTitle {
            get {
                return ResourceManager.GetString("CelsiusTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Class type.
        /// </summary>
        public static string ClassTypeTitle {
            get {
                return ResourceManager.GetString("ClassTypeTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Confidence.
        /// </summary>
        public static string ConfidenceTitle {
            get {
                return ResourceManager.GetString("ConfidenceTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Count Difference Exceeds.
        /// </summary>
        public static string CountDifferenceExceedsTitle {
            get {
                return ResourceManager.GetString("CountDifferenceExceedsTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Counts.
        /// </summary>
        public static string CountsTitle {
            get {
                return ResourceManager.GetString("CountsTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Crowd Growth Anomaly Duration (Seconds).
        /// </summary>
        public static string CrowdGrowthAnomalyDurationMsg {
            get {
                return ResourceManager.GetString("CrowdGrowthAnomalyDurationMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Crowd Growth Anomaly Minimum ObjectCount.
        /// </summary>
        public static string CrowdGrowthAnomalyMinimumObjectCountMsg {
            get {
                return ResourceManager.GetString("CrowdGrowthAnomalyMinimumObjectCountMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Crowd Growth Anomaly Sensitivity.
        /// </summary>
        public static string CrowdGrowthAnomalySensitivityMsg {
            get {
                return ResourceManager.GetString("CrowdGrowthAnomalySensitivityMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Crowd Growth Anomaly Timeout (Seconds).
        /// </summary>
        public static string CrowdGrowthAnomalyTimeoutMsg {
            get {
                return ResourceManager.GetString("CrowdGrowthAnomalyTimeoutMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Crowd Size Anomaly Duration (Seconds).
        /// </summary>
        public static string CrowdSizeAnomalyDurationMsg {
            get {
                return ResourceManager.GetString("CrowdSizeAnomalyDurationMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Crowd Size Anomaly Minimum ObjectCount.
        /// </summary>
        public static string CrowdSizeAnomalyMinimumObjectCountMsg {
            get {
                return ResourceManager.GetString("CrowdSizeAnomalyMinimumObjectCountMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Crowd Size Anomaly Sensitivity.
        /// </summary>
        public static string CrowdSizeAnomalySensitivityMsg {
            get {
                return ResourceManager.GetString("CrowdSizeAnomalySensitivityMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Crowd Size Anomaly Timeout (Seconds).
        /// </summary>
        public static string CrowdSizeAnomalyTimeoutMsg {
            get {
                return ResourceManager.GetString("CrowdSizeAnomalyTimeoutMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Crowd Size Threshold Duration (Seconds).
        /// </summary>
        public static string CrowdSizeThresholdDurationMsg {
            get {
                return ResourceManager.GetString("CrowdSizeThresholdDurationMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Crowd Size Threshold Minimum ObjectCount.
        /// </summary>
        public static string CrowdSizeThresholdMinimumObjectCountMsg {
            get {
                return ResourceManager.GetString("CrowdSizeThresholdMinimumObjectCountMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Crowd Size Threshold Timeout (Seconds).
        /// </summary>
        public static string CrowdSizeThresholdTimeoutMsg {
            get {
                return ResourceManager.GetString("CrowdSizeThresholdTimeoutMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CrowdSize.
        /// </summary>
        public static string CrowdSizeTitle {
            get {
                return ResourceManager.GetString("CrowdSizeTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Confimation.
        /// </summary>
        public static string DeleteConfirmationTitle {
            get {
                return ResourceManager.GetString("DeleteConfirmationTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete Point.
        /// </summary>
        public static string DeletePointMsg {
            get {
                return ResourceManager.GetString("DeletePointMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Do You Want To Delete Selected Rule?.
        /// </summary>
        public static string DeleteSelectedRuleMsg {
            get {
                return ResourceManager.GetString("DeleteSelectedRuleMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete Zone.
        /// </summary>
        public static string DeleteZoneMsg {
            get {
                return ResourceManager.GetString("DeleteZoneMsg", resourceCulture);
            }
        }
        
        public static string DirectionOfChangeMsg {
            get {
                return ResourceManager.GetString("DirectionOfChangeMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Direction type.
        /// </summary>
        public static string DirectionTypeTitle {
            get {
                return ResourceManager.GetString("DirectionTypeTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Direction violated.
        /// </summary>
        public static string DirectionViolatedTitle {
            get {
                return ResourceManager.GetString("DirectionViolatedTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Disable.
        /// </summary>
        public static string DisableTitle {
            get {
                return ResourceManager.GetString("DisableTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Dog bark.
        /// </summary>
        public static string DogBarkTitle {
            get {
                return ResourceManager.GetString("DogBarkTitle", resourceCulture);
            }
        }
        
        public static string DurationMsg {
            get {
                return ResourceManager.GetString("DurationMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Duration.
        /// </summary>
        public static string DurationTitle {
            get {
                return ResourceManager.GetString("DurationTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Dynamic Privacy Mask Blur Radius.
        /// </summary>
        public static string DynamicPrivacyMaskBlurRadiusMsg {
            get {
                return ResourceManager.GetString("DynamicPrivacyMaskBlurRadiusMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Dynamic privacy mask.
        /// </summary>
        public static string DynamicPrivacyMaskTitle {
            get {
                return ResourceManager.GetString("DynamicPrivacyMaskTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit Selected Rule.
        /// </summary>
        public static string EditSelectedRuleMsg {
            get {
                return ResourceManager.GetString("EditSelectedRuleMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enabled.
        /// </summary>
        public static string EnabledTitle {
            get {
                return ResourceManager.GetString("EnabledTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enable.
        /// </summary>
        public static string EnableTitle {
            get {
                return ResourceManager.GetString("EnableTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Event Max Count Threshold.
        /// </summary>
        public static string EventMaxCountThresholdTitle {
            get {
                return ResourceManager.GetString("EventMaxCountThresholdTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Event Window Seconds.
        /// </summary>
        public static string EventWindowSecondsTitle {
            get {
                return ResourceManager.GetString("EventWindowSecondsTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Every.
        /// </summary>
        public static string EveryTitle {
            get {
                return ResourceManager.GetString("EveryTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fahrenheit (°F).
        /// </summary>
        public static string FahrenheitTitle {
            get {
                return ResourceManager.GetString("FahrenheitTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fire alarm.
        /// </summary>
        public static string FireAlarmTitle {
            get {
                return ResourceManager.GetString("FireAlarmTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Generate event.
        /// </summary>
        public static string GenerateEventTitle {
            get {
                return ResourceManager.GetString("GenerateEventTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Glass break.
        /// </summary>
        public static string GlassBreakTitle {
            get {
                return ResourceManager.GetString("GlassBreakTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Gunshot.
        /// </summary>
        public static string GunshotTitle {
            get {
                return ResourceManager.GetString("GunshotTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to High.
        /// </summary>
        public static string HighTitle {
            get {
                return ResourceManager.GetString("HighTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Human.
        /// </summary>
        public static string HumanTitle {
            get {
                return ResourceManager.GetString("HumanTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Is directional.
        /// </summary>
        public static string IsDirectionalTitle {
            get {
                return ResourceManager.GetString("IsDirectionalTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Large Truck.
        /// </summary>
        public static string LargeTruckTitle {
            get {
                return ResourceManager.GetString("LargeTruckTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Left Label.
        /// </summary>
        public static string LeftLabelTitle {
            get {
                return ResourceManager.GetString("LeftLabelTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Loading....
        /// </summary>
        public static string LoadingMsg {
            get {
                return ResourceManager.GetString("LoadingMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Loud noise.
        /// </summary>
        public static string LoudNoiseTitle {
            get {
                return ResourceManager.GetString("LoudNoiseTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Low.
        /// </summary>
        public static string LowTitle {
            get {
                return ResourceManager.GetString("LowTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Maximum Object Count.
        /// </summary>
        public static string MaximumObjectCountTitle {
            get {
                return ResourceManager.GetString("MaximumObjectCountTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Measurement mode.
        /// </summary>
        public static string MeasurementModeTitle {
            get {
                return ResourceManager.GetString("MeasurementModeTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Medium.
        /// </summary>
        public static string MediumTitle {
            get {
                return ResourceManager.GetString("MediumTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Min Duration (Seconds).
        /// </summary>
        public static string MinDurationMsg {
            get {
                return ResourceManager.GetString("MinDurationMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Min Duration.
        /// </summary>
        public static string MinDurationTitle {
            get {
                return ResourceManager.GetString("MinDurationTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Minimum Interval Between Events.
        /// </summary>
        public static string MinimumIntervalBetweenEventsMsg {
            get {
                return ResourceManager.GetString("MinimumIntervalBetweenEventsMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Minimum Object Count.
        /// </summary>
        public static string MinimumObjectCountTitle {
            get {
                return ResourceManager.GetString("MinimumObjectCountTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Min and Max starting value can&apos;t be the same.
        /// </summary>
        public static string MinMaxStartingValueMsg {
            get {
                return ResourceManager.GetString("MinMaxStartingValueMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Motorcycle.
        /// </summary>
        public static string MotorcycleTitle {
            get {
                return ResourceManager.GetString("MotorcycleTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rule name.
        /// </summary>
        public static string NewRuleName {
            get {
                return ResourceManager.GetString("NewRuleName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to (Upper bound should be greater than lower bound).
        /// </summary>
        public static string NumBoundsMsg {
            get {
                return ResourceManager.GetString("NumBoundsMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Object Abandoned Duration (Seconds).
        /// </summary>
        public static string ObjectAbandonedDurationMsg {
            get {
                return ResourceManager.GetString("ObjectAbandonedDurationMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Object Abandoned Sensitivity.
        /// </summary>
        public static string ObjectAbandonedSensitivityMsg {
            get {
                return ResourceManager.GetString("ObjectAbandonedSensitivityMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Object Abandoned Timeout (Seconds).
        /// </summary>
        public static string ObjectAbandonedTimeoutMsg {
            get {
                return ResourceManager.GetString("ObjectAbandonedTimeoutMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Object Abandoned.
        /// </summary>
        public static string ObjectAbandonedTitle {
            get {
                return ResourceManager.GetString("ObjectAbandonedTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Object appears entering area.
        /// </summary>
        public static string ObjectAppearsOrEntersAreaTitle {
            get {
                return ResourceManager.GetString("ObjectAppearsOrEntersAreaTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Object Counterflow.
        /// </summary>
        public static string ObjectCounterflowTitle {
            get {
                return ResourceManager.GetString("ObjectCounterflowTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Object Counter .
        /// </summary>
        public static string ObjectCounterTitle {
            get {
                return ResourceManager.GetString("ObjectCounterTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ObjectCrosses Duration (Seconds).
        /// </summary>
        public static string ObjectCrossesDurationMsg {
            get {
                return ResourceManager.GetString("ObjectCrossesDurationMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ObjectCrosses Minimum ObjectCount.
        /// </summary>
        public static string ObjectCrossesMinimumObjectCountMsg {
            get {
                return ResourceManager.GetString("ObjectCrossesMinimumObjectCountMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ObjectCrosses Sensitivity.
        /// </summary>
        public static string ObjectCrossesSensitivityMsg {
            get {
                return ResourceManager.GetString("ObjectCrossesSensitivityMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ObjectCrosses Timeout (Seconds).
        /// </summary>
        public static string ObjectCrossesTimeoutMsg {
            get {
                return ResourceManager.GetString("ObjectCrossesTimeoutMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ObjectEnters Duration (Seconds).
        /// </summary>
        public static string ObjectEntersDurationMsg {
            get {
                return ResourceManager.GetString("ObjectEntersDurationMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ObjectEnters Minimum ObjectCount.
        /// </summary>
        public static string ObjectEntersMinimumObjectCountMsg {
            get {
                return ResourceManager.GetString("ObjectEntersMinimumObjectCountMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ObjectEnters Sensitivity.
        /// </summary>
        public static string ObjectEntersSensitivityMsg {
            get {
                return ResourceManager.GetString("ObjectEntersSensitivityMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ObjectEnters Timeout (Seconds).
        /// </summary>
        public static string ObjectEntersTimeoutMsg {
            get {
                return ResourceManager.GetString("ObjectEntersTimeoutMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Object in Zone Sensitivity.
        /// </summary>
        public static string ObjectInZoneSensitivityMsg {
            get {
                return ResourceManager.GetString("ObjectInZoneSensitivityMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Object in Zone Severity.
        /// </summary>
        public static string ObjectInZoneSeverityMsg {
            get {
                return ResourceManager.GetString("ObjectInZoneSeverityMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Object in Zone.
        /// </summary>
        public static string ObjectInZoneTitle {
            get {
                return ResourceManager.GetString("ObjectInZoneTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ObjectLeaves Duration (Seconds).
        /// </summary>
        public static string ObjectLeavesDurationMsg {
            get {
                return ResourceManager.GetString("ObjectLeavesDurationMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ObjectLeaves Minimum ObjectCount.
        /// </summary>
        public static string ObjectLeavesMinimumObjectCountMsg {
            get {
                return ResourceManager.GetString("ObjectLeavesMinimumObjectCountMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ObjectLeaves Sensitivity.
        /// </summary>
        public static string ObjectLeavesSensitivityMsg {
            get {
                return ResourceManager.GetString("ObjectLeavesSensitivityMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ObjectLeaves Timeout (Seconds).
        /// </summary>
        public static string ObjectLeavesTimeoutMsg {
            get {
                return ResourceManager.GetString("ObjectLeavesTimeoutMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Object Line Counter Severity.
        /// </summary>
        public static string ObjectLineCounterSeverityMsg {
            get {
                return ResourceManager.GetString("ObjectLineCounterSeverityMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Object Loitering Duration (Seconds).
        /// </summary>
        public static string ObjectLoiteringDurationMsg {
            get {
                return ResourceManager.GetString("ObjectLoiteringDurationMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Object Loitering Sensitivity.
        /// </summary>
        public static string ObjectLoiteringSensitivityMsg {
            get {
                return ResourceManager.GetString("ObjectLoiteringSensitivityMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Object Loitering Timeout (Seconds).
        /// </summary>
        public static string ObjectLoiteringTimeoutMsg {
            get {
                return ResourceManager.GetString("ObjectLoiteringTimeoutMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Object Loitering.
        /// </summary>
        public static string ObjectLoiteringTitle {
            get {
                return ResourceManager.GetString("ObjectLoiteringTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Object not Present Duration (Seconds).
        /// </summary>
        public static string ObjectNotPresentDurationMsg {
            get {
                return ResourceManager.GetString("ObjectNotPresentDurationMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Object not Present in Area.
        /// </summary>
        public static string ObjectNotPresentInAreaTitle {
            get {
                return ResourceManager.GetString("ObjectNotPresentInAreaTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Object not Present Maximum ObjectCount.
        /// </summary>
        public static string ObjectNotPresentMaximumObjectCountMsg {
            get {
                return ResourceManager.GetString("ObjectNotPresentMaximumObjectCountMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Object not Present Sensitivity.
        /// </summary>
        public static string ObjectNotPresentSensitivityMsg {
            get {
                return ResourceManager.GetString("ObjectNotPresentSensitivityMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Object not Present Timeout (Seconds).
        /// </summary>
        public static string ObjectNotPresentTimeoutMsg {
            get {
                return ResourceManager.GetString("ObjectNotPresentTimeoutMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Object Present Duration (Seconds).
        /// </summary>
        public static string ObjectPresentDurationMsg {
            get {
                return ResourceManager.GetString("ObjectPresentDurationMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Object Present Minimum ObjectCount.
        /// </summary>
        public static string ObjectPresentMinimumObjectCountMsg {
            get {
                return ResourceManager.GetString("ObjectPresentMinimumObjectCountMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Object Present Repeated Duration (Seconds).
        /// </summary>
        public static string ObjectPresentRepeatedDurationMsg {
            get {
                return ResourceManager.GetString("ObjectPresentRepeatedDurationMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Object Present Repeated Sensitivity.
        /// </summary>
        public static string ObjectPresentRepeatedSensitivityMsg {
            get {
                return ResourceManager.GetString("ObjectPresentRepeatedSensitivityMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Object Present Repeated Timeout (Seconds).
        /// </summary>
        public static string ObjectPresentRepeatedTimeoutMsg {
            get {
                return ResourceManager.GetString("ObjectPresentRepeatedTimeoutMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Object Present Sensitivity.
        /// </summary>
        public static string ObjectPresentSensitivityMsg {
            get {
                return ResourceManager.GetString("ObjectPresentSensitivityMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Object Present Timeout (Seconds).
        /// </summary>
        public static string ObjectPresentTimeoutMsg {
            get {
                return ResourceManager.GetString("ObjectPresentTimeoutMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Object Removed Duration (Seconds).
        /// </summary>
        public static string ObjectRemovedDurationMsg {
            get {
                return ResourceManager.GetString("ObjectRemovedDurationMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Object Removed Sensitivity.
        /// </summary>
        public static string ObjectRemovedSensitivityMsg {
            get {
                return ResourceManager.GetString("ObjectRemovedSensitivityMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Object Removed Timeout (Seconds).
        /// </summary>
        public static string ObjectRemovedTimeoutMsg {
            get {
                return ResourceManager.GetString("ObjectRemovedTimeoutMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Object Removed.
        /// </summary>
        public static string ObjectRemovedTitle {
            get {
                return ResourceManager.GetString("ObjectRemovedTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Object Crossing Beam.
        /// </summary>
        public static string ObjectsCrossingBeamTitle {
            get {
                return ResourceManager.GetString("ObjectsCrossingBeamTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Objects Enter Area.
        /// </summary>
        public static string ObjectsEnterAreaTitle {
            get {
                return ResourceManager.GetString("ObjectsEnterAreaTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Objects In Area Auto Track Duration (Seconds).
        /// </summary>
        public static string ObjectsInAreaAutoTrackDurationMsg {
            get {
                return ResourceManager.GetString("ObjectsInAreaAutoTrackDurationMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Objects In Area Auto Track Sensitivity.
        /// </summary>
        public static string ObjectsInAreaAutoTrackSensitivityMsg {
            get {
                return ResourceManager.GetString("ObjectsInAreaAutoTrackSensitivityMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Objects In Area Auto Track Timeout (Seconds).
        /// </summary>
        public static string ObjectsInAreaAutoTrackTimeoutMsg {
            get {
                return ResourceManager.GetString("ObjectsInAreaAutoTrackTimeoutMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Objects In Area Auto Track.
        /// </summary>
        public static string ObjectsInAreaAutoTrackTitle {
            get {
                return ResourceManager.GetString("ObjectsInAreaAutoTrackTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Objects in Area.
        /// </summary>
        public static string ObjectsInAreaTitle {
            get {
                return ResourceManager.GetString("ObjectsInAreaTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Objects Leave Area .
        /// </summary>
        public static string ObjectsLeaveAreaTitle {
            get {
                return ResourceManager.GetString("ObjectsLeaveAreaTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Object Stops Duration (Seconds).
        /// </summary>
        public static string ObjectStopsDurationMsg {
            get {
                return ResourceManager.GetString("ObjectStopsDurationMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Object Stops In Area.
        /// </summary>
        public static string ObjectStopsInAreaTitle {
            get {
                return ResourceManager.GetString("ObjectStopsInAreaTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Object Stops Sensitivity.
        /// </summary>
        public static string ObjectStopsSensitivityMsg {
            get {
                return ResourceManager.GetString("ObjectStopsSensitivityMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Object Stops Timeout (Seconds).
        /// </summary>
        public static string ObjectStopsTimeoutMsg {
            get {
                return ResourceManager.GetString("ObjectStopsTimeoutMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Object types.
        /// </summary>
        public static string ObjectTypesTitle {
            get {
                return ResourceManager.GetString("ObjectTypesTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Person.
        /// </summary>
        public static string PersonTitle {
            get {
                return ResourceManager.GetString("PersonTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pickup truck.
        /// </summary>
        public static string PickupTruckTitle {
            get {
                return ResourceManager.GetString("PickupTruckTitle", resourceCulture);
            }
        }
        
        public static string PresetsFilteredMsg {
            get {
                return ResourceManager.GetString("PresetsFilteredMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Presets.
        /// </summary>
        public static string PresetsTitle {
            get {
                return ResourceManager.GetString("PresetsTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Prohibited Direction Duration (Seconds).
        /// </summary>
        public static string ProhibitedDirectionDurationMsg {
            get {
                return ResourceManager.GetString("ProhibitedDirectionDurationMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Prohibited Direction Sensitivity.
        /// </summary>
        public static string ProhibitedDirectionSensitivityMsg {
            get {
                return ResourceManager.GetString("ProhibitedDirectionSensitivityMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Prohibited Direction Timeout (Seconds).
        /// </summary>
        public static string ProhibitedDirectionTimeoutMsg {
            get {
                return ResourceManager.GetString("ProhibitedDirectionTimeoutMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Radiometric temperature change.
        /// </summary>
        public static string RadiometricTemperatureChangeTitle {
            get {
                return ResourceManager.GetString("RadiometricTemperatureChangeTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Radiometric temperature threshold.
        /// </summary>
        public static string RadiometricTemperatureThresholdTitle {
            get {
                return ResourceManager.GetString("RadiometricTemperatureThresholdTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Right Label.
        /// </summary>
        public static string RightLabelTitle {
            get {
                return ResourceManager.GetString("RightLabelTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You have reached the maximum number of analytics supported by your device.
        ///To add another analytic first delete one.
        ///.
        /// </summary>
        public static string RuleCapacityReachedMsg {
            get {
                return ResourceManager.GetString("RuleCapacityReachedMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rule is enabled.
        /// </summary>
        public static string RuleIsEnabledTitle {
            get {
                return ResourceManager.GetString("RuleIsEnabledTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rule name.
        /// </summary>
        public static string RuleNameTitle {
            get {
                return ResourceManager.GetString("RuleNameTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rule settings.
        /// </summary>
        public static string RuleSettingsTitle {
            get {
                return ResourceManager.GetString("RuleSettingsTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save.
        /// </summary>
        public static string SaveTitle {
            get {
                return ResourceManager.GetString("SaveTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Scream.
        /// </summary>
        public static string ScreamTitle {
            get {
                return ResourceManager.GetString("ScreamTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Seconds.
        /// </summary>
        public static string SecondsMsg {
            get {
                return ResourceManager.GetString("SecondsMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Seconds.
        /// </summary>
        public static string SecondsTitle {
            get {
                return ResourceManager.GetString("SecondsTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select Rule.
        /// </summary>
        public static string SelectRuleTitle {
            get {
                return ResourceManager.GetString("SelectRuleTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Send To Back ?.
        /// </summary>
        public static string SendToBackMsg {
            get {
                return ResourceManager.GetString("SendToBackMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sensitivity (1 to 10).
        /// </summary>
        public static string SensitivityMsg {
            get {
                return ResourceManager.GetString("SensitivityMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sensitivity.
        /// </summary>
        public static string SensitivityTitle {
            get {
                return ResourceManager.GetString("SensitivityTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Severity.
        /// </summary>
        public static string SeverityTitle {
            get {
                return ResourceManager.GetString("SeverityTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Smart Motion Duration (Seconds).
        /// </summary>
        public static string SmartMotionDurationMsg {
            get {
                return ResourceManager.GetString("SmartMotionDurationMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Smart Motion Sensitivity.
        /// </summary>
        public static string SmartMotionSensitivityMsg {
            get {
                return ResourceManager.GetString("SmartMotionSensitivityMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Smart Motion.
        /// </summary>
        public static string SmartMotionTitle {
            get {
                return ResourceManager.GetString("SmartMotionTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sound type.
        /// </summary>
        public static string SoundTypeTitle {
            get {
                return ResourceManager.GetString("SoundTypeTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Starting value.
        /// </summary>
        public static string StartingValueTitle {
            get {
                return ResourceManager.GetString("StartingValueTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Temperature.
        /// </summary>
        public static string TemperatureTitle {
            get {
                return ResourceManager.GetString("TemperatureTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Timeout (Seconds).
        /// </summary>
        public static string TimeoutMsg {
            get {
                return ResourceManager.GetString("TimeoutMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Timeout.
        /// </summary>
        public static string TimeoutTitle {
            get {
                return ResourceManager.GetString("TimeoutTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tire screech.
        /// </summary>
        public static string TireScreechTitle {
            get {
                return ResourceManager.GetString("TireScreechTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Truck.
        /// </summary>
        public static string TruckTitle {
            get {
                return ResourceManager.GetString("TruckTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ultrasound.
        /// </summary>
        public static string UltrasoundTitle {
            get {
                return ResourceManager.GetString("UltrasoundTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unusual Crowd Growth.
        /// </summary>
        public static string UnusualCrowdGrowthTitle {
            get {
                return ResourceManager.GetString("UnusualCrowdGrowthTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unusual Crowd Size .
        /// </summary>
        public static string UnusualCrowdSizeTitle {
            get {
                return ResourceManager.GetString("UnusualCrowdSizeTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Van.
        /// </summary>
        public static string VanTitle {
            get {
                return ResourceManager.GetString("VanTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Vehicle.
        /// </summary>
        public static string VehicleTitle {
            get {
                return ResourceManager.GetString("VehicleTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to When Count Exceeds.
        /// </summary>
        public static string WhenCountExceedsTitle {
            get {
                return ResourceManager.GetString("WhenCountExceedsTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Within a window of.
        /// </summary>
        public static string WithinAWindowOfTitle {
            get {
                return ResourceManager.GetString("WithinAWindowOfTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wrong Way Zone Severity.
        /// </summary>
        public static string WrongWayZoneSeverityMsg {
            get {
                return ResourceManager.GetString("WrongWayZoneSeverityMsg", resourceCulture);
            }
        }
    }
}
