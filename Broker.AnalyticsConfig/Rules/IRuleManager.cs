using System;
using System.Threading.Tasks;
using Broker.AnalyticsConfig.Controls.Ixsario.Types;
using Broker.Common.Types;

namespace Broker.AnalyticsConfig.Rules
{
    /// <summary>
    /// Represents an analytic rule manager.
    /// </summary>
    interface IRuleManager
    {
        /// <summary>
        /// Gets a UI model Instance of <see cref="IxsarioModel" />.
        /// </summary>
        /// <param name="displayOnly">If true, some exceptions are suppressed.</param>
        /// <returns>An IxsarioModel instance.</returns>
        Task<IxsarioModel> GetModel(bool displayOnly = false);

        /// <summary>
        /// Update a rule item.
        /// </summary>
        /// <param name="ixsarioModel">An instance of <see cref="IxsarioModel"/>.</param>
        /// <param name="ruleModel">An instance of <see cref="RuleModelBase"/> (if adding or editing).</param>
        /// <param name="adding">True if adding a rule item.</param>
        /// <returns>An instance of <see cref="Outcome"></see> on failure.</returns>
        Task<Outcome> Update(IxsarioModel ixsarioModel, ICloneable ruleModel, bool adding = false);

        /// <summary>
        /// Delete a rule item.
        /// </summary>
        /// <returns>True on success; false on failure.</returns>
        Task<bool> Delete();
    }
}
