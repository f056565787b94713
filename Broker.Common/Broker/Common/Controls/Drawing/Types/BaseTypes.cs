/*
 * Values passed with mouse events; points and rects are fractions of AbsoluteSize, and ZoomLevel
 * is a base-2 zoom step.
 */
using System.Buffers;
using System.Diagnostics.CodeAnalysis;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Runtime.CompilerServices;
using System.Windows;
using Prism.Mvvm;
using static Broker.Common.Types.Const;
namespace Broker.Common.Controls.Drawing.Types;
public record ClickPoint(Size AbsoluteSize, Point NormalizedPoint);

public record AreaSelection(Size AbsoluteSize, Rect NormalizedRect, Point NormalizedPoint, double ZoomLevel);
