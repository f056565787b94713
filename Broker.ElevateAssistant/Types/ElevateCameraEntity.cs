/*
 * A camera of the system beside what Elevate knows of it: its endpoint, serial number, state and
 * the licensed features of its Elevate view. Displayed by its name.
 */
using System;

using Broker.Common.Services.Elevate.Types;

namespace Broker.ElevateAssistant.Types;

public class ElevateCameraEntity {
	public ElevateCameraEntity(Guid id, string name, CameraEndpointInfo2 endpoint) {
		Id = id;
		Name = name;
		Endpoint = endpoint;
	}

	public Guid Id { get; }

	public string Name { get; }

	public CameraEndpointInfo2 Endpoint { get; }

	public string? SerialNumber { get; set; }

	public FilterState.FilterItem State { get; set; } = FilterState.FilterItem.Incompatible;

	public ElevateCapabilities Capabilities { get; set; } = new(false, false, false);

	public override string ToString() => Name;
}
