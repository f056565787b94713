/*
 * Runs a command only when it exists and accepts the parameter, and returns whether it ran.
 */
using System.Windows.Input;

namespace Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.Extensions;

public static class CommandExtensions
{
    public static bool ExecuteIfCan(this ICommand command, object? parameter = null)
    {
        if (command == null || !command.CanExecute(parameter)) return false;

        command.Execute(parameter);
        return true;
    }
}
