namespace Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.ObjectDetectionDesignerControl.ShapesModels
{
    /// <summary>
    /// The object shape types.
    /// </summary>
    public enum ObjectShapeType
    {
        /// <summary>
        /// The 'Zone' object shape type.
        /// </summary>
        Zone,

        /// <summary>
        /// The 'Counter' object shape type.
        /// </summary>
        Counter,

        /// <summary>
        /// The 'Wrong-way' object shape type.
        /// </summary>
        WrongWay,

        /// <summary>
        /// The 'Spot' object shape type.
        /// </summary>
        Spot
    }

    /// <summary>
    /// The object detection types.
    /// </summary>
    public enum ObjectDetectionType
    {
        /// <summary>
        /// The 'Object' detection type.
        /// </summary>
        Object,

        /// <summary>
        /// The 'Person' detection type.
        /// </summary>
        Person,

        /// <summary>
        /// The 'Vehicle' detection type.
        /// </summary>
        Vehicle,

        /// <summary>
        /// The 'Temperature' detection type.
        /// </summary>
        Temperature,

        /// <summary>
        /// The 'Package' detection type.
        /// </summary>
        Package,

        /// <summary>
        /// The 'Tamper' detection type.
        /// </summary>
        Tamper,

        /// <summary>
        /// The 'None' detection type.
        /// </summary>
        None
    }

    /// <summary>
    /// The counter analytic types.
    /// </summary>
    public enum CounterAnalyticType
    {
        /// <summary>
        /// The 'Uni-directional' counter analytic type.
        /// </summary>
        UniDirectional,

        /// <summary>
        /// The 'Bi-directional' counter analytic type.
        /// </summary>
        BiDirectional,

        /// <summary>
        /// The 'Omni-directional' counter analytic type.
        /// </summary>
        OmniDirectional
    }
}
