/*
 * Decodes the claims segment of a three-part JWT, returning an empty dictionary for any other
 * shape or any decode or parse failure.
 */
namespace Broker.Common.Types;

using System;
using System.Text;
using System.Text.Json;
using System.Collections.Generic;

public static class JwtHelper
{
    public static Dictionary<string, object> DecodeJwtPayload(string token)
    {
        try
        {
            var parts = token.Split('.');
            if (parts.Length != 3)
                return new Dictionary<string, object>();

            var payload = parts[1].Replace('-', '+').Replace('_', '/');
            // Restores the Base64 padding after the URL-safe swap: a 22-character segment gets
            // "==", a 24-character one gets none.
            payload += new string('=', (4 - payload.Length % 4) % 4);
            var payloadBytes = Convert.FromBase64String(payload);
            var payloadJson = Encoding.UTF8.GetString(payloadBytes);
            return JsonSerializer.Deserialize<Dictionary<string, object>>(payloadJson) ?? new Dictionary<string, object>();
        }
        catch
        {
            return new Dictionary<string, object>();
        }
    }
}
