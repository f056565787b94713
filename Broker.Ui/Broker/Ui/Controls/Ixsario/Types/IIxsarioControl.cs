/*
 * Contract for a disposable drawing control with a read-only switch and the model behind it.
 */
using System;

namespace Broker.Ui.Controls.Ixsario.Types
{
  internal interface IIxsarioControl : IDisposable
  {
    bool IsReadonly { get; set; }

    IIxsarioControlModel ControlModel { get; }
  }
}
