/*
 * Abstract base for a rule description. All four properties are required and init-only, so Clone
 * in each subclass copies them into a new instance rather than changing an existing one.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Broker.AnalyticsConfig.Rules.Unity.Types.Poly;

internal abstract class PolyRule : ICloneable
{
    #region Methods

    public abstract object Clone();

    #endregion

    #region Properties & Fields - Public

    public required XmlQualifiedName     FQRTN        { get; init; }
    public required List<PolyParameter>  Parameters   { get; init; }
    public required bool                 Fixed        { get; init; }
    public required ushort               MaxInstances { get; init; } = ushort.MaxValue;

    #endregion
}
