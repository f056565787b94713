/*
 * Turns the LogLevel setting in the executing assembly's .config file into a Serilog level,
 * falling back to Warning.
 */
using Serilog.Events;

namespace Broker.Common.Types
{
    internal static class ConfigFile
    {
        public static LogEventLevel GetLogLevel()
        {
            // The settings path is the assembly's own location with ".config" appended.
            var value = Utilities.GetSettingValue(Utilities.GetConfig(System.Reflection.Assembly.GetExecutingAssembly().Location + ".config"), "LogLevel");

            switch (value)
            {
                // "Trace" and "Critical" map to Serilog's Verbose and Fatal.
                case "Trace":
                    return LogEventLevel.Verbose;

                case "Debug":
                    return LogEventLevel.Debug;

                case "Information":
                    return LogEventLevel.Information;

                case "Warning":
                    return LogEventLevel.Warning;

                case "Error":
                    return LogEventLevel.Error;

                case "Critical":
                    return LogEventLevel.Fatal;

                // String matching is case-sensitive, so "debug" also lands here.
                default:
                    return LogEventLevel.Warning;
            }
        }
    }
}
