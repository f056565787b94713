namespace Broker.AnalyticsConfig.Onvif.Ptz2 {

    /// <summary>
    /// A Relay Output’s Electrical state when Idle. Either open or closed.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    public enum RelayIdleState
    {
        /// <summary>
        /// Circuit open when inactive, closed when active.
        /// </summary>
        closed,

        /// <summary>
        /// Circuit closed when inactive, open when active.
        /// </summary>
        open,
    }

    /// <summary>
    /// A Relay Output’s Mode. Either Monostable or Bistable.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    public enum RelayMode
    {
        /// <summary>
        /// When in Open/Close mode.
        /// </summary>
        Monostable,

        /// <summary>
        /// THen in Trigger mode.
        /// </summary>
        Bistable,
    }

    /// <summary>
    /// A preset tour’s operation mode. Either Start,Stop or Pause.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    public enum PTZPresetTourOperation
    {
        /// <summary>
        /// Start the preset tours playback or resume it when it has been paused.
        /// </summary>
        Start,

        /// <summary>
        /// Stop the preset tours playback and reset its internal state to the beginning of the tour.
        /// </summary>
        Stop,

        /// <summary>
        /// When a preset tour playback is started this operation pauses the playback at the current location .
        /// </summary>
        Pause,

        Extended,
    }

    /// <summary>
    /// A preset tour’s state.
    /// 
    /// This simple type specifies a preset tour’s status. Its value may be one of Idle, Touring or Paused.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    public enum PTZPresetTourState
    {
        /// <summary>
        /// Preset tour is not being played.
        /// </summary>
        Idle,

        /// <summary>
        /// Preset tour is being played.
        /// </summary>
        Touring,

        /// <summary>
        /// Preset tour’s playback has been paused.
        /// </summary>
        Paused,

        /// <summary>
        /// Extended state
        /// </summary>
        Extended,
    }

    /// <summary>
    /// A preset tour's direction.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    public enum PTZPresetTourDirection
    {
        /// <summary>
        /// A forward direction (normal direction).
        /// </summary>
        Forward,

        /// <summary>
        /// A backward direction (direction opposite of normal).
        /// </summary>
        Backward,

        /// <summary>
        /// Extended direction.
        /// </summary>
        Extended,
    }

    /// <summary>
    /// Defines the video encoding.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    public enum VideoEncoding
    {

        /// <summary>
        /// Video codec according to the ITU-T Rec. T.851 + Amnd.1 T.851 specification using the JPEG File Interchange Format (JFIF) as defined by the ISO/IEC 10918-5 specification.
        /// </summary>
        JPEG,

        /// <summary>
        /// Video codec according to the ISO/IEC 14496-2 specification.
        /// </summary>
        MPEG4,

        /// <summary>
        /// Video codec according to the ITU-T Rec. H.264, 2007 specification.
        /// </summary>
        H264,
    }

    /// <summary>
    /// Backlight compensation mode.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    public enum BacklightCompensationMode
    {

        /// <summary>
        /// Back light compensation on and without level details.
        /// </summary>
        ON,

        /// <summary>
        /// Back light compensation off.
        /// </summary>
        OFF,
    }

    /// <summary>
    /// White balance mode.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    public enum WhiteBalanceMode
    {

        /// <summary>
        /// White balance is automatically adjusted.
        /// </summary>
        AUTO,

        /// <summary>
        /// White balance is manually adjusted.
        /// </summary>
        MANUAL,
    }

    /// <summary>
    /// Wide dynamic range mode.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    public enum WideDynamicMode
    {

        /// <summary>
        /// The Wide Dynamic Range feature is disabled.
        /// </summary>
        OFF,

        /// <summary>
        /// The Wide Dynamic Range feature is enabled.
        /// </summary>
        ON,
    }

    /// <summary>
    /// Scene orientation mode.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    public enum SceneOrientationMode
    {

        /// <summary>
        /// The orientation is manually adjusted.
        /// </summary>
        MANUAL,

        /// <summary>
        /// The orientation adjusted automatically.
        /// </summary>
        AUTO,
    }

    /// <summary>
    /// Tilt mode.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    public enum RotateMode
    {

        /// <summary>
        /// Disabled.
        /// </summary>
        OFF,

        /// <summary>
        /// Enabled.
        /// </summary>
        ON,

        /// <summary>
        /// Automatic.
        /// </summary>
        AUTO,
    }

    /// <summary>
    /// Reverse mode.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    public enum ReverseMode
    {

        /// <summary>
        /// Disabled.
        /// </summary>
        OFF,

        /// <summary>
        /// Enabled.
        /// </summary>
        ON,

        /// <summary>
        /// Automatic.
        /// </summary>
        AUTO,

        /// <summary>
        /// Extended.
        /// </summary>
        Extended,
    }

}
