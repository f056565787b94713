/*
 * Fills exactly count bytes by repeating ReadAsync, which may return fewer bytes than asked. A
 * zero-byte read before count is filled throws EndOfStreamException.
 */
using System;
using System.IO;
using System.Threading.Tasks;

namespace Broker.Ui.Extensions {

    internal static class StreamExtensions {

        public static async Task ReadExactAsync(this Stream self, byte[] buffer, int offset, int count) {
            if (count == 0)
                return;
            int bytesRead;
            do {
                bytesRead = await self.ReadAsync(buffer, offset, count);
                if (bytesRead == 0) {
                    throw new EndOfStreamException();
                }
                count -= bytesRead;
                offset += bytesRead;
            }
            while (count != 0);
        }
    }
}
