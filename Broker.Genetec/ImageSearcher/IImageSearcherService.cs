using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Genetec.Sdk;

namespace Broker.Genetec.Services.ImageSearcher
{
    /// <summary>
    /// Fetches one thumbnail for each requested camera time span from the host's video archive.
    /// </summary>
    public interface IImageSearcherService
    {
        Task<IReadOnlyList<Types.ImageData>> GetSnapshots(IEngine engine, IEnumerable<Types.VideoObject> videoObjects, CancellationToken token);
    }
}
