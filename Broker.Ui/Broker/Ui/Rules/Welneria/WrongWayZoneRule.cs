/*
 * Builds a wrong-way zone rule from the camera's rule info. It reads the grid size, minimum
 * confidence and preset, derives the coordinate bounds zones are expressed in, and creates one
 * WrongWayZone per entry of the Zones element. Each zone keeps a reference back to this rule, and
 * its manager edits this rule's shared rule info before sending it.
 */
using Rect = System.Windows.Rect;
using Broker.Ui.Rules.Types;
using Broker.Ui.Rules.Welneria.Types;
using Broker.Ui.Extensions;
using Broker.Ui.Controls.Ixsario.Types;
using AnalyticTypes = Broker.Ui.Rules.Welneria.Types.AnalyticTypes;

namespace Broker.Ui.Rules.Welneria
{
    internal class WrongWayZoneRule : BaseRule
    {
        public WrongWayZoneRule(CameraRuleArgs args) : base(args)
        {
            // The list must exist before Init adds the parsed zones to it.
            Zones = [];
            Init();
        }

        public override string OriginalName { get; protected set; }
        public override Rect MaxBounds { get; protected set; }
        public ushort XSize { get; private set; }
        public ushort YSize { get; private set; }
        public float MinimumConfidence { get; private set; }
        public List<WrongWayZone> Zones { get; }

        public override IReadOnlyList<IRuleItem> GetItems()
        {
            return Zones.OrEmpty().ToList();
        }

        private void Init()
        {
            // Anything that is not a valid rule makes construction throw, instead of producing a
            // rule with no name or settings.
            if (!Args.RuleInfo.IsValid() || !Args.RuleInfo!.IsRule)
            {
                throw new ArgumentException("Invalid ruleInfo provided");
            }

            OriginalName = Args.RuleInfo.Rule.Name;

            XSize = Args.RuleInfo.GetSimpleValue<ushort>("XSize");
            YSize = Args.RuleInfo.GetSimpleValue<ushort>("YSize");
            MinimumConfidence = Args.RuleInfo.GetSimpleValue<float>("MinimumConfidence");
            PtzPreset = Args.RuleInfo.GetSimpleValue<string>("PtzPreset");

            // The XSize by YSize grid becomes the zone coordinate space. If that size fails
            // IsValid, the drawing model's bounds are used instead.
            MaxBounds = new Rect(new System.Windows.Size(XSize, YSize));
            if (!MaxBounds.Size.IsValid())
            {
                MaxBounds = IxsarioModel.MaxBounds;
            }

            // A missing Zones element yields no zones rather than an error.
            foreach (var line in (Args.RuleInfo.GetElementValue<AnalyticTypes.WrongWayZoneList>("Zones")
                         ?.WrongWayZone).OrEmpty())
            {
                var detectionZone = new WrongWayZone(this, line);
                Zones.Add(detectionZone);
            }
        }
    }
}
