using System;
using System.Collections.Concurrent;
using System.Net.Http;
using Broker.Common.Extensions;
using Broker.Common.Types;

namespace Broker.Common.Services.Http
{
    using Utilities = Broker.Common.Types.Utilities;

    /// <summary>
    /// One HttpClient per name for the whole AppDomain, so connections and cookies (the camera's
    /// session) are reused. "ElevateHttpClient" gets its base address from the ElevateBaseAddress
    /// setting of Broker.Common.dll.config.
    /// </summary>
    public class StaticHttpClientFactory : IHttpClientFactory
    {
        public const string ElevateHttpClient = "ElevateHttpClient";

        private static readonly ConcurrentDictionary<string, HttpClient> s_clients = new();

        public HttpClient CreateClient(string name)
        {
            return s_clients.GetOrAdd(name ?? string.Empty, Create);
        }

        private static HttpClient Create(string name)
        {
            var client = new HttpClient(new HttpClientHandler { UseCookies = true }) { Timeout = TimeSpan.FromSeconds(30) };
            if (name == ElevateHttpClient)
            {
                var configPath = typeof(StaticHttpClientFactory).Assembly.Location + ".config";
                var baseAddress = Utilities.GetSettingValue(Utilities.GetConfig(configPath), "ElevateBaseAddress");
                if (baseAddress.IsValid())
                    client.BaseAddress = new Uri(baseAddress);
            }

            return client;
        }
    }
}
