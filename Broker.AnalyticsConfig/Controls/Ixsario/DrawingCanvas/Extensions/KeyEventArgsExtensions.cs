using System.Windows.Input;

namespace Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.Extensions
{
    /// <summary>
    /// Modifier state of a key event.
    /// </summary>
    public static class KeyEventArgsExtensions
    {
        public static bool IsShiftKeyDown(this KeyEventArgs e) => (e.KeyboardDevice.Modifiers & ModifierKeys.Shift) != 0;
    }
}
