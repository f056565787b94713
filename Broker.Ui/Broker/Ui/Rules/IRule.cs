/*
 * A rule with its original name, bounding rectangle, PTZ preset and list of items.
 */
using System.Collections.Generic;
using System.Windows;

namespace Broker.Ui.Rules
{
  internal interface IRule
  {
    string OriginalName { get; }

    Rect MaxBounds { get; }

    string PtzPreset { get; }

    IReadOnlyList<IRuleItem> GetItems();
  }
}
