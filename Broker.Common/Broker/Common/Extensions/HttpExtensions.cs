/*
 * Clones HTTP requests and sends requests with digest authentication through a reusable
 * HttpDigestHelper. Helpers are kept in a process-wide MemoryCache under
 * HttpDigestHelper.GetCacheKey(request) with a 15-minute sliding expiration. Requests that map to
 * the same key share one helper until it stops reporting IsValid or goes unused for 15 minutes.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Caching;

namespace Broker.Common.Extensions
{
    using Broker.Common.Types;
    using System;
    using System.Linq;
    using System.Net.Http;
    using System.Threading.Tasks;

    internal static class HttpExtensions
    {
        static readonly MemoryCache _cache = new ("HttpExtensions");
        public static async Task<HttpRequestMessage> Clone(this HttpRequestMessage httpRequestMessage)
        {
            var messageClone = new HttpRequestMessage(httpRequestMessage.Method, httpRequestMessage.RequestUri);

            if (httpRequestMessage.Content.IsValid())
            {
                // Buffers the body into memory so the clone gets its own stream holding the same
                // bytes.
                var ms = new System.IO.MemoryStream();
                await httpRequestMessage.Content.CopyToAsync(ms);
                // Rewinds after the copy; left at the end, the new StreamContent would read zero
                // bytes.
                ms.Position = 0;
                messageClone.Content = new StreamContent(ms);
                httpRequestMessage.Content.Headers?.ToList().ForEach(header => messageClone.Content.Headers.Add(header.Key, header.Value));
            }

            messageClone.Version = httpRequestMessage.Version;

            httpRequestMessage.Properties.ToList().ForEach(messageClone.Properties.Add);
            // TryAddWithoutValidation keeps headers whose values would fail typed parsing.
            httpRequestMessage.Headers.ToList().ForEach(header => messageClone.Headers.TryAddWithoutValidation(header.Key, header.Value));

            return messageClone;
        }

        public static async Task<HttpResponseMessage> SendDigestAsync(this HttpClient self, HttpRequestMessage request, string username, string password)
        {
            var key = HttpDigestHelper.GetCacheKey(request);
            if (_cache.Get(key) is  HttpDigestHelper helper && helper.IsValid())
            {
                return await helper.SendDigestAsync(self, request, username, password);
            }

            // A missing or invalid helper is replaced, and Set overwrites any stale entry stored
            // under the same key.
            helper = new HttpDigestHelper();

            _cache.Set(key, helper,
                new CacheItemPolicy()
                {
                    SlidingExpiration = TimeSpan.FromMinutes(15)
                });

            return await helper.SendDigestAsync(self, request, username, password);
        }
    }
}
