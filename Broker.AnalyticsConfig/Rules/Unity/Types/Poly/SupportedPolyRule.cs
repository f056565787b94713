/*
 * Rule description with no Name; Clone copies FQRTN, MaxInstances and Fixed and builds a fresh
 * list of individually cloned parameters.
 */
using System.Linq;

namespace Broker.AnalyticsConfig.Rules.Unity.Types.Poly;

internal class SupportedPolyRule : PolyRule
{
    #region Methods

    public override object Clone()
    {
        return new SupportedPolyRule
        {
            FQRTN        = FQRTN,
            Parameters   = Parameters.Select(x => (PolyParameter)x.Clone()).ToList(),
            MaxInstances = MaxInstances,
            Fixed        = Fixed
        };
    }

    #endregion
}
