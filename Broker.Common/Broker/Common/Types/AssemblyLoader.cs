using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Broker.Common.Types
{
    /// <summary>
    /// Lets the AppDomain find the plug-in's own assemblies: an assembly the host cannot resolve is
    /// loaded from the plug-in's folder when it is there (or returned when already loaded).
    /// </summary>
    public class AssemblyLoader
    {
        private readonly string _directory;

        public AssemblyLoader(string pluginPath)
        {
            _directory = Directory.Exists(pluginPath) ? pluginPath : Path.GetDirectoryName(pluginPath) ?? string.Empty;
            AppDomain.CurrentDomain.AssemblyResolve += OnAssemblyResolve;
        }

        private Assembly? OnAssemblyResolve(object sender, ResolveEventArgs args)
        {
            var name = new AssemblyName(args.Name).Name;
            var loaded = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(x => x.GetName().Name == name);
            if (loaded != null)
                return loaded;

            var path = Path.Combine(_directory, name + ".dll");
            return File.Exists(path) ? Assembly.LoadFrom(path) : null;
        }
    }
}
