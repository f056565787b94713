/*
 * One grid cell records whether and when it was crossed, plus two filter flags.
 */
using System;

namespace Milestone.ForensicSearch.Services.MetadataSearcher.Types;

internal record struct MaskItem(bool Crossed, DateTimeOffset CrossedAt, bool IsFirstFilterMatch, bool IsFilterMatch);
