namespace Broker.AnalyticsConfig.Resources.Languages {
    using System;

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Strings {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Strings() {
        }

        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Broker.AnalyticsConfig.Resources.Languages.Strings", typeof(Strings).Assembly);
                }
                return resourceMan;
            }
        }

        public static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        /// <summary>
        ///   Looks up a localized string similar to Above.
        /// </summary>
        public static string AboveTitle => ResourceManager.GetString("AboveTitle", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to All of them.
        /// </summary>
        public static string AllOfThemTitle => ResourceManager.GetString("AllOfThemTitle", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Any of them.
        /// </summary>
        public static string AnyOfThemTitle => ResourceManager.GetString("AnyOfThemTitle", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to delete the selected rule?.
        /// </summary>
        public static string AreYouSureMsg => ResourceManager.GetString("AreYouSureMsg", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Audio Detector.
        /// </summary>
        public static string AudioDetectorTitle => ResourceManager.GetString("AudioDetectorTitle", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Average temperature in ROI.
        /// </summary>
        public static string AverageTempInRoi => ResourceManager.GetString("AverageTempInRoi", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Below.
        /// </summary>
        public static string BelowTitle => ResourceManager.GetString("BelowTitle", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Box detection.
        /// </summary>
        public static string BoxDetectionTitle => ResourceManager.GetString("BoxDetectionTitle", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Camera Tampering Duration (Seconds).
        /// </summary>
        public static string CameraTamperingDurationMsg => ResourceManager.GetString("CameraTamperingDurationMsg", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Camera Tampering.
        /// </summary>
        public static string CameraTamperingTitle => ResourceManager.GetString("CameraTamperingTitle", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Car alarm.
        /// </summary>
        public static string CarAlarmTitle => ResourceManager.GetString("CarAlarmTitle", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Distance.
        /// </summary>
        public static string CommonPropertyPelravelDistanceMsg => ResourceManager.GetString("CommonPropertyPelravelDistanceMsg", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Duration (Seconds).
        /// </summary>
        public static string CommonPropertyPelravelDurationMsg => ResourceManager.GetString("CommonPropertyPelravelDurationMsg", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Maximum Event Count.
        /// </summary>
        public static string CommonPropertyPelravelMaximumEventCountMsg => ResourceManager.GetString("CommonPropertyPelravelMaximumEventCountMsg", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Minimum Confidence.
        /// </summary>
        public static string CommonPropertyPelravelMinimumConfidenceMsg => ResourceManager.GetString("CommonPropertyPelravelMinimumConfidenceMsg", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Minimum Count.
        /// </summary>
        public static string CommonPropertyPelravelMinimumCountMsg => ResourceManager.GetString("CommonPropertyPelravelMinimumCountMsg", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Required Count.
        /// </summary>
        public static string CommonPropertyPelravelRequiredCountMsg => ResourceManager.GetString("CommonPropertyPelravelRequiredCountMsg", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Threshold.
        /// </summary>
        public static string CommonPropertyPelravelThresholdMsg => ResourceManager.GetString("CommonPropertyPelravelThresholdMsg", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Timeout (Seconds).
        /// </summary>
        public static string CommonPropertyPelravelTimeoutMsg => ResourceManager.GetString("CommonPropertyPelravelTimeoutMsg", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Box Temperature Type.
        /// </summary>
        public static string CommonPropertyTavgBoxTemperatureTypeMsg => ResourceManager.GetString("CommonPropertyTavgBoxTemperatureTypeMsg", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Direction of Change.
        /// </summary>
        public static string CommonPropertyTavgDirectionOfChangeMsg => ResourceManager.GetString("CommonPropertyTavgDirectionOfChangeMsg", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Distance.
        /// </summary>
        public static string CommonPropertyTavgDistanceMsg => ResourceManager.GetString("CommonPropertyTavgDistanceMsg", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Duration (Seconds).
        /// </summary>
        public static string CommonPropertyTavgDurationMsg => ResourceManager.GetString("CommonPropertyTavgDurationMsg", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Hysteresis.
        /// </summary>
        public static string CommonPropertyTavgHysteresisMsg => ResourceManager.GetString("CommonPropertyTavgHysteresisMsg", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Match Range.
        /// </summary>
        public static string CommonPropertyTavgMatchRangeMsg => ResourceManager.GetString("CommonPropertyTavgMatchRangeMsg", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Maximum Time to Ignore (Seconds).
        /// </summary>
        public static string CommonPropertyTavgMaxTimeToIgnoreMsg => ResourceManager.GetString("CommonPropertyTavgMaxTimeToIgnoreMsg", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Maximum Event Count.
        /// </summary>
        public static string CommonPropertyTavgMaximumEventCountMsg => ResourceManager.GetString("CommonPropertyTavgMaximumEventCountMsg", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Maximum Object Count.
        /// </summary>
        public static string CommonPropertyTavgMaximumObjectCountMsg => ResourceManager.GetString("CommonPropertyTavgMaximumObjectCountMsg", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Measurement Mode.
        /// </summary>
        public static string CommonPropertyTavgMeasurementModeMsg => ResourceManager.GetString("CommonPropertyTavgMeasurementModeMsg", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Minimum Duration (Seconds).
        /// </summary>
        public static string CommonPropertyTavgMinDurationMsg => ResourceManager.GetString("CommonPropertyTavgMinDurationMsg", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Min/Max Starting Value.
        /// </summary>
        public static string CommonPropertyTavgMinMaxStartingValueMsg => ResourceManager.GetString("CommonPropertyTavgMinMaxStartingValueMsg", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Minimum Update Throttle (Seconds).
        /// </summary>
        public static string CommonPropertyTavgMinUpdateThrottleMsg => ResourceManager.GetString("CommonPropertyTavgMinUpdateThrottleMsg", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Minimum Object Count.
        /// </summary>
        public static string CommonPropertyTavgMinimumObjectCountMsg => ResourceManager.GetString("CommonPropertyTavgMinimumObjectCountMsg", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Sensitivity.
        /// </summary>
        public static string CommonPropertyTavgSensitivityMsg => ResourceManager.GetString("CommonPropertyTavgSensitivityMsg", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Significant Pixel Count Change (Absolute).
        /// </summary>
        public static string CommonPropertyTavgSignificantPixelCountChangeAbsoluteMsg => ResourceManager.GetString("CommonPropertyTavgSignificantPixelCountChangeAbsoluteMsg", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Significant Pixel Count Change (%).
        /// </summary>
        public static string CommonPropertyTavgSignificantPixelCountChangeMsg => ResourceManager.GetString("CommonPropertyTavgSignificantPixelCountChangeMsg", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Significant Temperature Change (Absolute).
        /// </summary>
        public static string CommonPropertyTavgSignificantTemperatureChangeAbsoluteMsg => ResourceManager.GetString("CommonPropertyTavgSignificantTemperatureChangeAbsoluteMsg", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Significant Temperature Change (%).
        /// </summary>
        public static string CommonPropertyTavgSignificantTemperatureChangeMsg => ResourceManager.GetString("CommonPropertyTavgSignificantTemperatureChangeMsg", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Temperature.
        /// </summary>
        public static string CommonPropertyTavgTemperatureMsg => ResourceManager.GetString("CommonPropertyTavgTemperatureMsg", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Timeout (Seconds).
        /// </summary>
        public static string CommonPropertyTavgTimeoutMsg => ResourceManager.GetString("CommonPropertyTavgTimeoutMsg", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Track with linked PTZ.
        /// </summary>
        public static string CommonPropertyTavgTrackWithLinkedPtzMsg => ResourceManager.GetString("CommonPropertyTavgTrackWithLinkedPtzMsg", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Crowd Growth Anomaly Duration (Seconds).
        /// </summary>
        public static string CrowdGrowthAnomalyDurationMsg => ResourceManager.GetString("CrowdGrowthAnomalyDurationMsg", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Crowd Growth Anomaly Minimum ObjectCount.
        /// </summary>
        public static string CrowdGrowthAnomalyMinimumObjectCountMsg => ResourceManager.GetString("CrowdGrowthAnomalyMinimumObjectCountMsg", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Crowd Size Anomaly Duration (Seconds).
        /// </summary>
        public static string CrowdSizeAnomalyDurationMsg => ResourceManager.GetString("CrowdSizeAnomalyDurationMsg", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Crowd Size Anomaly Minimum ObjectCount.
        /// </summary>
        public static string CrowdSizeAnomalyMinimumObjectCountMsg => ResourceManager.GetString("CrowdSizeAnomalyMinimumObjectCountMsg", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Crowd Size Threshold Minimum ObjectCount.
        /// </summary>
        public static string CrowdSizeThresholdMinimumObjectCountMsg => ResourceManager.GetString("CrowdSizeThresholdMinimumObjectCountMsg", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to CrowdSize.
        /// </summary>
        public static string CrowdSizeTitle => ResourceManager.GetString("CrowdSizeTitle", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Decreases by.
        /// </summary>
        public static string DecreasesByTitle => ResourceManager.GetString("DecreasesByTitle", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Dynamic privacy mask.
        /// </summary>
        public static string DynamicPrivacyMaskTitle => ResourceManager.GetString("DynamicPrivacyMaskTitle", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Confirmation.
        /// </summary>
        public static string DeleteConfirmationTitle => ResourceManager.GetString("DeleteConfirmationTitle", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Direction violated.
        /// </summary>
        public static string DirectionViolatedTitle => ResourceManager.GetString("DirectionViolatedTitle", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Dog bark.
        /// </summary>
        public static string DogBarkTitle => ResourceManager.GetString("DogBarkTitle", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Fire alarm.
        /// </summary>
        public static string FireAlarmTitle => ResourceManager.GetString("FireAlarmTitle", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Glass break.
        /// </summary>
        public static string GlassBreakTitle => ResourceManager.GetString("GlassBreakTitle", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Gunshot.
        /// </summary>
        public static string GunshotTitle => ResourceManager.GetString("GunshotTitle", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to High.
        /// </summary>
        public static string HighTitle => ResourceManager.GetString("HighTitle", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Increases by.
        /// </summary>
        public static string IncreasesByTitle => ResourceManager.GetString("IncreasesByTitle", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Loud noise.
        /// </summary>
        public static string LoudNoiseTitle => ResourceManager.GetString("LoudNoiseTitle", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Low.
        /// </summary>
        public static string LowTitle => ResourceManager.GetString("LowTitle", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Match.
        /// </summary>
        public static string MatchTitle => ResourceManager.GetString("MatchTitle", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Maximum temperature in ROI.
        /// </summary>
        public static string MaximumTempInRoi => ResourceManager.GetString("MaximumTempInRoi", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Medium.
        /// </summary>
        public static string MediumTitle => ResourceManager.GetString("MediumTitle", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Metal crash.
        /// </summary>
        public static string MetalCrashTitle => ResourceManager.GetString("MetalCrashTitle", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Minimum temperature in ROI.
        /// </summary>
        public static string MinimumTempInRoi => ResourceManager.GetString("MinimumTempInRoi", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Rule name.
        /// </summary>
        public static string NewRuleName => ResourceManager.GetString("NewRuleName", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Object abandoned in zone.
        /// </summary>
        public static string ObjectAbandonedInZoneTitle => ResourceManager.GetString("ObjectAbandonedInZoneTitle", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Object appears entering area.
        /// </summary>
        public static string ObjectAppearsOrEntersAreaTitle => ResourceManager.GetString("ObjectAppearsOrEntersAreaTitle", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Object Counter.
        /// </summary>
        public static string ObjectCounterTitle => ResourceManager.GetString("ObjectCounterTitle", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Object Counterflow.
        /// </summary>
        public static string ObjectCounterflowTitle => ResourceManager.GetString("ObjectCounterflowTitle", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to ObjectCrosses Duration (Seconds).
        /// </summary>
        public static string ObjectCrossesDurationMsg => ResourceManager.GetString("ObjectCrossesDurationMsg", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Object crosses line.
        /// </summary>
        public static string ObjectCrossesLineTitle => ResourceManager.GetString("ObjectCrossesLineTitle", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Object enters zone.
        /// </summary>
        public static string ObjectEntersZoneTitle => ResourceManager.GetString("ObjectEntersZoneTitle", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Object in Zone.
        /// </summary>
        public static string ObjectInZoneTitle => ResourceManager.GetString("ObjectInZoneTitle", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Object leaves zone.
        /// </summary>
        public static string ObjectLeavesZoneTitle => ResourceManager.GetString("ObjectLeavesZoneTitle", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Object loitering in zone.
        /// </summary>
        public static string ObjectLoiteringInZoneTitle => ResourceManager.GetString("ObjectLoiteringInZoneTitle", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Object Loitering.
        /// </summary>
        public static string ObjectLoiteringTitle => ResourceManager.GetString("ObjectLoiteringTitle", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Object moving in direction in zone.
        /// </summary>
        public static string ObjectMovingDirectionInZoneTitle => ResourceManager.GetString("ObjectMovingDirectionInZoneTitle", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Object moving in zone.
        /// </summary>
        public static string ObjectMovingInZoneTitle => ResourceManager.GetString("ObjectMovingInZoneTitle", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Object not Present in Area.
        /// </summary>
        public static string ObjectNotPresentInAreaTitle => ResourceManager.GetString("ObjectNotPresentInAreaTitle", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Object removed from zone.
        /// </summary>
        public static string ObjectRemovedFromZoneTitle => ResourceManager.GetString("ObjectRemovedFromZoneTitle", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Object Stops In Area.
        /// </summary>
        public static string ObjectStopsInAreaTitle => ResourceManager.GetString("ObjectStopsInAreaTitle", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Object stops in zone.
        /// </summary>
        public static string ObjectStopsInZoneTitle => ResourceManager.GetString("ObjectStopsInZoneTitle", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Objects cross line.
        /// </summary>
        public static string ObjectsCrossLineTitle => ResourceManager.GetString("ObjectsCrossLineTitle", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Object Crossing Beam.
        /// </summary>
        public static string ObjectsCrossingBeamTitle => ResourceManager.GetString("ObjectsCrossingBeamTitle", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Objects Enter Area.
        /// </summary>
        public static string ObjectsEnterAreaTitle => ResourceManager.GetString("ObjectsEnterAreaTitle", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Objects enter zone.
        /// </summary>
        public static string ObjectsEnterZoneTitle => ResourceManager.GetString("ObjectsEnterZoneTitle", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Objects In Area Auto Track.
        /// </summary>
        public static string ObjectsInAreaAutoTrackTitle => ResourceManager.GetString("ObjectsInAreaAutoTrackTitle", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Objects in Area.
        /// </summary>
        public static string ObjectsInAreaTitle => ResourceManager.GetString("ObjectsInAreaTitle", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Objects in zone.
        /// </summary>
        public static string ObjectsInZoneTitle => ResourceManager.GetString("ObjectsInZoneTitle", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Objects Leave Area.
        /// </summary>
        public static string ObjectsLeaveAreaTitle => ResourceManager.GetString("ObjectsLeaveAreaTitle", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Objects leave zone.
        /// </summary>
        public static string ObjectsLeaveZoneTitle => ResourceManager.GetString("ObjectsLeaveZoneTitle", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Objects not in zone.
        /// </summary>
        public static string ObjectsNotInZoneTitle => ResourceManager.GetString("ObjectsNotInZoneTitle", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Objects too close in zone.
        /// </summary>
        public static string ObjectsTooCloseInZoneTitle => ResourceManager.GetString("ObjectsTooCloseInZoneTitle", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Objects too close.
        /// </summary>
        public static string ObjectsTooCloseTitle => ResourceManager.GetString("ObjectsTooCloseTitle", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Radiometric Temperature Change Duration (Seconds).
        /// </summary>
        public static string RadiometricTemperatureChangeDurationMsg => ResourceManager.GetString("RadiometricTemperatureChangeDurationMsg", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Radiometric temperature change.
        /// </summary>
        public static string RadiometricTemperatureChangeTitle => ResourceManager.GetString("RadiometricTemperatureChangeTitle", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Radiometric temperature threshold.
        /// </summary>
        public static string RadiometricTemperatureThresholdTitle => ResourceManager.GetString("RadiometricTemperatureThresholdTitle", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Scream.
        /// </summary>
        public static string ScreamTitle => ResourceManager.GetString("ScreamTitle", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Send To Back ?.
        /// </summary>
        public static string SendToBackMsg => ResourceManager.GetString("SendToBackMsg", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Smart Motion.
        /// </summary>
        public static string SmartMotionTitle => ResourceManager.GetString("SmartMotionTitle", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Spot detection.
        /// </summary>
        public static string SpotDetectionTitle => ResourceManager.GetString("SpotDetectionTitle", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Tampering.
        /// </summary>
        public static string TamperingTitle => ResourceManager.GetString("TamperingTitle", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Tire screech.
        /// </summary>
        public static string TireScreechTitle => ResourceManager.GetString("TireScreechTitle", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Track object in zone.
        /// </summary>
        public static string TrackObjectInZoneTitle => ResourceManager.GetString("TrackObjectInZoneTitle", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Ultrasound.
        /// </summary>
        public static string UltrasoundTitle => ResourceManager.GetString("UltrasoundTitle", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Unusual Crowd Growth.
        /// </summary>
        public static string UnusualCrowdGrowthTitle => ResourceManager.GetString("UnusualCrowdGrowthTitle", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to Unusual Crowd Size.
        /// </summary>
        public static string UnusualCrowdSizeTitle => ResourceManager.GetString("UnusualCrowdSizeTitle", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to When absent.
        /// </summary>
        public static string WhenAbsentTitle => ResourceManager.GetString("WhenAbsentTitle", resourceCulture);

        /// <summary>
        ///   Looks up a localized string similar to When present.
        /// </summary>
        public static string WhenPresentTitle => ResourceManager.GetString("WhenPresentTitle", resourceCulture);
    }
}
