/*
 * Treats a credential as empty when either its user name or its password fails
 * StringExtensions.IsValid.
 */
using System.Net;

namespace Broker.Common.Extensions
{
    using Broker.Common.Types;
    using System.Net;

    public static class NetworkCredentialExtensions
    {
        public static bool IsEmpty(this NetworkCredential self)
        {
            return !StringExtensions.IsValid(self.UserName) || !StringExtensions.IsValid(self.Password);
        }
    }
}
