/*
 * Extracts a camera's name and hardware model from its ONVIF discovery scope URIs.
 */
using System;
using System.Linq;

using Broker.Common.Extensions;

namespace Broker.Common.Services.Elevate.Types.Responses;

public record CameraScopesResponse(CameraScope[] CameraScopes)
{
    public string? Name => FindCameraScopeItem("onvif://www.onvif.org/name/");

    public string? Model => FindCameraScopeItem("onvif://www.onvif.org/hardware/");

    private string? FindCameraScopeItem(string prefix)
    {
        // The first matching scope wins, and Replace strips every occurrence of the prefix, not
        // only the leading one.
        var str = CameraScopes.FirstOrDefault(x => x.ScopeItem.StartsWith(prefix))?.ScopeItem?.Replace(prefix, string.Empty);

        if (!str.IsValid())
        {
            return null;
        }

        // Percent-escapes are decoded, so My%20Cam becomes My Cam.
        return Uri.UnescapeDataString(str);
    }
}

public record CameraScope(string ScopeDef, string ScopeItem);
