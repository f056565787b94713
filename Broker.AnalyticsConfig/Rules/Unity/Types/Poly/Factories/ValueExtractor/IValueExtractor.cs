using System;
using System.Collections.Generic;
using System.Xml.Linq;
using Broker.AnalyticsConfig.Rules.Unity.Types.AnalyticTypes;
using Broker.AnalyticsConfig.Rules.Unity.Types.Poly.Types;
using static Broker.AnalyticsConfig.Rules.Unity.Types.Poly.Types.Const;

namespace Broker.AnalyticsConfig.Rules.Unity.Types.Poly.Factories.ValueExtractor
{
    /// <summary>
    /// A adapter which acts in place to extract a value from
    /// consumers
    /// <see cref="XElement"/> Parent.
    /// </summary>
    internal interface IValueExtractor
    {
        /// <summary>
        /// Returns a wrapped range of integers from
        /// the <see cref="XElement"/> Parent.
        /// </summary>
        /// <param name="parent">The <see cref="XElement"/> Parent.</param>
        /// <param name="target">The Name.</param>
        /// <param name="id">Optional search</param>
        IntRange GetIntRange(XElement parent, XName target = null, string id = null);

        /// <summary>
        /// Returns a wrapped range of floats from
        /// the <see cref="XElement"/> Parent.
        /// </summary>
        /// <param name="parent">The <see cref="XElement"/> Parent.</param>
        /// <param name="target">The Name.</param>
        /// <param name="id">Optional search</param>
        FloatRange GetFloatRange(XElement parent, XName target = null, string id = null);

        /// <summary>
        /// Returns a <see cref="TimeSpan"/> range from
        /// the <see cref="XElement"/> Parent.
        /// </summary>
        /// <param name="parent">The <see cref="XElement"/> Parent.</param>
        /// <param name="target">The Name.</param>
        /// <param name="id">Optional search</param>
        DurationRange GetDurationRange(XElement parent, XName target = null, string id = null);

        /// <summary>
        /// Returns a list of strings from
        /// the <see cref="XElement"/> Parent.
        /// </summary>
        /// <param name="parent">The <see cref="XElement"/> Parent.</param>
        /// <param name="target">The Name.</param>
        /// <param name="id">Optional search</param>
        IReadOnlyList<string> GetStringItems(XElement parent, XName target = null, string id = null);

        /// <summary>
        /// Returns a list of strings from
        /// the <see cref="XElement"/> Parent.
        /// </summary>
        /// <param name="parent">The <see cref="XElement"/> Parent.</param>
        /// <param name="target">The Name.</param>
        /// <param name="id">Optional search</param>
        IReadOnlyList<string> GetStringList(XElement parent, XName target = null, string id = null);

        /// <summary>
        /// Returns a list of integers from
        /// the <see cref="XElement"/> Parent.
        /// </summary>
        /// <param name="parent">The <see cref="XElement"/> Parent.</param>
        /// <param name="target">The Name.</param>
        /// <param name="id">Optional search</param>
        IReadOnlyList<int> GetIntList(XElement parent, XName target = null, string id = null);

        /// <summary>
        /// Returns a <see cref="HumanAttributesInfo"/> from
        /// the <see cref="XElement"/> Parent.
        /// </summary>
        /// <param name="parent">The <see cref="XElement"/> Parent.</param>
        /// <param name="target">The Name.</param>
        /// <param name="id">Optional search</param>
        HumanAttributesInfo GetHumanAttributes(XElement parent, XName target = null, string id = null);

        /// <summary>
        /// Returns a string from
        /// the <see cref="XElement"/> Parent.
        /// </summary>
        /// <param name="parent">The <see cref="XElement"/> Parent.</param>
        /// <param name="target">The Name.</param>
        /// <param name="id">Optional search</param>
        string GetStringValue(XElement parent, XName target = null, string id = null);

        /// <summary>
        /// Returns a duration from
        /// the <see cref="XElement"/> Parent.
        /// </summary>
        /// <param name="parent">The <see cref="XElement"/> Parent.</param>
        /// <param name="target">The Name.</param>
        /// <param name="id">Optional search</param>
        TimeSpan GetDurationValue(XElement parent, XName target = null, string id = null);

        /// <summary>
        /// Returns a boolean from
        /// the <see cref="XElement"/> Parent.
        /// </summary>
        /// <param name="parent">The <see cref="XElement"/> Parent.</param>
        /// <param name="target">The Name.</param>
        /// <param name="id">Optional search</param>
        bool GetBoolValue(XElement parent, XName target = null, string id = null);

        /// <summary>
        /// Returns a int from
        /// the <see cref="XElement"/> Parent.
        /// </summary>
        /// <param name="parent">The <see cref="XElement"/> Parent.</param>
        /// <param name="target">The Name.</param>
        /// <param name="id">Optional search</param>
        int GetIntValue(XElement parent, XName target = null, string id = null);

        /// <summary>
        /// Returns a float from
        /// the <see cref="XElement"/> Parent.
        /// </summary>
        /// <param name="parent">The <see cref="XElement"/> Parent.</param>
        /// <param name="target">The Name.</param>
        /// <param name="id">Optional search</param>
        float GetFloatValue(XElement parent, XName target = null, string id = null);

        /// <summary>
        /// Returns a <see cref="OnvifPolygon"/> from
        /// the <see cref="XElement"/> Parent.
        /// </summary>
        /// <param name="parent">The <see cref="XElement"/> Parent.</param>
        /// <param name="target">The Name.</param>
        /// <param name="id">Optional search</param>
        OnvifPolygon GetPolygon(XElement parent, XName target = null, string id = null);

        /// <summary>
        /// Returns a <see cref="OnvifPoint"/> from
        /// the <see cref="XElement"/> Parent.
        /// </summary>
        /// <param name="parent">The <see cref="XElement"/> Parent.</param>
        /// <param name="target">The Name.</param>
        /// <param name="id">Optional search</param>
        OnvifPoint GetVector(XElement parent, XName target = null, string id = null);

        /// <summary>
        /// Returns a <see cref="OnvifRoi"/> from
        /// the <see cref="XElement"/> Parent.
        /// </summary>
        /// <param name="parent">The <see cref="XElement"/> Parent.</param>
        /// <param name="target">The Name.</param>
        /// <param name="id">Optional search</param>
        OnvifRoi GetRoi(XElement parent, XName target = null, string id = null);

        /// <summary>
        /// Returns a <see cref="OnvifPolyline"/> from
        /// the <see cref="XElement"/> Parent.
        /// </summary>
        /// <param name="parent">The <see cref="XElement"/> Parent.</param>
        /// <param name="target">The Name.</param>
        /// <param name="id">Optional search</param>
        OnvifPolyline GetPolyline(XElement parent, XName target = null, string id = null);

        /// <summary>
        /// Returns a <see cref="OnvifBeam"/> from
        /// the <see cref="XElement"/> Parent.
        /// </summary>
        /// <param name="parent">The <see cref="XElement"/> Parent.</param>
        /// <param name="target">The Name.</param>
        /// <param name="id">Optional search</param>
        OnvifBeam GetBeam(XElement parent, XName target = null, string id = null);

        /// <summary>
        /// Returns a <see cref="SegmentDirection"/> enum from
        /// the <see cref="XElement"/> Parent.
        /// </summary>
        SegmentDirection? GetDirection(XElement parent, XName target = null, string id = null);
    }
}
