/*
 * Pairs camera endpoint info with an expiration time; the parameterless constructor leaves the
 * endpoint null and the expiration at its DateTime default.
 */
using Broker.Common.Types;

namespace Broker.Common.Services.Onvif.Types {
	public class OnvifCredential {
		public OnvifCredential(CameraEndpointInfo endpointInfo, System.DateTime expiration) {
			this.EndpointInfo = endpointInfo;
			this.Expiration = expiration;
		}

		public OnvifCredential() : this(null, default) { }

		public CameraEndpointInfo EndpointInfo { get; set; }

		public System.DateTime Expiration { get; set; }
	}
}
