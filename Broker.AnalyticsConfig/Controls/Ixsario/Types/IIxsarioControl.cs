using System;

namespace Broker.AnalyticsConfig.Controls.Ixsario.Types
{
    /// <summary>
    /// Interface for controlling analytic rule UIs.
    /// </summary>
    internal interface IIxsarioControl : IDisposable
    {
        /// <summary>
        /// If true, the UI controls are greyed out and non-functional.
        /// </summary>
        bool IsReadonly { get; set; }

        /// <summary>
        /// The UI control model.
        /// </summary>
        IIxsarioControlModel ControlModel { get; }
    }
}
