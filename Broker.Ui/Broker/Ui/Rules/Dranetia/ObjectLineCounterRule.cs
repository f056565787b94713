using System.Collections.Generic;
using System.Linq;
using Broker.Ui.Extensions;
using Broker.Ui.Interfaces;
using Broker.AnalyticsConfig.Onvif.Analytics;
using Broker.Ui.Rules.Dranetia.Types;
using Broker.Ui.Rules.Dranetia.Types.AnalyticTypes;
using Broker.Ui.Rules.Types;
using Broker.Common.Services.Onvif.Types;
using Broker.Ui.Types;

namespace Broker.Ui.Rules.Dranetia
{
    internal class ObjectLineCounterRule : BaseRule
    {
        /// <summary>
        /// Get/set the original name for this <see
        /// cref="ObjectLineCounterRule"/> class
        /// </summary>
        public override string OriginalName { get; protected set; }

        /// <summary>
        /// Get/set the maximum <see cref="System.Windows.Rect"/> this <see
        /// cref="ObjectLineCounterRule"/> class
        /// </summary>
        public override System.Windows.Rect MaxBounds { get; protected set; }

        /// <summary>
        /// Get the <see cref="ushort"/> representing the X size of this <see
        /// cref="ObjectLineCounterRule "/>'s <see cref="RuleInfo"/>
        /// </summary>
        public ushort XSize { get; private set; }

        /// <summary>
        /// Get the <see cref="ushort"/> representing the Y Size of this <see
        /// cref="ObjectLineCounterRule"/>'s <see cref="RuleInfo"/>
        /// </summary>
        public ushort YSize { get; private set; }

        /// <summary>
        /// Get <see cref="float"/> representing the minimum confidence required to trigger a
        /// detection event for this <see cref="ObjectLineCounterRule"/>'s <see cref="RuleInfo"/>
        /// </summary>
        public float MinimumConfidence { get; private set; }

        /// <summary>
        /// Get a <see cref="List{T}"/> <see cref="ObjectLineCounter"/> representing all the object
        /// line counters configured for this <see cref="ObjectLineCounterRule "/>
        /// </summary>
        public List<ObjectLineCounter> Lines { get; }

        /// <summary>
        /// Initializes a new <see cref="ObjectLineCounterRule"/>
        /// </summary>
        /// <param name="args"></param>
        public ObjectLineCounterRule(CameraBrandArgs args) : base(args)
        {
            Lines = new List<ObjectLineCounter>();
            Init();
        }

        /// <summary>
        /// Gets all items held by this <see cref="ObjectLineCounterRule"/>
        /// collection
        /// </summary>
        public override IReadOnlyList<IRuleItem> GetItems()
        {
            return Lines.OrEmpty().ToList();
        }

        /// <summary>
        /// Init this <see cref="ObjectLineCounterRule"/>
        /// </summary>
        private void Init()
        {
            if (!Args.RuleInfo.IsValid() || !Args.RuleInfo.IsRule)
            {
                throw new System.ArgumentException("Invalid ruleInfo provided");
            }

            OriginalName = Args.RuleInfo.Rule.Name;
            XSize = Args.RuleInfo.GetSimpleValue<ushort>(nameof(XSize));
            YSize = Args.RuleInfo.GetSimpleValue<ushort>(nameof(YSize));
            MinimumConfidence = Args.RuleInfo.GetSimpleValue<float>(nameof(MinimumConfidence));
            PtzPreset = Args.RuleInfo.GetSimpleValue<string>(nameof(PtzPreset));
            MaxBounds = new System.Windows.Rect(new System.Windows.Size(XSize, YSize));

            var listItems = Args.RuleInfo.GetElementValue<ObjectLineCounterList>(nameof(Lines))?.ObjectLineCounter;
            foreach (var listItem in listItems.OrEmpty())
            {
                var itemAsLineCounter = new ObjectLineCounter(this, listItem);
                Lines.Add(itemAsLineCounter);
            }
        }
    }
}
