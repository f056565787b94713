using System;
using System.Threading.Tasks;

namespace Broker.Common.Services.Updates
{
    public interface IUpdateService
    {
        /// <summary>
        /// The newest release published under the key, or null when the feed has none or cannot be read.
        /// </summary>
        Task<UpdateMetadata?> GetMetadataById(string id, bool refresh);
    }

    public class UpdateMetadata
    {
        public string Id { get; set; } = string.Empty;

        public Version Version { get; set; } = new Version();

        public string DownloadUrl { get; set; } = string.Empty;
    }
}
