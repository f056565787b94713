/*
 * Two enums: which ends of a range are inclusive, and truncation to whole seconds, minutes or
 * hours.
 */
namespace Broker.Ui.Controls.Ixsario.DrawingCanvas.Extensions
{
  public enum RangeKind
  {
    Exclusive,
    ExclusiveInclusive,
    Inclusive,
    InclusiveExclusive,
  }

  public enum TruncateType
  {
    WHOLE_SECONDS,
    WHOLE_MINUTES,
    WHOLE_HOURS
  }
}
