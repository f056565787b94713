/*
 * Static helpers used across the broker: container resolution through Prism's ContainerLocator,
 * where failures become default values; logger creation with fallbacks when no container answers;
 * URL joining; opening .config files; comparison of nested sequences; and a repeatable Guid built
 * from strings.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Broker.Common.Extensions;
using Broker.Common.Services.PipeClient;
using Broker.Common.Services.PipeLogger;
using Broker.DaemonLib.Services.LogPipe;
using Prism.Ioc;
using Prism.Regions;

namespace Broker.Common.Types
{
    public static class Utilities
    {
        /// <summary>
        /// The manager is cached after it is first created. A null result leaves the field null, so
        /// the next access tries again.
        /// </summary>
        private static IRegionManager? _regionManager;

        /// <summary>
        /// A scoped region manager of its own, created on first use from the container's one.
        /// </summary>
        public static IRegionManager RegionManager => _regionManager ??= Resolve<IRegionManager>()?.CreateRegionManager();

        /// <summary>
        /// Any exception thrown while resolving is swallowed and default(T) is returned, so callers
        /// must be ready for null.
        /// </summary>
        public static T Resolve<T>(string? name = null)
        {
            var value = default(T);
            try
            {
                value = name == null ? ContainerLocator.Container.Resolve<T>() : ContainerLocator.Container.Resolve<T>(name);
            }
            catch (Exception)
            {
            }

            return value;
        }

        public static T ResolveWithParams<T>(params (Type Type, object Instance)[] inputs)
        {
            return ResolveWithParams<T>(null, inputs);
        }

        /// <summary>
        /// Each tuple gives an instance for a constructor parameter of that type. On failure the
        /// error is logged and default(T) is returned.
        /// </summary>
        public static T ResolveWithParams<T>(string? name, params (Type Type, object Instance)[] inputs)
        {
            var value = default(T);
            try
            {
                value = (T)(name == null
                    ? ContainerLocator.Container.Resolve(typeof(T), inputs)
                    : ContainerLocator.Container.Resolve(typeof(T), name, inputs));
            }
            catch (Exception e)
            {
                // The error is logged through the non-generic logger, which has its own fallbacks.
                CreateLogger()?.LogError(e, $"Threw while {nameof(ResolveWithParams)}<{typeof(T).Name}>");
            }

            return value;
        }

        /// <summary>
        /// The container's logger; without a container, one that still logs through the pipe
        /// client (and its file fallback).
        /// </summary>
        public static ILogPipeService<T> CreateLogger<T>() where T : class
        {
            // The container's logger is tried first. Failing that, a new LogPipeService is built
            // over the container's pipe client, or over a freshly built PipeClientService.
            return Resolve<ILogPipeService<T>>() ?? new LogPipeService<T>(Resolve<IPipeClientService>() ?? new PipeClientService());
        }

        public static ILogPipeService CreateLogger()
        {
            // Without a registered non-generic logger, this falls back to the generic one, typed
            // by LogPipeService.
            return Resolve<ILogPipeService>() ?? CreateLogger<LogPipeService>();
        }

        public static string CombineUrl(string baseUrl, string path)
        {
            if (!path.IsValid())
            {
                return baseUrl;
            }

            return baseUrl.TrimEnd('/') + "/" + path.TrimStart('/');
        }

        /// <summary>
        /// Opens the .config file at the path given (it need not exist yet).
        /// </summary>
        public static Configuration GetConfig(string configPath)
        {
            var map = new ExeConfigurationFileMap { ExeConfigFilename = configPath };
            // ConfigurationUserLevel.None opens the file as an application-level configuration,
            // not a per-user one.
            return ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None);
        }

        /// <summary>
        /// The appSettings value under the key, or null.
        /// </summary>
        public static string? GetSettingValue(Configuration? config, string key)
        {
            return config?.AppSettings.Settings[key]?.Value;
        }

        /// <summary>
        /// Two nulls are equal, while one null against a list is not. Otherwise the outer counts
        /// must match and each inner pair must match in order, and a null inner sequence equals
        /// only another null. For example, [[1],[2]] against [[2],[1]] is false.
        /// </summary>
        public static bool SequenceEqualDeep<T>(IEnumerable<IEnumerable<T>>? first, IEnumerable<IEnumerable<T>>? second)
        {
            if (first == null || second == null)
            {
                return ReferenceEquals(first, second);
            }

            // Each outer sequence is materialized once, so it can be counted and then zipped
            // without being enumerated twice.
            var firstList = first.ToList();
            var secondList = second.ToList();
            return firstList.Count == secondList.Count &&
                   firstList.Zip(secondList, (x, y) => x == null || y == null ? ReferenceEquals(x, y) : x.SequenceEqual(y)).All(x => x);
        }

        /// <summary>
        /// The same Guid for the same values in the same order.
        /// </summary>
        public static Guid GenerateGuid(params string[] values)
        {
            using (var md5 = MD5.Create())
            {
                // Values are joined with the unit separator, so ("ab","c") and ("a","bc") hash
                // differently. The 16-byte MD5 digest fills the Guid's byte constructor exactly.
                return new Guid(md5.ComputeHash(Encoding.UTF8.GetBytes(string.Join("\u001f", values.OrEmpty()))));
            }
        }
    }
}
