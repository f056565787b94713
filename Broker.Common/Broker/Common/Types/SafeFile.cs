using System;
using System.IO;

namespace Broker.Common.Types
{
    /// <summary>
    /// Appends to a file from any thread; a failure to write is swallowed, as it is the last resort for logging.
    /// </summary>
    public static class SafeFile
    {
        private static readonly object s_lock = new object();

        public static void AppendText(string path, string value)
        {
            try
            {
                lock (s_lock)
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(path)!);
                    File.AppendAllText(path, $"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} {value}{Environment.NewLine}");
                }
            }
            catch (Exception e)
            {
                Console.WriteLine($"{nameof(SafeFile)} failed to append to {path}: {e.Message}");
            }
        }
    }
}
