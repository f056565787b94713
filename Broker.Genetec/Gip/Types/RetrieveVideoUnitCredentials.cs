using System;

namespace Broker.Genetec.Services.Gip.Types;

/// <summary>
/// Request to retrieve video unit credentials.
/// </summary>
/// <param name="ExpiryTime">The expiry time of the credentials.</param>
public record RetrieveVideoUnitCredentials(DateTime ExpiryTime);
