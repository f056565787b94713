namespace Broker.Common.Services.Annex {
    using Broker.Common.Services.Annex.Types;
    using System;
    using System.Threading.Tasks;

    /// <summary>
    /// The primary service to communicate with a camera over the
    /// Annex API.
    /// </summary>
    public interface IAnnexService {
        /// <summary>
        /// Whether or not the service is connected and running.
        /// </summary>
        bool IsStarted { get; }

        /// <summary>
        /// Raised when the service receives a new VAL data packet.
        /// </summary>
        event EventHandler<ValData> ValDataReceived;

        /// <summary>
        /// Connect to and start a session over the annex service.
        /// This will start a loop and return when it stops (when
        /// the service stops).
        /// 
        /// That means as long as this method is running, you can
        /// assume you are connected.
        /// </summary>
        /// <param name="info">Information on how to communicate with the camera</param>
        Task Start(AnnexEndpointInfo info);

        /// <summary>
        /// Request the service to stop.
        /// </summary>
        Task Stop();
    }
}
