using Broker.AnalyticsConfig.Rules.Unity.Types.Poly.Factories.ValueExtractor;
using System.Xml.Linq;

namespace Broker.AnalyticsConfig.Rules.Unity.Types.Poly.Types;

/// <summary>
/// Type that holds information about the extractor, as well as a reference to its parent
/// </summary>
/// <param name="Extractor">The value extractor containing the specific value to extract</param>
/// <param name="Parent">The parent node that the extractor belongs to</param>
internal record ExtractorInfo(IValueExtractor Extractor, XElement Parent);
