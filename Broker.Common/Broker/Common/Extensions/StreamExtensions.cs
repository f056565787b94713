/*
 * Fills a buffer range completely from a stream, since a single ReadAsync call may return fewer
 * bytes than asked for.
 */
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Threading.Tasks;

namespace Broker.Common.Extensions
{
    public static class StreamExtensions
    {
        [SuppressMessage("Style", "VSTHRD200:Use \"Async\" suffix for async methods", Justification = "<Pending>")]
        public static async Task ReadExactAsync(this Stream self, byte[] buffer, int offset, int count)
        {
            if (count == 0)
            {
                return;
            }

            do
            {
                var read = await self.ReadAsync(buffer, offset, count);

                // A zero-byte read means the stream ended before count bytes arrived.
                if (read == 0)
                {
                    throw new EndOfStreamException();
                }

                // E.g. with count 10, a read of 6 leaves 4 bytes to fetch, starting 6 bytes
                // further on.
                count -= read;
                offset += read;
            }
            while (count != 0);
        }
    }
}
