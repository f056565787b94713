/*
 * Runs a command only if IsValid passes and CanExecute allows it, passing the same parameter to
 * both calls; the overloads cover plain ICommand and Prism's parameterless and typed
 * DelegateCommand forms.
 */
using Prism.Commands;
using System.Windows.Input;

namespace Broker.Common.Extensions {
    public static class DelegateCommandExtensions {
        public static void ExecuteIfCan(this ICommand self, object parameter = null) {
            if (self.IsValid() && self.CanExecute(parameter))
                self.Execute(parameter);
        }

        public static void ExecuteIfCan(this DelegateCommand self) {
            if (self.IsValid() && self.CanExecute())
                self.Execute();
        }

        public static void ExecuteIfCan<T>(this DelegateCommand<T> self, T param) {
            if (self.IsValid() && self.CanExecute(param))
                self.Execute(param);
        }
    }
}
