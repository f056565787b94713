/*
 * A credential counts as empty when its user name is blank or its password is null.
 */
using System.Net;

namespace Broker.Ui.Extensions {
    internal static class NetworkCredentialExtensions {
        public static bool IsEmpty(this NetworkCredential self) {
            return !self.UserName.IsValid() || self.Password == null;
        }
    }
}
