/*
 * Streams JPEG snapshots from a camera as an observable. Each subscription starts a background
 * loop that fetches the snapshot URI with digest credentials, pushes each non-empty image to the
 * observer and pauses before the next request. GetNextImage turns its own failures into an empty
 * array, so only setup problems or exceptions thrown in the loop end the stream with OnError.
 * Disposing the subscription ends the stream with OnCompleted.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Broker.Common.Extensions;
using Broker.Common.Services.Onvif.Types.Soap;
using Broker.Common.Types;
using Broker.DaemonLib.Services.LogPipe;
using Prism.Ioc;
using IDisposable = System.IDisposable;
using OnvifBinding = Broker.Common.Services.Onvif.Types.Soap.OnvifBinding;

namespace Broker.Common.Services.Onvif.Types.Snapshots;

internal class JpegSnapshotService : ISnapshotService
{
    private readonly ILogPipeService<JpegSnapshotService> _logger;

    public JpegSnapshotService(ILogPipeService<JpegSnapshotService> logger)
    {
        _logger = logger;
    }

    public IObservable<byte[]> GetSnapshots(OnvifEndpointInfo endpointInfo, string snapshotUri)
    {
        // In this Observable.Create overload, the token is cancelled when the subscriber disposes,
        // and that cancellation is what stops the polling loop below.
        return Observable.Create<byte[]>((observer, token) =>
        {
            return Task.Run(async () =>
                           {
                               // These checks run inside the task, so bad arguments reach the
                               // subscriber as OnError rather than being thrown from GetSnapshots
                               // itself.
                               if (!snapshotUri.IsValid())
                               {
                                   _logger.LogWarning("Attempted to GetSnapshots, snapshotUri not set");
                                   observer.OnError(new Exception("Attempted to GetSnapshots, snapshotUri not set"));
                                   return;
                               }

                               if (!endpointInfo.IsValid())
                               {
                                   _logger.LogWarning("Attempted to GetSnapshots, endpoint not set");
                                   observer.OnError(new Exception("Attempted to GetSnapshots, endpoint not set"));
                                   return;
                               }

                               try
                               {
                                   // The HttpClient is resolved from the container rather than
                                   // created here, and the two-minute timeout below is set on that
                                   // resolved instance.
                                   var httpClient = Broker.Common.Types.Utilities.Resolve<HttpClient>();
                                   if (!httpClient.IsValid())
                                   {
                                       observer.OnError(new Exception("HttpClient is not valid"));
                                       return;
                                   }

                                   httpClient.Timeout = TimeSpan.FromMinutes(2);
                                   // The token is checked once per pass and is not given to the
                                   // delay below, so a cancel takes effect only after the current
                                   // request and pause have finished.
                                   while (!token.IsCancellationRequested)
                                   {
                                       var image = await GetNextImage(snapshotUri, httpClient, endpointInfo);
                                       if (image.IsValid() && image.Any())
                                       {
                                           observer.OnNext(image);
                                       }

                                       // The pause comes after each request, so the rate is at
                                       // most four images a second; a 50 ms request gives about
                                       // one image every 300 ms.
                                       await Task.Delay(TimeSpan.FromMilliseconds(250)); // Approximately 4fps
                                   }

                                   observer.OnCompleted();
                               }
                               catch (Exception ex)
                               {
                                   observer.OnError(ex);
                               }
                           }, token);
        });
    }

    /// <summary>
    /// Makes one digest-authenticated GET and returns the body bytes. It returns an empty array
    /// when the response is null, the status is not a success or the call throws; the caller treats
    /// an empty array as no frame.
    /// </summary>
    private async Task<byte[]> GetNextImage(string address, HttpClient httpClient, OnvifEndpointInfo endpointInfo)
    {
        var                   image   = Array.Empty<byte>();
        
        try
        {
            using var request    = new HttpRequestMessage(HttpMethod.Get, address);
            using var response   = await httpClient.SendDigestAsync(request, endpointInfo.Username, endpointInfo.Password);
            if (response?.IsSuccessStatusCode == true)
                image = await response.Content.ReadAsByteArrayAsync();
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Threw while GetNextImage");
        }

        return image;
    }
}
