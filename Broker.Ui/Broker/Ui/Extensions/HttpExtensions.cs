/*
 * Sends HTTP requests with HTTP Digest authentication. A copy of the request is sent first without
 * credentials. If the server answers 401 with a Digest challenge in WWW-Authenticate, the code
 * parses the challenge directives, computes the MD5 response hash and sends a second copy with an
 * Authorization header. Clone exists because an HttpRequestMessage cannot be sent twice, so each
 * send uses a fresh copy and the caller's request itself is never sent.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace Broker.Ui.Extensions {
    internal static class HttpExtensions {
        private const string _schemeDigest = "Digest";

        /// <summary>
        /// Copies the method, URI, version, properties and headers into a new message, and buffers
        /// the content into a memory stream so the copy has its own body.
        /// </summary>
        public static async Task<HttpRequestMessage> Clone(this HttpRequestMessage httpRequestMessage) {
            var messageClone = new HttpRequestMessage(httpRequestMessage.Method, httpRequestMessage.RequestUri);

            if (httpRequestMessage.Content.IsValid()) {
                var ms = new System.IO.MemoryStream();
                await httpRequestMessage.Content.CopyToAsync(ms);
                // CopyToAsync leaves the stream at its end, so it is rewound here; otherwise the
                // new StreamContent would send an empty body.
                ms.Position = 0;
                messageClone.Content = new StreamContent(ms);
                // Copy the content headers
                httpRequestMessage.Content.Headers?.ToList().ForEach(header =>
                    messageClone.Content.Headers.Add(header.Key, header.Value));
            }

            messageClone.Version = httpRequestMessage.Version;

            // Properties are copied by key, and headers are then copied as-is with
            // TryAddWithoutValidation, without parsing them again.
            httpRequestMessage.Properties.ToList().ForEach(props =>
                messageClone.Properties.Add(props));

            // Copy headers
            httpRequestMessage.Headers.ToList().ForEach(header =>
                messageClone.Headers.TryAddWithoutValidation(header.Key, header.Value));
            return messageClone;
        }

        /// <summary>
        /// Returns null for a null request, and null or whitespace credentials become empty
        /// strings. Any response other than a 401 with a Digest challenge is returned unchanged.
        /// Otherwise the 401 is disposed and the retry's response is returned. The caller owns the
        /// returned response.
        /// </summary>
        public static async Task<HttpResponseMessage> SendDigestAsync(this HttpClient self, HttpRequestMessage request, String username, String password) {
            HttpResponseMessage response = null;
            if (!request.IsValid())
                return response;

            if (!username.IsValid())
                username = String.Empty;
            if (!password.IsValid())
                password = String.Empty;

            // The first copy is disposed once sent; the original request stays unsent so it can be
            // cloned again for the retry.
            using (var requestCopy = await request.Clone()) {
                response = await self.SendAsync(requestCopy);
                if (response.IsValid() &&
                    response.StatusCode == HttpStatusCode.Unauthorized &&
                    response.Headers.WwwAuthenticate.IsValid() &&
                    response.Headers.WwwAuthenticate.Any(x => x.Scheme == _schemeDigest)) {

                    using (var digestRequest = await request.Clone()) {
                        var unauthorizedResponse = response;
                        try {
                            // Example: the parameter realm="r", nonce="abc", qop="auth" has its
                            // quotes stripped, is split on commas and trimmed to realm=r,
                            // nonce=abc and qop=auth. Directives missing from the challenge come
                            // back as empty strings.
                            var strParts = response.Headers.WwwAuthenticate.First(x => x.Scheme == _schemeDigest).Parameter.Replace("\"", String.Empty).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(x => x.Trim()).ToArray();

                            // Get realm, qop
                            // rfc2617 specifies that "realm" is a required directive
                            var realm = GetDirectiveValue(strParts, "realm");
                            var qop = GetDirectiveValue(strParts, "qop");
                            var nonce = GetDirectiveValue(strParts, "nonce");
                            var opaque = GetDirectiveValue(strParts, "opaque");
                            var algorithm = GetDirectiveValue(strParts, "algorithm"); // MD5 is default per rfc2617

                            // Get A1
                            var ncValue = "00000001";
                            // The client nonce is a fresh GUID with its dashes removed and in
                            // lowercase, which gives 32 hex characters. The nonce count stays
                            // 00000001 because each call makes only one authenticated request.
                            var cnonceValue = Guid.NewGuid().ToString().Replace("-", String.Empty).ToLowerInvariant();

                            // HA1 is the MD5 of username:realm:password, so user "u", realm "r"
                            // and password "p" hash the string u:r:p.
                            var a1 = (username + ":" + realm + ":" + password).Md5();
                            // HA2 hashes the method and path-and-query, for example GET:/a?b=1.
                            // The response hash then combines HA1:nonce:nc:cnonce:qop:HA2, all as
                            // lowercase hex.
                            var a2 = $"{digestRequest.Method}:{digestRequest.RequestUri.PathAndQuery}".Md5();

                            // Get Response
                            var response1 = (a1 + ":" + nonce + ":" + ncValue + ":" + cnonceValue + ":" + qop + ":" + a2).Md5();

                            // Create Digest authentication header
                            var sb = new StringBuilder();
                            // Each directive value is wrapped in double quotes and the directives
                            // are joined by commas. The uri must be the same path-and-query that
                            // was hashed into HA2.
                            sb.Append("username=\"" + username + "\",");
                            sb.Append("realm=\"" + realm + "\",");
                            sb.Append("nonce=\"" + nonce + "\",");
                            sb.Append("uri=\"" + digestRequest.RequestUri.PathAndQuery + "\",");
                            sb.Append("qop=\"" + qop + "\",");
                            sb.Append("nc=\"" + ncValue + "\",");
                            sb.Append("cnonce=\"" + cnonceValue + "\",");
                            sb.Append("response=\"" + response1 + "\",");
                            sb.Append("opaque=\"" + opaque + "\"");
                            var authValue = new AuthenticationHeaderValue(_schemeDigest, sb.ToString());
                            digestRequest.Headers.Authorization = authValue;
                        } finally {
                            // The 401 response is released in finally, even when parsing or
                            // hashing throws; in that case the exception still propagates to the
                            // caller.
                            unauthorizedResponse?.Dispose();
                        }
                        // The authenticated copy's response replaces the disposed 401 and is
                        // returned whatever its status.
                        response = await self.SendAsync(digestRequest);
                    }
                }
            }
            return response;
        }

        /// <summary>
        /// Returns the trimmed value of the first part whose key matches exactly, case-sensitively,
        /// or an empty string. The split keeps at most two pieces, so nonce=a=b yields a=b.
        /// </summary>
        internal static String GetDirectiveValue(String[] strParts, String key) {
            var result = String.Empty;
            foreach (var part in strParts) {
                var keyval = part.Split(new char[] { '=' }, 2, StringSplitOptions.RemoveEmptyEntries).Select(x => x.Trim()).ToArray();
                if (keyval.Any() && keyval[0] == key) {
                    // A matching key with no value, such as qop or qop=, ends the search with an
                    // empty string.
                    if (keyval.Length != 2)
                        break;
                    result = keyval[1];
                    break;
                }
            }
            return result;
        }


    }
}
