/*
 * The assistant's screen: logs in to Elevate and keeps the token (logging in again once it nears
 * expiry), reads the company's sites and licence, lists the system's cameras beside the chosen
 * site's Elevate cameras by state, and connects or disconnects the ticked ones. Every result and
 * error shows in the snackbar.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Broker.Common.Extensions;
using Broker.Common.Services.Elevate;
using Broker.Common.Services.Elevate.Types;
using Broker.Common.Services.Elevate.Types.Responses;
using Broker.ElevateAssistant.Types;

using Prism.Commands;
using Prism.Mvvm;

using static Broker.ElevateAssistant.Types.Primitives;

using Strings = Broker.ElevateAssistant.Resources.Locales.Strings;

namespace Broker.ElevateAssistant.ViewModels;

public class ElevateManagerViewModel : BindableBase {
	#region Private Fields

	/// <summary>
	/// Shared, stateful service: its ElevateEndpointInfo and CameraEndpointInfo are set before
	/// calls, so each call targets whatever was assigned last and cameras are handled one at a
	/// time.
	/// </summary>
	private readonly IElevateService _elevate;

	private ElevateAuth? _auth;
	private SelectableElevateCameraEntity[] _cameras = [];
	/// <summary>
	/// Set by Authenticate and read by LoadSites for the licence and sites requests.
	/// </summary>
	private string? _companyId;
	private string? _companyName;
	private bool _isLoading;
	/// <summary>
	/// Read by LoadCameras for the PPE and VFD flags; while it is null, both flags stay false.
	/// </summary>
	private ElevateLicenseResponse? _license;
	/// <summary>
	/// Moves LoggedOut, then LoggedIn after a login, then SiteSelected after a camera load, and
	/// gates every command.
	/// </summary>
	private LoginState _loginState;
	private string? _password;
	private ElevateSitesResponse.Datum? _selectedSite;
	private ElevateSitesResponse.Datum[] _sites = [];
	private string? _username;

	#endregion Private Fields

	#region Public Constructors

	public ElevateManagerViewModel(IElevateService elevate) {
		_elevate = elevate;

		// One filter per FilterItem value, all selected at first, so FilteredCameras starts with
		// every state shown.
		Filters = Enum.GetValues(typeof(FilterState.FilterItem)).Cast<FilterState.FilterItem>()
			.Select(x => new SelectableItem<FilterState>(new FilterState(x), true)).ToArray();
		// FilteredCameras is computed, so a toggled filter must announce it for the list to
		// refresh.
		foreach (var filter in Filters)
			filter.PropertyChanged += (_, _) => RaisePropertyChanged(nameof(FilteredCameras));

		LoginCmd = new DelegateCommand(() => Login().RunAsync(), () => LoginState == LoginState.LoggedOut);
		LogoutCmd = new DelegateCommand(Logout, () => LoginState != LoginState.LoggedOut);
		ConnectCmd = new DelegateCommand(() => Connect().RunAsync(), () => LoginState == LoginState.SiteSelected);
		DisconnectCmd = new DelegateCommand(() => Disconnect().RunAsync(), () => LoginState == LoginState.SiteSelected);
	}

	#endregion Public Constructors

	#region Public Properties

	public DelegateCommand LoginCmd { get; }
	public DelegateCommand LogoutCmd { get; }
	public DelegateCommand ConnectCmd { get; }
	public DelegateCommand DisconnectCmd { get; }

	public SnackbarMessage Snackbar { get; } = new();

	public SelectableItem<FilterState>[] Filters { get; }

	/// <summary>The system's cameras, handed in by the host.</summary>
	public IReadOnlyList<ElevateCameraEntity> SystemCameras { get; set; } = [];

	public string? Username {
		get => _username;
		set => SetProperty(ref _username, value);
	}

	public string? Password {
		get => _password;
		set => SetProperty(ref _password, value);
	}

	public ElevateAuth? Auth {
		get => _auth;
		internal set => SetProperty(ref _auth, value);
	}

	public LoginState LoginState {
		get => _loginState;
		// Every command's can-execute reads LoginState, so each state change re-queries all four.
		private set => SetProperty(ref _loginState, value, RaiseCanExecuteChanged);
	}

	public string? CompanyName {
		get => _companyName;
		private set => SetProperty(ref _companyName, value);
	}

	public ElevateSitesResponse.Datum[] Sites {
		get => _sites;
		private set => SetProperty(ref _sites, value);
	}

	public ElevateSitesResponse.Datum? SelectedSite {
		get => _selectedSite;
		// Each change of site, including clearing it, starts a camera load; LoadCameras returns at
		// once without a valid site.
		set => SetProperty(ref _selectedSite, value, () => LoadCameras().RunAsync());
	}

	public SelectableElevateCameraEntity[] Cameras {
		get => _cameras;
		private set => SetProperty(ref _cameras, value, () => RaisePropertyChanged(nameof(FilteredCameras)));
	}

	/// <summary>
	/// Keeps a camera only if a selected filter has its state; with only Connected ticked, Pending
	/// and Disconnected cameras are hidden.
	/// </summary>
	public SelectableElevateCameraEntity[] FilteredCameras =>
		Cameras.Where(x => Filters.Any(f => f.IsSelected && f.Item!.ItemState == x.Item!.State)).ToArray();

	public bool IsLoading {
		get => _isLoading;
		// The view may be unset, in which case only the property changes.
		private set => SetProperty(ref _isLoading, value, () => View?.RaiseLoadingEvent(value));
	}

	#endregion Public Properties

	#region Internal Properties

	internal IElevateManagerView? View { get; set; }

	#endregion Internal Properties

	#region Public Methods

	public async Task Login() {
		if (!Username.IsValid() || !Password.IsValid()) {
			Snackbar.Message = Strings.EmptyCredentialsMsg;
			return;
		}

		IsLoading = true;
		try {
			// LoginToElevate takes no arguments, so the credentials must be on the service before
			// Authenticate runs.
			_elevate.ElevateEndpointInfo = new ElevateEndpointInfo(Username, Password);
			if (!await Authenticate()) {
				// A null Auth means the login call failed; a non-null one means it succeeded with
				// a token already near expiry.
				Snackbar.Message = Auth == null ? Strings.InvalidElevateCredentialsMsg : Strings.AuthenticateToAccessDeviceManagementMsg;
				return;
			}

			// Set before the sites load, so Logout stays available even when loading sites fails.
			LoginState = LoginState.LoggedIn;
			await LoadSites();
		}
		finally {
			IsLoading = false;
		}
	}

	public void Logout() {
		_elevate.ElevateEndpointInfo = null;
		Auth = null;
		_license = null;
		_companyId = null;
		CompanyName = null;
		// The backing field is cleared directly, bypassing the setter, which would start a camera
		// load; the change is then raised by hand.
		_selectedSite = null;
		RaisePropertyChanged(nameof(SelectedSite));
		Sites = [];
		Cameras = [];
		// Last, so Login is enabled only once everything is cleared.
		LoginState = LoginState.LoggedOut;
	}

	/// <summary>
	/// Reads each system camera's Elevate settings: no answer makes it Incompatible; listed by the
	/// site (by serial number) Connected; asked to connect but not listed Pending; else Disconnected.
	/// </summary>
	public async Task LoadCameras() {
		// Copied once, so a site picked during the awaits below doesn't change this run.
		var site = SelectedSite;
		if (!site.IsValid() || await EnsureToken() is not { } token)
			return;

		IsLoading = true;
		try {
			var elevateCameras = await _elevate.GetElevateCameras(token, site.id!);
			if (!elevateCameras.Success) {
				Snackbar.Message = Strings.FailedToRetrieveCamerasMsg;
				return;
			}

			foreach (var camera in SystemCameras) {
				// The settings call reads the camera from the service, so the endpoint is assigned
				// first on every pass.
				_elevate.CameraEndpointInfo = camera.Endpoint;
				var settings = await _elevate.GetCameraElevateSettings();
				camera.SerialNumber = settings.Result?.CameraSerialNumber;
				// Serial and capabilities are reset on each load, so values from an earlier site
				// or load don't linger.
				camera.Capabilities = new(false, false, false);
				if (!settings.Success) {
					camera.State = FilterState.FilterItem.Incompatible;
					continue;
				}

				// A camera counts as Connected only when its serial number appears in the chosen
				// site's Elevate list.
				var listed = elevateCameras.Result!.FindBySerialNumber(camera.SerialNumber!);
				if (listed.IsValid()) {
					camera.State = FilterState.FilterItem.Connected;
					camera.Capabilities = new(listed.HasFirmwareUpdate,
						_license?.ViewHasPpe(listed.Id!) ?? false, _license?.ViewHasVfd(listed.Id!) ?? false);
				}
				else {
					// Not listed but with a current provision request, the camera is Pending;
					// otherwise it is Disconnected.
					camera.State = settings.Result!.Provision?.Current == true
						? FilterState.FilterItem.Pending
						: FilterState.FilterItem.Disconnected;
				}
			}

			// The rebuilt list starts with nothing ticked.
			Cameras = SystemCameras.Select(x => new SelectableElevateCameraEntity(x, false)).ToArray();
			// Connect and Disconnect are enabled only after a load succeeds.
			LoginState = LoginState.SiteSelected;
		}
		finally {
			IsLoading = false;
		}
	}

	/// <summary>Adds each ticked camera's serial number to the site, then tells the camera to connect.</summary>
	public Task Connect() => ForTicked(async (camera, token) => {
		// Returns the message for a skipped or failed camera, or null when it succeeded.
		if (camera.State == FilterState.FilterItem.Connected)
			return Strings.CameraHasAlreadyBeenProvisionedMsg;
		if (camera.State == FilterState.FilterItem.Incompatible)
			return Strings.RequiredDataIsInvalidMsg;
		if (!camera.SerialNumber.IsValid())
			return Strings.InvalidCameraSerialNumberMsg;

		// Adds the serial number to the site first; provisioning then uses the camera endpoint
		// ForTicked assigned.
		var added = await _elevate.AddCameraToElevate(token, SelectedSite!.id!, camera.SerialNumber);
		if (!added.Success)
			return added.Error;

		// The provision error is passed on as it is, and ForTicked treats any non-null value as a
		// failure.
		return (await _elevate.ProvisionCamera()).Error;
	});

	/// <summary>Tells each ticked camera to disconnect from Elevate.</summary>
	public Task Disconnect() => ForTicked(async (camera, _) =>
		camera.State is FilterState.FilterItem.Connected or FilterState.FilterItem.Pending
			? (await _elevate.RemoveCameraFromElevate()).Error
			: null);

	#endregion Public Methods

	#region Private Methods

	/// <summary>Logs in with the credentials set and keeps the token; false when that fails or the token is already expiring.</summary>
	private async Task<bool> Authenticate() {
		var login = await _elevate.LoginToElevate();
		if (!login.Success) {
			Auth = null;
			return false;
		}

		// The auth is kept even when it is already expiring, so Login can tell that case from a
		// failed login.
		Auth = new ElevateAuth(login.Result!.Token!, login.Result.TokenExpiration);
		_companyId = login.Result.CompanyId;
		return Auth.IsValid;
	}

	/// <summary>The kept token, renewed with the same credentials when it nears expiry; null (logged out) when that fails.</summary>
	private async Task<string?> EnsureToken() {
		// When the token is missing or near expiry, it logs in again with the credentials still
		// held by the service.
		if (Auth?.IsValid == true || await Authenticate())
			return Auth!.Token;

		// A failed renewal clears every session value and returns the screen to the logged-out
		// state.
		Logout();
		Snackbar.Message = Strings.AuthenticateToAccessDeviceManagementMsg;
		return null;
	}

	private async Task LoadSites() {
		if (await EnsureToken() is not { } token)
			return;

		// A licence failure doesn't stop the sites request; _license is just left null.
		var license = await _elevate.GetElevateCompanyLicense(token, _companyId!);
		_license = license.Result;
		CompanyName = license.Result?.Data?.FirstOrDefault()?.CompanyName;

		var sites = await _elevate.GetElevateSites(token, _companyId!);
		// A failed sites request leaves the list empty.
		Sites = sites.Result?.Data ?? [];
		// When both requests fail, only the sites error is shown.
		if (!sites.Success)
			Snackbar.Message = Strings.FailedToRetrieveSitesMsg;
		else if (!license.Success)
			Snackbar.Message = Strings.FailedToRetrieveLicenseMsg;
	}

	/// <summary>
	/// Runs the action on each ticked camera with the service pointed at it, reloads the list and
	/// shows the cameras done and the first error.
	/// </summary>
	private async Task ForTicked(Func<ElevateCameraEntity, string, Task<string?>> action) {
		// Snapshot taken before any await, because LoadCameras later replaces Cameras.
		var ticked = Cameras.Where(x => x.IsSelected).Select(x => x.Item!).ToArray();
		// With nothing ticked, it returns before checking or renewing the token.
		if (ticked.Length == 0 || await EnsureToken() is not { } token)
			return;

		IsLoading = true;
		var errors = new List<string>();
		try {
			foreach (var camera in ticked) {
				// The action's service calls act on the camera assigned here.
				_elevate.CameraEndpointInfo = camera.Endpoint;
				if (await action(camera, token) is { } error)
					errors.Add($"{camera}: {error}");
			}
		}
		finally {
			// Cleared before LoadCameras, which sets and clears loading itself.
			IsLoading = false;
		}

		// Reloads first so the message shows the states after the action.
		await LoadCameras();
		// With no errors, it lists each ticked camera's name and state after the reload, such as
		// "Cam A: Connected, Cam B: Pending"; otherwise it shows only the first error.
		Snackbar.Message = errors.Count == 0
			? string.Join(", ", ticked.Select(x => $"{x}: {new FilterState(x.State)}"))
			: errors[0];
	}

	/// <summary>
	/// Called from LoginState's setter; every command's can-execute depends on that state.
	/// </summary>
	private void RaiseCanExecuteChanged() {
		LoginCmd.RaiseCanExecuteChanged();
		LogoutCmd.RaiseCanExecuteChanged();
		ConnectCmd.RaiseCanExecuteChanged();
		DisconnectCmd.RaiseCanExecuteChanged();
	}

	#endregion Private Methods
}
