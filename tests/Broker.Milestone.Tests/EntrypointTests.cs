/*
 * Checks that Entrypoint ties the MIP service to logon messages. After Setup, a logged-on message
 * sets the service up and a logged-off message takes it down. After Teardown, logon messages no
 * longer affect it.
 */
using System;
using System.Threading.Tasks;
using Broker.Milestone.Services.Mip;
using Broker.Milestone.Types;
using Prism.Ioc;
using Prism.Unity;
using VideoOS.Platform;
using VideoOS.Platform.Messaging;
using Xunit;

namespace Broker.Milestone.Tests;

public class EntrypointTests
{
    [Fact]
    public async Task Logon_and_logoff_set_the_mip_service_up_and_down_until_teardown()
    {
        var mip = Host.NewMipService();
        var container = new UnityContainerExtension();
        // The entrypoint finds this service through ContainerLocator, so the container must be in
        // place before Setup.
        container.RegisterInstance<IMipService>(mip);
        ContainerLocator.SetContainerExtension(() => container);
        // The master site and message communication are started before the entrypoint subscribes.
        Host.LogOn();
        var entrypoint = new TestEntrypoint();

        await entrypoint.Setup();
        EnvironmentManager.Instance.SendMessage(new Message(MessageId.System.ApplicationLoggedOnIndication));
        Assert.True(mip.IsSetup);

        EnvironmentManager.Instance.SendMessage(new Message(MessageId.System.ApplicationLoggedOffIndication));
        Assert.False(mip.IsSetup);

        // After Teardown the subscription is gone, so the next logon message leaves the service
        // down.
        await entrypoint.Teardown();
        EnvironmentManager.Instance.SendMessage(new Message(MessageId.System.ApplicationLoggedOnIndication));
        Assert.False(mip.IsSetup);
    }

    /// <summary>
    /// A minimal concrete entrypoint; only the identity members are filled in.
    /// </summary>
    private sealed class TestEntrypoint() : Entrypoint(typeof(TestEntrypoint).Assembly.Location)
    {
        public override Guid MipId { get; } = Guid.NewGuid();
        public override string MipName => "Test";
        public override MipImage MipIcon => null;
        public override string MipManufacturer => "Test";
        public override string MipVersion => "1.0";
    }
}
