/*
 * Pairs a timestamp with an object's bounding rectangle, compared by value.
 */
using System;
using System.Windows;

namespace Milestone.ForensicSearch.Services.MetadataSearcher.Types;

internal record struct PositionItem(DateTimeOffset Time, Rect NormalizedPosition);
