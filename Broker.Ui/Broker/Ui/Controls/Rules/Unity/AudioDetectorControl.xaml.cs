/*
 * Lets the user pick the Unity model's audio detector sound type and confidence level. Fixed lists
 * of key and translated-text pairs are wrapped in default collection views. On load each view
 * moves to the model's current value, and then one shared handler writes both selections back to
 * the model whenever either view's current item changes, until unload.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using Broker.Common.Extensions;
using Broker.Ui.Extensions;
using static Broker.Ui.Rules.Types.Primitives;
using Broker.Ui.Rules.Unity;

namespace Broker.Ui.Controls.Rules.Unity;

public partial class AudioDetectorControl
{
    /// <summary>
    /// Pairs an enum key with its translated display text, and record equality compares both
    /// members.
    /// </summary>
    public record AudioDetectorSound(AudioSoundType Key, string Value);
    public record AudioSoundConfidence(AudioConfidenceLevel Key, string Value);
    public AudioDetectorControl()
    {
        InitializeComponent();
        AudioDetectorSounds =
        [
            new(AudioSoundType.GlassBreak, AudioSoundType.GlassBreak.GetTranslation()),
            new(AudioSoundType.Gunshot, AudioSoundType.Gunshot.GetTranslation()),
            new(AudioSoundType.Scream, AudioSoundType.Scream.GetTranslation()),
            new(AudioSoundType.FireAlarm, AudioSoundType.FireAlarm.GetTranslation()),
            new(AudioSoundType.CarAlarm, AudioSoundType.CarAlarm.GetTranslation()),
            new(AudioSoundType.DogBark, AudioSoundType.DogBark.GetTranslation()),
            new(AudioSoundType.TireScreech, AudioSoundType.TireScreech.GetTranslation()),
            new(AudioSoundType.LoudNoise, AudioSoundType.LoudNoise.GetTranslation()),
            new(AudioSoundType.Ultrasound, AudioSoundType.Ultrasound.GetTranslation())
        ];
        AudioSoundConfidences =
        [
            new(AudioConfidenceLevel.High, AudioConfidenceLevel.High.GetTranslation()),
            new(AudioConfidenceLevel.Medium, AudioConfidenceLevel.Medium.GetTranslation()),
            new(AudioConfidenceLevel.Low, AudioConfidenceLevel.Low.GetTranslation())
        ];
        // GetDefaultView gives each list a view that tracks a current item, which OnLoaded sets
        // and CurrentChanged reads.
        AudioDetectorSoundsView = CollectionViewSource.GetDefaultView(AudioDetectorSounds);
        AudioSoundConfidencesView = CollectionViewSource.GetDefaultView(AudioSoundConfidences);
    }

    public IEnumerable<AudioDetectorSound> AudioDetectorSounds { get; }
    public IEnumerable<AudioSoundConfidence> AudioSoundConfidences { get; }
    public ICollectionView AudioDetectorSoundsView { get; }
    public ICollectionView AudioSoundConfidencesView { get; }
    /// <summary>
    /// Returns whatever IsValid reports for SelectedRule, which is null when ViewModel is null or
    /// the selected rule item is not an AudioDetectorRule.
    /// </summary>
    protected override bool IsSelectedRule => SelectedRule.IsValid();
    private AudioDetectorRule? SelectedRule => ViewModel?.SelectedRuleItem as AudioDetectorRule;

    protected override void OnLoaded()
    {
        base.OnLoaded();
        AudioSoundType type = UnityViewModel.Model.AudioDetector.SoundType;
        AudioDetectorSound sound = AudioDetectorSounds.FirstOrDefault(x => x.Key == type);
        // The view is moved before the handler is attached, so restoring the saved value does not
        // trigger CurrentChanged. For example, a saved Gunshot makes the second entry current.
        AudioDetectorSoundsView.MoveCurrentTo(sound);
        AudioDetectorSoundsView.CurrentChanged += CurrentChanged;
        AudioConfidenceLevel level = UnityViewModel.Model.AudioDetector.ConfidenceLevel;
        AudioSoundConfidence confidenceLevel = AudioSoundConfidences.FirstOrDefault(x => x.Key == level);
        AudioSoundConfidencesView.MoveCurrentTo(confidenceLevel);
        AudioSoundConfidencesView.CurrentChanged += CurrentChanged;
    }
    protected override void OnUnloaded()
    {
        // This matches the subscriptions made in OnLoaded, so a later load does not attach the
        // handler twice.
        AudioDetectorSoundsView.CurrentChanged -= CurrentChanged;
        AudioSoundConfidencesView.CurrentChanged -= CurrentChanged;
        base.OnUnloaded();
    }
    /// <summary>
    /// Both views share this handler, so a change in either one writes both the sound type and the
    /// confidence level from the views' current items into the model.
    /// </summary>
    private void CurrentChanged(object? sender, EventArgs e)
    {
        AudioDetectorSound sound = AudioDetectorSounds.FirstOrDefault(x => x == AudioDetectorSoundsView.CurrentItem as AudioDetectorSound);
        UnityViewModel.Model.AudioDetector.SoundType = sound.Key;
        AudioSoundConfidence confidenceLevel = AudioSoundConfidences.FirstOrDefault(x => x == AudioSoundConfidencesView.CurrentItem as AudioSoundConfidence);
        UnityViewModel.Model.AudioDetector.ConfidenceLevel = confidenceLevel.Key;
    }
}
