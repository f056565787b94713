/*
 * Abstract base for one rule parameter, carrying its kind, Name, FQVTN and chosen option.
 * Subclasses supply Clone, which both rule Clone methods call for each parameter, and GetDefault.
 */
using System;
using System.Xml;

namespace Broker.AnalyticsConfig.Rules.Unity.Types.Poly;

internal abstract class PolyParameter : ICloneable
{
    #region Methods

    public abstract object Clone();
    public abstract string GetDefault();

    #endregion

    #region Enums

    public enum PolyParameterType
    {
        /// <summary>
        /// Unknown is the first member, so it is what default(PolyParameterType) gives.
        /// </summary>
        Unknown,
        Simple,
        Element
    }

    #endregion Enums

    #region Properties & Fields - Public

    public required PolyParameterType        ParameterType { get; init; }
    public required string                   Name          { get; init; }
    public required XmlQualifiedName         FQVTN         { get; init; }
    public required PolyParameterOption      Option        { get; init; }

    #endregion
}
