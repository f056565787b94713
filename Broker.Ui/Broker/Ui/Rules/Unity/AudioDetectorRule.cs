/*
 * Describes an audio detection analytics rule whose settings live in an AudioDetectorModel. The
 * constructor builds the logger, model and nested manager, gives the rule a fresh GUID id, and
 * then calls Init, which loads the model from PropertyInterpreter. When a rule is being added, the
 * manager first turns on the camera's audio analytics module and stops there if that fails.
 * Otherwise it defers to the base update, during which PopulateRuleInfo writes the sound type,
 * confidence and event interval back to PropertyInterpreter. IsEnabled, Name and ClassFilter read
 * and write the model directly, so the base class and the model share one value.
 */
using System;
using Broker.Common.Extensions;
using Broker.Common.Services.Onvif.Types;
using Broker.Common.Services.Onvif.Types.Primitives;
using Broker.Common.Types;
using Broker.Ui.Controls.Ixsario.Overlays.Types;
using Broker.Ui.Controls.Ixsario.Types;
using Broker.Ui.Models.Unity;
using static Broker.Ui.Rules.Types.Primitives;
using Broker.Ui.Rules.Unity.Types;
using Broker.Ui.Types;
using Microsoft.Extensions.Logging;
using System.Threading.Tasks;
using System.Xml;
using Strings = Broker.Ui.Resources.Languages.Strings;

namespace Broker.Ui.Rules.Unity
{
	class AudioDetectorRule : BaseRule
	{
		private readonly ILogger<AudioDetectorRule> _logger;

		public static readonly string FriendlyName = Strings.AudioDetectorTitle;
		public static readonly XmlQualifiedName[] RuleTypes = new[]
		{
			new XmlQualifiedName("AudioDetector", "http://www.pritatrosolutions.com/onvif/ver10/analytics"),
		};

		public AudioDetectorRule(Rules.Types.CameraRuleArgs args) : base(args)
		{
			_logger = Utilities.CreateLogger<AudioDetectorRule>();
			// Model must exist before Init runs, because Init and the forwarding properties write
			// into it.
			Model = new AudioDetectorModel();
			Manager = new AudioDetectorRuleManager(this);

			Id = System.Guid.NewGuid().ToString();
			AnalyticName = FriendlyName;

			// Runs last so that Model and Manager are already set.
			Init();
		}

		public AudioDetectorModel Model { get; }

		private class AudioDetectorRuleManager : BaseRuleManager
		{
			private readonly AudioDetectorRule _parent;
			/// <summary>
			/// The manager reuses the parent's logger and keeps the parent so it can reach Args and
			/// PropertyInterpreter.
			/// </summary>
			public AudioDetectorRuleManager(AudioDetectorRule parent) : base(parent._logger, parent) { _parent = parent; }
			public override Task<IxsarioModel> GetModel(bool displayOnly = false)
			{
				// Always returns a model holding only RegionOverlay.Empty, whatever displayOnly
				// is.
				return Task.FromResult(new IxsarioModel { Regions = { RegionOverlay.Empty } });
			}

			public override async Task<Outcome> Update(Controls.Ixsario.Types.IxsarioModel ixsarioModel, System.ICloneable ruleModel, bool adding = false)
			{
				// Only when adding, the camera's audio analytics module is enabled first. On
				// failure the error is logged and that outcome is returned, so base.Update never
				// runs.
				if (adding)
				{
					var outcome = await _parent.Args.Onvif.EnableAudioAnalyticsModule();
					if (!outcome.Success)
					{
						_logger.LogError(outcome.Error);
						return outcome;
					}
				}


				var ok = await base.Update(ixsarioModel, ruleModel, adding);
				return ok;
			}

			protected override void PopulateRuleInfo(UnityRuleBaseModel ruleModel, IxsarioModel ixsarioModel)
			{
				// ruleModel must be an AudioDetectorModel: the as-cast yields null for any other
				// type, and the property reads below would then throw.
				var castModel = ruleModel as AudioDetectorModel;
				base.PopulateRuleInfo(castModel, ixsarioModel);

				// Reverses Init: the three audio settings go back into PropertyInterpreter after
				// the base fields are filled.
				_parent.PropertyInterpreter.SetSoundType(castModel.SoundType);
				_parent.PropertyInterpreter.SetAudioConfidenceLevel(castModel.ConfidenceLevel);
				_parent.PropertyInterpreter.SetMinIntervalBetweenEvents(castModel.MinIntervalBetweenEvents);
			}
		}

		public override IRuleManager Manager { get; protected set; }
		public override string AnalyticName { get; protected set; }
		public override bool IsEnabled
		{
			get => Model.IsEnabled;
			protected set => Model.IsEnabled = value;
		}
		public override string Name
		{
			get => Model.Name;
			protected set => Model.Name = value;
		}
		public override ClassFilters ClassFilter
		{
			get => Model.ClassFilter;
			protected set => Model.ClassFilter = value;
		}

		public override void Init()
		{
			base.Init();
			// Unlike the crowd rules, the filter and the enabled flag are fixed here rather than
			// read from the camera's properties.
			Model.ClassFilter = ClassFilters.Audio;
			Model.IsEnabled = true;

			Model.SoundType = PropertyInterpreter.GetSoundType();
			Model.MinIntervalBetweenEvents = PropertyInterpreter.GetMinIntervalBetweenEvents();
			Model.ConfidenceLevel = PropertyInterpreter.GetAudioConfidenceLevel();
		}
	}
}
