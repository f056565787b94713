using System.Runtime.CompilerServices;

// The Genetec tests join the services as the Genetec entrypoint does, with this assembly's UtilitiesService.
[assembly: InternalsVisibleTo("Broker.Genetec.Tests")]
