namespace Broker.AnalyticsConfig.Rules.Types.Capabilities
{
    /// <summary>
    /// Represents dynamic privacy masking capabilities.
    ///
    /// Note: This capability is currently not in use.
    /// </summary>
    interface IDynamicPrivacyMaskCapability
    {
        /// <summary>
        /// Up to 24 (Axis 2021, OK)
        /// </summary>
        ushort MaxMasks { get; }

        /// <summary>
        /// Up to 10 (Axis 2021, OK)
        /// </summary>
        ushort MaxInclusionZones { get; }

        /// <summary>
        /// Up to 10 (Axis 2021, OK)
        /// </summary>
        ushort MaxExclusionZones { get; }

        /// <summary>
        /// 2-25, but always create 10 for those making requests.
        /// Always permits 10 points for inclusion or exclusion, which is an API/OSD-related issue alone.
        /// This holds true for Axis 2021 so always create this many or more. Can't have more than 25.
        /// Delete any prior zone that is larger in terms of vertex count. Not absolutely necessary though.
        /// </summary>
        ushort VertexLimit { get; }

        /// <summary>
        /// Not in use anymore but 4..100 for Axis (if using discrete(.x00) v.s. linear(.x10). 10..100 for Axis 2021)
        /// </summary>
        ushort BlurRadiusMin { get; }

        /// <summary>
        /// Not in use anymore but 4..100 for Axis (if using discrete(.x00) v.s. linear(.x10). 10..100 for Axis 2021)
        /// </summary>
        ushort BlurRadiusMax { get; }
    }
}
