/*
 * Sends HTTP requests that may need Digest authentication, and keeps each parsed challenge in a
 * MemoryCache keyed by URI and method so later calls can sign their first attempt. SendDigestAsync
 * first tries cached challenge data, then falls back to a plain send. When the answer is a 401 or
 * 403 carrying a Digest challenge, it parses that challenge into a fresh CacheData, signs the
 * request, and caches the data only if the server accepts it. Every send uses a new clone of the
 * caller's request, because HttpClient will not send the same HttpRequestMessage twice.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Cryptography;
using System.Threading.Tasks;
using System.Runtime.Caching;
using Broker.Common.Extensions;

namespace Broker.Common.Types;

public class HttpDigestHelper
{
    private readonly MemoryCache _cache = new("HttpDigestHelper");

    public async Task<HttpResponseMessage> SendDigestAsync(HttpClient httpClient, HttpRequestMessage request, string username, string password)
    {
        var cacheKey = GetCacheKey(request);

        HttpResponseMessage? response = null;

        // Reusing a challenge first raises the nonce count and draws a new cnonce. A cached
        // attempt that is rejected with a fresh Digest challenge still reaches the challenge step
        // below.
        if (_cache.Get(cacheKey) is CacheData cacheData && cacheData.IsValid())
        {
            cacheData.Increment();
            using var clonedMessage = await request.Clone();
            response = await SendDigest(httpClient, clonedMessage, cacheData, username, password);
        }

        if (!response.IsValid())
        {
            using var clonedMessage = await request.Clone();

            if (clonedMessage.Method == HttpMethod.Post)
            {
                // POST bodies over 5,242,880 bytes are left off this first, unsigned probe so the
                // challenge can come back without the upload.
                const int fiveMegabytes = 5242880;
                if (clonedMessage.Content?.Headers?.ContentLength > fiveMegabytes)
                    clonedMessage.Content = null; // Time exceeded will be thrown if we post too big of message initially
            }

            response = await httpClient.SendAsync(clonedMessage);
            // If the body was stripped and the server did not ask for Digest, the probe's answer
            // does not stand for the real request, so the full request is sent again unsigned.
            if (clonedMessage.Content == null && request.Content != null && !NeedsDigest(response))
            {
                using var fullMessage = await request.Clone();
                response = await httpClient.SendAsync(fullMessage);
            }
        }

        if (NeedsDigest(response))
        {
            // Only the first challenge whose scheme is exactly Digest is used.
            var authHeader = response.Headers?.WwwAuthenticate?.FirstOrDefault(x => x.Scheme == "Digest");
            if (authHeader.IsValid())
            {
                using var clonedMessageForDigest = await request.Clone();
                cacheData = GenerateCacheData(clonedMessageForDigest, authHeader);
                response = await SendDigest(httpClient, clonedMessageForDigest, cacheData, username, password);
                // A second challenge after signing is returned as is, and the new data is not
                // cached.
                if (NeedsDigest(response))
                    return response;
                
                _cache.Set(cacheKey, cacheData, new CacheItemPolicy() {SlidingExpiration = TimeSpan.FromMinutes(15)});
            }
        }
        return response;
    }

    public static string GetCacheKey(HttpRequestMessage request)
    {
        return $"{request.RequestUri.AbsoluteUri}+{request.Method}";
    }

    private static bool NeedsDigest(HttpResponseMessage response)
    {
        if (!response.IsValid())
            return false;
            
        var authStatusCode = response.StatusCode;
        // Only 401 and 403 count, and only with a Digest challenge, so a 401 offering just Basic
        // returns false.
        if (authStatusCode is HttpStatusCode.Unauthorized or HttpStatusCode.Forbidden)
        {
            return response.Headers.WwwAuthenticate.FirstOrDefault(x => x.Scheme == "Digest").IsValid();
        }
        return false;
    }

    private static async Task<HttpResponseMessage> SendDigest(HttpClient httpClient, HttpRequestMessage request, CacheData cacheData, string username, string password)
    {
        var header = GenerateResponseHeader(username, password, cacheData);
        request.Headers.Authorization = new AuthenticationHeaderValue("Digest", header);
        return await httpClient.SendAsync(request);
    }

    private static string GenerateResponseHeader(string username, string password, CacheData cacheData)
    {
        var digestResponse = GenerateDigestResponse(username, password, cacheData);
        // qop, nc and cnonce are added only for qop "auth", matching the two hash forms in
        // GenerateDigestResponse.
        var header = $"username=\"{username}\", realm=\"{cacheData.Realm}\"";
        header += $", nonce=\"{cacheData.Nonce}\", uri=\"{cacheData.Uri}\"";
        
        if (cacheData.Qop == "auth")
            header += $", qop=\"{cacheData.Qop}\", nc=\"{cacheData.NcString}\", cnonce=\"{cacheData.Cnonce}\"";

        header += $", response=\"{digestResponse}\"";
        return header;
    }

    private static string GenerateDigestResponse(string username, string password, CacheData cacheData)
    {
        // With qop "auth" the response is
        // Md5(Md5(user:realm:password):nonce:nc:cnonce:qop:Md5(method:uri)). Any other qop value,
        // or none, takes the shorter form without nc, cnonce and qop.
        if (cacheData.Qop == "auth")
            return ($"{username}:{cacheData.Realm}:{password}".Md5() + ":" + cacheData.Nonce + ":" + 
                   cacheData.NcString + ":" + cacheData.Cnonce + ":" + cacheData.Qop + ":" +
                   $"{cacheData.Method}:{cacheData.Uri}".Md5()).Md5();

        return ($"{username}:{cacheData.Realm}:{password}".Md5() + ":" + cacheData.Nonce + ":" + 
               $"{cacheData.Method}:{cacheData.Uri}".Md5()).Md5();
    }

    private static CacheData GenerateCacheData(HttpRequestMessage request, AuthenticationHeaderValue authHeader)
    {
        // Uri is the path and query only, such as /api?x=1, and the method is upper-cased, since
        // both feed the hashed method:uri pair and the uri header field.
        return new CacheData
        {
            Realm = GetParameter(authHeader.Parameter, "realm"),
            Nonce = GetParameter(authHeader.Parameter, "nonce"),
            Qop = GetParameter(authHeader.Parameter, "qop"),
            Uri = request.RequestUri.PathAndQuery,
            Method = request.Method.Method.ToUpperInvariant(),
            Nc = 1,
            Cnonce = GenerateCnonce()
        };
    }

    private static string? GetParameter(string parameterString, string key)
    {
        // Splits on commas and on the first '=', then strips quotes. A missing key returns null,
        // which is written into the header as empty text.
        var split = parameterString.Split(',');
        foreach (var parameter in split)
        {
            var keyValue = parameter.Trim().Split(new[] { '=' }, 2);
            if (keyValue.Length == 2 && keyValue[0].Trim().InsensitiveEquals(key))
                return keyValue[1].Trim().Trim('\"');
        }
        return null;
    }

    private static string GenerateCnonce()
    {
        var b = new byte[16];
        using (var rng = RandomNumberGenerator.Create())
            rng.GetBytes(b);
        return Convert.ToBase64String(b);
    }

    private class CacheData
    {
        public string Realm { get; set; }
        public string Nonce { get; set; }
        public string Qop { get; set; }
        public string Uri { get; set; }
        public string Method { get; set; }
        public uint Nc { get; set; }
        public string Cnonce { get; set; }
        /// <summary>
        /// Eight lowercase hex digits: Nc 1 gives 00000001 and 26 gives 0000001a.
        /// </summary>
        public string NcString => Nc.ToString("x8");

        public void Increment()
        {
            Nc++;
            Cnonce = GenerateCnonce();
        }
    }
}
