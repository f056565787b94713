/*
 * Drives the main camera screen. Selecting an ONVIF endpoint shows a busy state, then after a 2 s
 * debounce it checks the endpoint and points the shared ONVIF service at it. It then builds
 * firmware, loads its rules and supported rules, and navigates MainRegion to DashboardView with
 * these as parameters. Reset clears the region views, the stored endpoint and the service; it runs
 * on every newly chosen endpoint, on unload and on destroy. Rule save and delete requests toggle
 * the same busy state and show a 10 s toast on failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Broker.AnalyticsConfig.Events;
using Broker.AnalyticsConfig.Extensions;
using Broker.AnalyticsConfig.Models;
using Broker.AnalyticsConfig.Rules;
using Broker.AnalyticsConfig.Types;
using Broker.Common.Extensions;
using Broker.Common.Services.Onvif;
using Broker.Common.Services.Onvif.Types;
using Broker.Common.Types;
using Broker.DaemonLib.Services.LogPipe;
using Prism.Commands;
using Utilities = Broker.AnalyticsConfig.Types.Utilities;

namespace Broker.AnalyticsConfig.ViewModels
{
    internal class MainTemplateViewModel : BasicViewModel
    {
        /// <summary>
        /// Debounces endpoint selections by 2 s. While it still has an action pending, a finished
        /// load neither navigates nor clears the busy state, so only the last selection ends the
        /// spinner.
        /// </summary>
        private readonly ActionDelayer _camSelectedDelayer;
        private readonly ILogPipeService<MainTemplateViewModel> _logger;
        private readonly IOnvifService _onvif;
        private readonly MinDelay _spinnerDelay;
        private readonly ActionDelayer _toastDelayer;
        /// <summary>
        /// The endpoint currently loaded. Each new selection is compared with it so the same camera
        /// is not reloaded, and Reset sets it back to default.
        /// </summary>
        private OnvifEndpointInfo _onvifEndpoint;
        private string _toastMsg;

        public MainTemplateViewModel(
            ILogPipeService<MainTemplateViewModel> logger,
            IOnvifService onvif
        )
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

        public string ToastMsg
        {
            get => _toastMsg;
            set => SetProperty(ref _toastMsg, value);
        }

        private void OnSetOnvifEndpoint(OnvifEndpointInfo? onvifEndpoint)
        {
            ShowSpinner();
            // A null selection arrives as default, which after a Reset equals the stored endpoint,
            // so InitOnvifEndpoint only hides the spinner.
            _camSelectedDelayer.Execute(() => InitOnvifEndpoint(onvifEndpoint ?? default));
        }

        private void OnUnloaded()
        {
            // Fire-and-forget: Reset is started without being awaited, so unload returns before
            // the service reset finishes.
            TskExtensions.RunAsync(Reset());
        }

        private async Task InitOnvifEndpoint(OnvifEndpointInfo onvifEndpoint)
        {
            if (onvifEndpoint == _onvifEndpoint)
            {
                await HideSpinner();
                return;
            }
            // Reset runs before the validity checks, so picking an invalid or credential-less
            // endpoint still clears the previous camera's views and service state.
            await Reset();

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
            // Support is checked in two stages. Analytics support is queried only once the service
            // accepts the endpoint, and failing either stage leaves firmware null.
            var isValidOnvif = await _onvif.SetEndpointInfo(onvifEndpoint).IgnoreContext();
            if (isValidOnvif)
            {
                isValidOnvif = await _onvif.HasAnalyticConfigSupport().IgnoreContext();
            }
            var firmware = isValidOnvif ? await CameraFactory.CreateFirmware(_onvif).IgnoreContext() : null;
            if (firmware.IsValid())
            {
                var rules = await firmware.GetRules().IgnoreContext();
                var ruleItems = rules.SelectMany(x => x.GetItems()).ToList();

                var supportedRules = await _onvif.GetPelravelSupportedRules().IgnoreContext();
                var navParams = new Dictionary<string, object>();

                navParams.Set("OnvifServiceNp", _onvif);
                navParams.Set("FirmwareNp", firmware);
                navParams.Set("RuleItemsNp", ruleItems);
                navParams.Set("OnvifEndpointNp", onvifEndpoint);
                navParams.Set("SupportedRulesNp", supportedRules);

                // If a newer selection was queued during the awaits above, this result is stale,
                // so navigation is skipped and the queued load navigates instead.
                if (!_camSelectedDelayer.IsPending)
                {
                    // Navigation is queued on the main dispatcher and its task is awaited, so
                    // HideSpinner runs only after navigation has executed.
                    await _mainDispatcher.BeginInvoke(
                        new Action(() =>
                    {
                        RegionManager.RequestNavigate("MainRegion", "DashboardView", navParams.GetNavParams());
                    })).Task.IgnoreContext();
                }
            }
            else
            {
                // Without usable firmware, the service is reset so it does not stay set to the
                // rejected endpoint.
                await _onvif.Reset();
            }
            await HideSpinner();
        }

        public override void Destroy()
        {
            TskExtensions.RunAsync(Reset());
            base.Destroy();
        }

        private async Task Reset()
        {
            // Removes the views from every region, then forgets the endpoint so that the next
            // non-default selection always reloads.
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
        /// This is async void because it overrides a void hook. The spinner is hidden before any
        /// failure toast is shown.
        /// </summary>
        protected override async void OnSaveRuleRequestCompleted(ActionCompletedArgs completedArgs)
        {
            base.OnSaveRuleRequestCompleted(completedArgs);
            await HideSpinner();
            if (!completedArgs.Success)
            {
                ShowToast("Failed to save rule.", completedArgs.ErrorMsg);
            }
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
            {
                ShowToast("Failed to delete rule.", completedArgs.ErrorMsg);
            }
        }

        private void ShowSpinner()
        {
            IsReady = false;
            // IsReady false marks the screen busy. HideSpinner awaits the 1.25 s delay started
            // here before IsReady turns back to true.
            _spinnerDelay.Start(TimeSpan.FromSeconds(1.25));
        }

        private async Task HideSpinner()
        {
            // While a camera selection is still queued, the busy state stays on, since that queued
            // load calls HideSpinner itself.
            if (_camSelectedDelayer.IsPending)
            {
                return;
            }
            await _spinnerDelay.Delay();
            IsReady = true;
        }

        private void ShowToast(string msg, string error = null)
        {
            // Only an error that passes IsValid is parsed and trimmed. A null error concatenates
            // as empty, giving e.g. "Failed to save rule. " with a trailing space.
            if (error.IsValid())
            {
                error = Utilities.ParseErrorReason(error).Trim();
            }
            ToastMsg = msg + " " + error;
            // The toast text is cleared when the 10 s delayer fires.
            _toastDelayer.Execute(
                () =>
                {
                    ToastMsg = null;
                }
            );
        }
    }
}
