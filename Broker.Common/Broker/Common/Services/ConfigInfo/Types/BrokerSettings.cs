/*
 * Defines a configuration section, read through System.Configuration, with two required child
 * elements named "system" and "logging". Each property reads and writes through the base indexer,
 * so the string key in each getter and setter must match the name in its ConfigurationProperty
 * attribute. The constructors set the defaults: debug off, the debug directory under the log
 * folder, and log level "Warning".
 */
using System.Configuration;
using System.IO;


namespace Broker.Common.Services.ConfigInfo.Types
{
    public class BrokerSettings : ConfigurationSection
    {
        /// <summary>
        /// Assigns new elements so that both sections hold their constructor defaults even before
        /// any file values are applied.
        /// </summary>
        public BrokerSettings()
        {
            System = new SystemElement();
            Logging = new LoggingElement();
        }

        [ConfigurationProperty("system", IsRequired = true)]
        public SystemElement System
        {
            get => (SystemElement)this["system"];
            set => this["system"] = value;
        }

        [ConfigurationProperty("logging", IsRequired = true)]
        public LoggingElement Logging
        {
            get => (LoggingElement)this["logging"];
            set => this["logging"] = value;
        }
    }

    public class SystemElement : ConfigurationElement
    {
        /// <summary>
        /// Computed once, when the type is first initialised, from Bootstrapper.LogDir; for
        /// example, a LogDir of "C:\Logs" gives "C:\Logs\Debug".
        /// </summary>
        public static readonly string DefaultDebugDirectory = Path.Combine(Bootstrapper.LogDir, "Debug");

        public SystemElement()
        {
            EnableDebug = false;
            DebugDirectory = DefaultDebugDirectory;
        }

        [ConfigurationProperty("enableDebug", IsRequired = true)]
        public bool EnableDebug
        {
            get => (bool)this["enableDebug"];
            set => this["enableDebug"] = value;
        }

        [ConfigurationProperty("debugDirectory", IsRequired = true)]
        public string DebugDirectory
        {
            get => (string)this["debugDirectory"];
            set => this["debugDirectory"] = value;
        }
    }

    public class LoggingElement : ConfigurationElement
    {
        public LoggingElement()
        {
            // The level is kept as free text and is not checked against any list of level names
            // here.
            LogLevel = "Warning";
        }

        [ConfigurationProperty("logLevel", IsRequired = true)]
        public string LogLevel
        {
            get => (string)this["logLevel"];
            set => this["logLevel"] = value;
        }
    }
}
