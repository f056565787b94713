/*
 * Moves a rule item's data between the device and the drawing control. GetModel builds a
 * IxsarioModel for the control. Update takes the control's model together with a cloneable rule
 * model, and returns an Outcome so callers can tell whether validation or the write failed. Delete
 * removes the rule.
 */
using System.Threading.Tasks;
using Broker.Common.Types;
using Broker.Ui.Controls.Ixsario.Types;
using System;

namespace Broker.Ui.Rules
{
  internal interface IRuleManager
  {
    /// <summary>
    /// Get the current model, which can be passed to Create Overlays.
    /// </summary>
    /// <param name="displayOnly">Are we just grabbing the model to pass to the control to display it? If so, we must transform the data
    /// from how it's stored, to how to display it. Data messed with may have to be undone if we send it back to the device.</param>
    Task<IxsarioModel> GetModel(bool displayOnly = false);

    /// <summary>
    /// Update the rule with the current model. First we validate, then serialize success to disk and write to device.
    /// </summary>
    /// <param name="ixsarioModel">The model of the current control</param>
    /// <param name="ruleModel">The model of the underlying rule (must support Clone)</param>
    /// <param name="adding">Is this a new rule that we are adding or an existing we are updating.</param>
    Task<Outcome> Update(IxsarioModel ixsarioModel, ICloneable ruleModel, bool adding = false);

    /// <summary>
    /// Returns a bool rather than an Outcome, so a failed delete carries no error detail back to
    /// the caller.
    /// </summary>
    Task<bool> Delete();
  }
}
