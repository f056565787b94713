/*
 * Named rule whose Clone returns a new ConfiguredPolyRule with the same FQRTN, Name, MaxInstances
 * and Fixed, plus a new Parameters list holding a Clone of each parameter.
 */
using System.Linq;

namespace Broker.AnalyticsConfig.Rules.Unity.Types.Poly;

internal class ConfiguredPolyRule : NamedPolyRule
{
    #region Methods

    public override object Clone()
    {
        return new ConfiguredPolyRule
        {
            FQRTN         = FQRTN,
            Name          = Name,
            Parameters    = Parameters.Select(x => (PolyParameter)x.Clone()).ToList(),
            MaxInstances  = MaxInstances,
            Fixed         = Fixed
        };
    }

    #endregion
}
