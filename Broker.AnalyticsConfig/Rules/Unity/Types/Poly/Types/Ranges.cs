using System;

namespace Broker.AnalyticsConfig.Rules.Unity.Types.Poly.Types;

/// <summary>An option's tt:IntRange.</summary>
internal record IntRange(int Min, int Max);

/// <summary>An option's tt:FloatRange.</summary>
internal record FloatRange(float Min, float Max);

/// <summary>An option's tt:DurationRange.</summary>
internal record DurationRange(TimeSpan Min, TimeSpan Max);
