/*
 * Holds the computed result for one object as an immutable record set through init properties.
 * Every collection starts empty and Mask starts as a 0-by-0 array. Readers therefore get empty
 * values rather than null unless a caller sets null explicitly.
 */
using static Broker.Common.Services.MetadataParser.Types.Const;
using Broker.Common.Types;
using System.Collections.Generic;
using System.Windows.Media;

namespace Milestone.ForensicSearch.Services.MetadataSearcher.Types;

internal sealed record CalculatedResult
{
    public IEnumerable<ConfidenceItem<ClassTypes>> ObjectTypes { get; init; } = [];
    public IEnumerable<ConfidenceItem<VehicleType>> VehicleTypes { get; init; } = [];
    public IEnumerable<ConfidenceItem<Color>> TopColors { get; init; } = [];
    public IEnumerable<ConfidenceItem<Color>> BottomColors { get; init; } = [];
    public double BagConfidence { get; init; } = 0;

    public IEnumerable<ConfidenceItem<Color>> ObjectColors { get; init; } = [];

    /// <summary>
    /// There is no initializer here, so an unset Direction is the enum's zero value.
    /// </summary>
    public MetadataObjectStream.Directions Direction { get; init; }

    /// <summary>
    /// A two-dimensional array of cells; use GetLength(0) and GetLength(1) for its size, which are
    /// both zero by default.
    /// </summary>
    public MaskItem[,] Mask { get; init; } = new MaskItem[0, 0];

    public uint FramesAnalyzed { get; init; } = 0;

    public IEnumerable<PositionItem> Positions { get; init; } = [];
}
