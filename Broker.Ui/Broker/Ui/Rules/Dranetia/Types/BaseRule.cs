using System.Collections.Generic;
using Broker.Ui.Extensions;
using Broker.Ui.Interfaces;
using Broker.Ui.Rules.Types;
using static Broker.Ui.Rules.Types.Primitives;
using Broker.Common.Services.Onvif.Types;
using Broker.Ui.Types;
using Microsoft.Extensions.Logging;

namespace Broker.Ui.Rules.Dranetia.Types
{
    internal abstract class BaseRule : IRule
    {
        /// <summary>
        /// Get/set the original name for this specific <see cref="BaseRule"/> class
        /// </summary>
        public abstract string OriginalName { get; protected set; }

        /// <summary>
        /// Get/set the maximum <see cref="System.Windows.Rect"/> of this specific <see cref="BaseRule"/> class
        /// </summary>
        public abstract System.Windows.Rect MaxBounds { get; protected set; }

        /// <summary>
        /// Get/set a <see cref="string"/> representing the preset name, if any, configured for
        /// this <see cref="BaseRule "/>'s <see cref="RuleInfo"/>
        /// </summary>
        public virtual string PtzPreset { get; protected set; }

        /// <summary>
        /// Get the <see cref="CameraBrandArgs"/> for this <see cref="BaseRule"/>
        /// </summary>
        public CameraBrandArgs Args { get; }

        /// <summary>
        /// Initializes a new <see cref="BaseRule"/>
        /// </summary>
        public BaseRule(CameraBrandArgs args)
        {
            this.Args = args;
        }

        /// <summary>
        /// Gets all items held by this <see cref="BaseRule"/>
        /// collection
        /// </summary>
        public abstract System.Collections.Generic.IReadOnlyList<IRuleItem> GetItems();
    }
}
