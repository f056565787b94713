using Genetec.Sdk;
using Genetec.Sdk.Workspace;
using Xunit;

namespace Broker.Genetec.Tests;

public class SecurityDeskModuleTests
{
    [Fact]
    public void Module_stays_idle_in_other_applications()
    {
        var engine = new Engine();
        var module = new SecurityDeskModule();
        module.Initialize(new Workspace(engine, ApplicationType.ConfigTool));

        module.Load();
        engine.LoginManager.LogOn();
        module.Unload();

        Assert.Null(Common.Types.Utilities.Resolve<Services.Gip.IGipService>());
    }
}
