/*
 * Drives the main view: an endpoint command shows a spinner and hands initialization to a
 * two-second delayer. Initialization resets earlier state, checks the endpoint and its
 * credentials, configures the ONVIF service and checks analytics support. It then loads the
 * firmware rules and navigates the main region to the dashboard with these as parameters. IsReady
 * drives the spinner, and MinDelay keeps it up for a minimum time. Rule save and delete requests
 * show the spinner, and their completions hide it, showing a toast on failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Broker.Common.Extensions;
using Broker.Common.Services.Onvif;
using Broker.Common.Services.Onvif.Types;
using Broker.Common.Types;
using Broker.Ui.Events;
using Broker.Ui.Extensions;
using Broker.Ui.Rules;
using Broker.Ui.Types;
using Microsoft.Extensions.Logging;
using Prism.Commands;

namespace Broker.Ui.ViewModels
{
    internal class MainTemplateViewModel : BasicViewModel
    {
        /// <summary>
        /// Schedules endpoint initialization after a selection; while IsPending is true,
        /// HideSpinner leaves the spinner up and navigation is skipped.
        /// </summary>
        private readonly ActionDelayer _camSelectedDelayer;
        private readonly ILogger<MainTemplateViewModel> _logger;
        private readonly IOnvifService _onvif;
        /// <summary>
        /// Started in ShowSpinner with 1.25 seconds and awaited in HideSpinner, so the spinner
        /// stays up for at least that long.
        /// </summary>
        private readonly MinDelay _spinnerDelay;
        private readonly ActionDelayer _toastDelayer;
        /// <summary>
        /// The endpoint last handled by InitOnvifEndpoint, compared against new selections and set
        /// back to default by Reset.
        /// </summary>
        private OnvifEndpointInfo _onvifEndpoint;
        private string _toastMsg;

        public MainTemplateViewModel(ILogger<MainTemplateViewModel> logger, IOnvifService onvif)
        {
            _logger = logger;
            _onvif = onvif;

            _spinnerDelay = new MinDelay();
            _toastDelayer = new ActionDelayer(TimeSpan.FromSeconds(10));
            _camSelectedDelayer = new ActionDelayer(TimeSpan.FromSeconds(2));

            SetOnvifEndpointCmd = new DelegateCommand<OnvifEndpointInfo?>(OnSetOnvifEndpoint);
            UnloadedCmd = new DelegateCommand(OnUnloaded);
        }

        public DelegateCommand<OnvifEndpointInfo?> SetOnvifEndpointCmd { get; }
        public DelegateCommand UnloadedCmd { get; }
        public string ToastMsg { get => _toastMsg; set => SetProperty(ref _toastMsg, value); }

        private void OnSetOnvifEndpoint(OnvifEndpointInfo? onvifEndpoint)
        {
            // A null argument becomes the default struct value, the same value Reset stores in
            // _onvifEndpoint.
            var onvifEndpointValue = onvifEndpoint.GetValueOrDefault();

            ShowSpinner();
            _camSelectedDelayer.Execute(() => InitOnvifEndpoint(onvifEndpointValue));
        }

        /// <summary>
        /// RunAsync lets the synchronous command handler start the asynchronous Reset without
        /// awaiting it.
        /// </summary>
        private void OnUnloaded() => Reset().RunAsync();

        private async Task InitOnvifEndpoint(OnvifEndpointInfo onvifEndpoint)
        {
            // Selecting the endpoint already loaded only hides the spinner, with no reset or
            // reload.
            if (onvifEndpoint == _onvifEndpoint)
            {
                await HideSpinner();
                return;
            }

            // Reset runs before the new endpoint is stored, because Reset clears _onvifEndpoint.
            await Reset();

            // Stored before validation, so selecting the same invalid endpoint again takes the
            // early return above.
            _onvifEndpoint = onvifEndpoint;

            if (!onvifEndpoint.IsValid())
            {
                _logger.LogDebug("Unable to load this camera, OnvifEndpoint not set");
                await HideSpinner();
                return;
            }

            if (!onvifEndpoint.HasCredentials)
            {
                _logger.LogError("Unable to load this camera, invalid credentials");
                await HideSpinner();
                return;
            }

            var success = await _onvif.SetEndpointInfo(onvifEndpoint);

            // Analytics support is only queried once SetEndpointInfo succeeds; either failure
            // takes the else branch.
            if (success)
                success = await _onvif.HasAnalyticConfigSupport();

            if (success)
            {
                var firmware = await CameraFactory.CreateFirmware(_onvif);
                var rules = await firmware.GetRules();
                // Flattens the items of every firmware rule into a single list passed to the
                // dashboard.
                var ruleItems = rules.SelectMany(x => x.GetItems()).ToList();
                var supportedRules = await _onvif.GetPelravelSupportedRules();

                // The dashboard reads these values by key, so the key strings must match what it
                // looks up.
                var parameters = new Dictionary<string, object>();
                parameters.Set("OnvifServiceNp", _onvif);
                parameters.Set("FirmwareNp", firmware);
                parameters.Set("RuleItemsNp", ruleItems);
                parameters.Set("OnvifEndpointNp", onvifEndpoint);
                parameters.Set("SupportedRulesNp", supportedRules);

                // The camera could have been deselected in the time taken set up the onvif camera.
                if (!_camSelectedDelayer.IsPending)
                    RegionManager.RequestNavigate("MainRegion", "DashboardView", parameters.GetNavParams());
            }
            else
            {
                // Undoes the partial setup when the endpoint could not be set or lacks analytics
                // support.
                await _onvif.Reset();
            }

            await HideSpinner();
        }

        public override void Destroy()
        {
            Reset().RunAsync();

            base.Destroy();
        }

        private async Task Reset()
        {
            RegionManager.Regions.RemoveAllViews();
            _onvifEndpoint = default;
            await _onvif.Reset();
        }

        protected override void OnSaveRuleRequest(IRuleItem ruleItem)
        {
            base.OnSaveRuleRequest(ruleItem);

            ShowSpinner();
        }

        /// <summary>
        /// Written as async void so it can await HideSpinner; a failed save sets the toast only
        /// after the spinner is hidden.
        /// </summary>
        protected override async void OnSaveRuleRequestCompleted(ActionCompletedArgs completedArgs)
        {
            base.OnSaveRuleRequestCompleted(completedArgs);

            await HideSpinner();

            if (!completedArgs.Success)
                ShowToast("Failed to save rule.", completedArgs.ErrorMsg);
        }

        protected override void OnDeleteRuleRequest(IRuleItem ruleItem)
        {
            base.OnDeleteRuleRequest(ruleItem);

            ShowSpinner();
        }

        protected override async void OnDeleteRuleRequestCompleted(ActionCompletedArgs completedArgs)
        {
            base.OnDeleteRuleRequestCompleted(completedArgs);

            await HideSpinner();

            if (!completedArgs.Success)
                ShowToast("Failed to delete rule.", completedArgs.ErrorMsg);
        }

        /// <summary>
        /// Clearing IsReady shows the spinner, and the minimum display time starts counting from
        /// here.
        /// </summary>
        private void ShowSpinner()
        {
            IsReady = false;

            _spinnerDelay.Start(TimeSpan.FromSeconds(1.25));
        }

        private async Task HideSpinner()
        {
            // While another selection is pending, that pending initialization hides the spinner,
            // so this call leaves it up.
            if (_camSelectedDelayer.IsPending)
                return;

            await _spinnerDelay.Delay();
            IsReady = true;
        }

        private void ShowToast(string msg, string error = null)
        {
            // When error is null or fails IsValid it is used unchanged, so the toast is the
            // message followed by a trailing space.
            if (error.IsValid())
                error = Utilities.ParseErrorReason(error).Trim();

            ToastMsg = $"{msg} {error}";

            // After the ten-second delay set in the constructor, the toast text is cleared.
            _toastDelayer.Execute(() =>
            {
                ToastMsg = null;
            });
        }
    }
}
