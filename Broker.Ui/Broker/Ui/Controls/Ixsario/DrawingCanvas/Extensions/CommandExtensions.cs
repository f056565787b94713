/*
 * Runs an ICommand only when it is non-null and CanExecute accepts the parameter, and returns
 * whether Execute was called.
 */
using System.Windows.Input;

namespace Broker.Ui.Controls.Ixsario.DrawingCanvas.Extensions
{
    public static class CommandExtensions
    {
        public static bool ExecuteIfCan(this ICommand command, object? parameter = null)
        {
            if (command != null && command.CanExecute(parameter))
            {
                command.Execute(parameter);
                return true;
            }

            return false;
        }
    }
}
