/*
 * Audio detection rule settings: a sound type, a confidence level and a minimum interval between
 * events, on top of the shared Unity rule settings. Each setting raises a change notification when
 * its value changes.
 */
#region Using Directives

using System;

using static Broker.Ui.Rules.Types.Primitives;

#endregion

namespace Broker.Ui.Models.Unity;

internal class AudioDetectorModel : UnityRuleBaseModel
{
    #region Fields

    private AudioConfidenceLevel _confidenceLevel;
    /// <summary>
    /// Unlike the ushort settings inherited from UnityRuleBaseModel, this is a TimeSpan, so a new
    /// instance starts at TimeSpan.Zero.
    /// </summary>
    private TimeSpan _minIntervalBetweenEvents;
    private AudioSoundType _soundType;

    #endregion

    #region Properties

    public AudioSoundType SoundType
    {
        get => _soundType;
        set => SetProperty(ref _soundType, value);
    }

    public AudioConfidenceLevel ConfidenceLevel
    {
        get => _confidenceLevel;
        set => SetProperty(ref _confidenceLevel, value);
    }

    public TimeSpan MinIntervalBetweenEvents
    {
        get => _minIntervalBetweenEvents;
        set => SetProperty(ref _minIntervalBetweenEvents, value);
    }

    #endregion

    #region Methods

    /// <summary>
    /// Copies the six inherited settings and the three audio settings into a new
    /// AudioDetectorModel. A setting added later must be listed here as well, or clones lose it.
    /// </summary>
    public override object Clone()
    {
        return new AudioDetectorModel
        {
            Name = this.Name,
            IsEnabled = IsEnabled,
            ClassFilter = this.ClassFilter,
            Duration = this.Duration,
            Sensitivity = this.Sensitivity,
            Timeout = this.Timeout,
            SoundType = this.SoundType,
            ConfidenceLevel = this.ConfidenceLevel,
            MinIntervalBetweenEvents = this.MinIntervalBetweenEvents
        };
    }

    #endregion
}
