/*
 * Tests the assistant's view model through ElevateService against a local cloud server. The
 * constructor creates one user, three sites over two companies and four cameras: Lobby enrolled at
 * site-1, Yard set to provision, Dock without support and Gate left alone. It then builds the view
 * model over all four as system cameras. Each test logs in, picks a site and waits for the
 * listing, and may tick cameras; it then checks the states, filters, camera changes and snackbar
 * messages.
 */
using Broker.Common.Services.Elevate;
using Broker.Common.Services.Elevate.Types;
using Broker.ElevateAssistant.Types;
using Broker.ElevateAssistant.ViewModels;
using ElevateCloud;
using Xunit;
using static Broker.ElevateAssistant.Types.FilterState;
using static Broker.ElevateAssistant.Types.Primitives;
using Strings = Broker.ElevateAssistant.Resources.Locales.Strings;

namespace Broker.ElevateAssistant.Tests;

/// <summary>The assistant's view model through ElevateService against the Elevate stand-in.</summary>
public sealed class ElevateManagerTests : IDisposable
{
    private readonly ElevateCloudServer _cloud;
    private readonly FakeCamera _lobby, _gate;
    private readonly ElevateManagerViewModel _vm;

    public ElevateManagerTests()
    {
        _cloud = new ElevateCloudServer(ServiceHost.CloudAddress);
        _cloud.AddUser("installer@example.com", "secret", "company-1");
        _cloud.AddSite("company-1", "site-1", "Site One");
        _cloud.AddSite("company-1", "site-2", "Site Two");
        _cloud.AddSite("company-2", "site-3", "Elsewhere");
        _lobby = _cloud.AddCamera("SN-10001", "admin", "pass");
        _gate = _cloud.AddCamera("SN-20002", "admin", "pass");
        var yard = _cloud.AddCamera("SN-30003", "admin", "pass");
        // supportsElevate: false is what makes this camera show as Incompatible.
        var dock = _cloud.AddCamera("SN-40004", "admin", "pass", supportsElevate: false);
        _cloud.Enroll(_lobby, "site-1");
        // Provision set without enrolment is what makes this camera show as Pending.
        yard.Provision = true;
        _cloud.Start();

        _vm = new ElevateManagerViewModel(ServiceHost.ElevateService())
        {
            Username = "installer@example.com",
            Password = "secret",
            SystemCameras = new[] { ("Lobby", _lobby), ("Gate", _gate), ("Yard", yard), ("Dock", dock) }
                .Select(x => new ElevateCameraEntity(Guid.NewGuid(), x.Item1,
                    new CameraEndpointInfo2("127.0.0.1", x.Item2.User, x.Item2.Password, Guid.NewGuid(), false, (ushort)x.Item2.Port)))
                .ToArray()
        };
    }

    public void Dispose() => _cloud.Dispose();

    private async Task LogInAndSelect(string siteId)
    {
        await _vm.Login();
        await SelectSite(siteId);
    }

    // Choosing a site starts the listing; it is done once the state says so.
    private async Task SelectSite(string siteId)
    {
        _vm.SelectedSite = _vm.Sites.Single(x => x.id == siteId);
        // Polls up to 200 times at 50 ms, about ten seconds, and stops early once the state is
        // SiteSelected; a timeout raises nothing here and is left to the asserts that follow.
        for (var i = 0; i < 200 && _vm.LoginState != LoginState.SiteSelected; i++)
            await Task.Delay(50);
    }

    /// <summary>
    /// Camera names must be unique, as Single throws otherwise.
    /// </summary>
    private FilterItem StateOf(string name) => _vm.Cameras.Single(x => x.Item!.Name == name).Item!.State;

    private void Tick(string name) => _vm.Cameras.Single(x => x.Item!.Name == name).IsSelected = true;

    [Fact]
    public async Task Login_KeepsTheTokenAndListsTheCompanysSites()
    {
        await _vm.Login();

        Assert.Equal(LoginState.LoggedIn, _vm.LoginState);
        Assert.True(_vm.Auth!.IsValid);
        // Only the two sites of the user's company are listed; the other company's site is left
        // out.
        Assert.Equal(new[] { "Site One", "Site Two" }, _vm.Sites.Select(x => x.attributes!.displayName));
        // The licence stand-in refuses, and the screen says so.
        Assert.Equal(Strings.FailedToRetrieveLicenseMsg, _vm.Snackbar.Message);
    }

    [Fact]
    public async Task Login_WithAWrongPassword_StaysLoggedOut()
    {
        _vm.Password = "wrong";

        await _vm.Login();

        Assert.Equal(LoginState.LoggedOut, _vm.LoginState);
        Assert.Null(_vm.Auth);
        Assert.Equal(Strings.InvalidElevateCredentialsMsg, _vm.Snackbar.Message);
    }

    [Fact]
    public async Task SelectingASite_ListsEachSystemCameraByItsElevateState()
    {
        await LogInAndSelect("site-1");

        // Enrolled gives Connected, never enrolled gives Disconnected, provisioning without
        // enrolment gives Pending, and unsupported gives Incompatible.
        Assert.Equal(new[] { FilterItem.Connected, FilterItem.Disconnected, FilterItem.Pending, FilterItem.Incompatible },
            new[] { "Lobby", "Gate", "Yard", "Dock" }.Select(StateOf).ToArray());
    }

    [Fact]
    public async Task Filters_ShowOnlyTheCamerasInTickedStates()
    {
        await LogInAndSelect("site-1");

        // Unticking Connected and Incompatible leaves the Disconnected and Pending states, so only
        // Gate and Yard remain.
        _vm.Filters.Single(x => x.Item!.ItemState == FilterItem.Connected).IsSelected = false;
        _vm.Filters.Single(x => x.Item!.ItemState == FilterItem.Incompatible).IsSelected = false;

        Assert.Equal(new[] { "Gate", "Yard" }, _vm.FilteredCameras.Select(x => x.Item!.Name));
    }

    [Fact]
    public async Task Connect_JoinsTheTickedCameraToTheSite()
    {
        await LogInAndSelect("site-1");
        Tick("Gate");

        await _vm.Connect();

        // Connect changes the camera itself, then updates its state in the list and the message.
        Assert.True(_gate.Provisioned);
        Assert.Equal(FilterItem.Connected, StateOf("Gate"));
        Assert.Equal("Gate: Connected", _vm.Snackbar.Message);
    }

    [Fact]
    public async Task Disconnect_TakesTheTickedCameraOutOfElevate()
    {
        await LogInAndSelect("site-1");
        Tick("Lobby");

        await _vm.Disconnect();

        Assert.False(_lobby.Provision);
        Assert.Equal(FilterItem.Disconnected, StateOf("Lobby"));
        Assert.Equal("Lobby: Disconnected", _vm.Snackbar.Message);
    }

    [Fact]
    public async Task AnExpiringToken_IsRenewedWithTheKeptCredentials()
    {
        await _vm.Login();
        // An expiry of now makes the token no longer valid, so the next call must log in again
        // with the kept username and password; the server then counts two logins.
        _vm.Auth = _vm.Auth! with { TokenExpiration = DateTimeOffset.UtcNow };

        await SelectSite("site-1");

        Assert.Equal(2, _cloud.Logins);
        Assert.True(_vm.Auth!.IsValid);
        Assert.Equal(FilterItem.Connected, StateOf("Lobby"));
    }
}
