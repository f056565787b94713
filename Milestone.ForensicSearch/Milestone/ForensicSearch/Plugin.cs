/*
 * Plugs forensic search into the Smart Client and adds an update notice. RegisterTypes adds the
 * search plug-in, the result item controls and the metadata searcher, and OnInitialized resolves
 * the update service that later steps use. Setup subscribes to Smart Client message-button clicks,
 * and Teardown unregisters every receiver kept in _receivers. After login, a background check
 * compares the assembly's version with the published one and, if the published one is newer, posts
 * a closable info message with a download button. Clicking that button looks the update up again
 * and opens its download link.
 */
namespace Milestone.ForensicSearch
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Globalization;
    using System.Reflection;
    using System.Threading.Tasks;

    using Broker.Common.Extensions;
    using Broker.Common.Services.Injection;
    using Broker.Common.Services.Updates;
    using Broker.Milestone;
    using Broker.Milestone.Extensions;
    using Broker.Milestone.Plugins.Client;
    using Broker.Milestone.Plugins.Client.SearchTypes;
    using Broker.Milestone.Types;

    using Milestone.ForensicSearch.Services.ForensicResultItemPlugin;
    using Milestone.ForensicSearch.Services.MetadataSearcher;
    using Milestone.ForensicSearch.Services.SearchAgent;
    using Milestone.ForensicSearch.Support;

    using VideoOS.Platform;
    using VideoOS.Platform.Messaging;

    /// <summary>
    /// Entry point for the camera plugin into Milestone.
    /// </summary>
    [UsedImplicitly]
    internal sealed class Plugin : Entrypoint
    {
        /// <summary>
        /// The key the update service is queried with, both by the background check and by the
        /// button handler.
        /// </summary>
        private const string UpdateKey = "milestoneDranetiaConnect";

        /// <summary>
        /// Receiver tokens returned by RegisterReceiver, kept so that Teardown can unregister each
        /// one; each Setup call adds one.
        /// </summary>
        private readonly List<object> _receivers;

        /// <summary>
        /// Used to check for updates. Once an update is available they'll show up in the Smart Client messages notifier hotspot.
        /// </summary>
        private IUpdateService _updateService;

        public Plugin()
            : base(Assembly.GetExecutingAssembly().Location)
        {
            this._receivers = new List<object>();
        }

        public override MipImage MipIcon { get; } = new(image: Properties.Resources.Icon);

        public override Guid MipId { get; } = Guid.Parse("A0FA666F-6964-4782-8547-EF14B853F3F8");

        public override string MipName { get; } = Resources.Locales.Strings.ForensicSearchTitle;

        public override string MipManufacturer { get; } = Resources.Locales.Strings.DranetiaTitle;

        public override string MipVersion { get; } = Plugin.GetVersion();

        /// <summary>
        /// Id stamped on the update message; the button handler answers only clicks whose data
        /// matches it.
        /// </summary>
        private static string UpdateId => "7A06E2F8-7B36-478E-B3D7-972F6F48E02E";

        public override void RegisterTypes(IInjectionRegistry registry)
        {
            base.RegisterTypes(registry);

            registry.RegisterSingletonOnce<SCSearchPlugin, SearchAgentPlugin>(this.PluginName);
            registry.RegisterSingletonOnce<SearchUserControlsPluginItem, ForensicResultItemPluginService>(this.PluginName);
            // Unlike the two entries above, this one is not keyed by the plug-in name.
            registry.RegisterSingletonOnce<IMetadataSearcherService, MetadataSearcherService>();
        }

        public override void OnInitialized(IInjectionProvider provider)
        {
            base.OnInitialized(provider);

            // This must run before LoggedIn or any button click, because both use _updateService.
            this._updateService = provider.Resolve<IUpdateService>();
        }

        public override async Task Setup()
        {
            await base.Setup();

            // Listen to new messages overlay button pressed.
            object receiver = EnvironmentManager.Instance.RegisterReceiver(this.OnSmartClientMessageButton, new MessageIdFilter(MessageId.SmartClient.SmartClientMessageButtonClickedIndication));

            this._receivers.Add(receiver);
        }

        public override async Task Teardown()
        {
            // Stop listening to button overlay button pressed messages.
            foreach (var receiver in this._receivers)
            {
                EnvironmentManager.Instance.UnRegisterReceiver(receiver);
            }

            // Cleared so that a later Setup and Teardown pair starts from an empty list.
            this._receivers.Clear();

            await base.Teardown();
        }

        public override async Task LoggedIn()
        {
            // The base login runs first. The update check then starts on the thread pool and is
            // not awaited, so login does not wait on the network.
            await base.LoggedIn();

            // Check for updates.
            Task.Run(this.CheckForUpdates).RunAsync();
        }

        public override Task LoggedOut()
        {
            return base.LoggedOut();
        }

        private static string GetVersion()
        {
            return Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }

        private async Task<object> OnSmartClientMessageButton(VideoOS.Platform.Messaging.Message message, FQID destination, FQID sender)
        {
            // Try and find our message id in the Smart Client button message.
            if (!(message.Data is string id && id.SensitiveEquals(UpdateId)))
            {
                // Any other button message, or one whose data is not a string, is not handled
                // here; null is returned in every case.
                return null;
            }

            // Attempt to go to the download page.
            var update = await this._updateService.GetMetadataById(UpdateKey, false);
            // The metadata is fetched again rather than kept from the check, and the link is
            // opened only when the metadata is valid.
            if (update.IsValid())
            {
                // Not handling possible failure.
                Process.Start(update.DownloadUrl);
            }

            return null;
        }

        private async Task CheckForUpdates()
        {
            // Any failure, whether from the service, version parsing or sending, is swallowed, so
            // a failed check shows nothing.
            try
            {
                var update = await this._updateService.GetMetadataById(UpdateKey, false);
                if (!update.IsValid())
                {
                    return;
                }

                var version = Version.Parse(GetVersion());
                var newer = version < update.Version;
                if (!newer)
                {
                    return;
                }

                // Update is available.
                // ~ show the updates icon in the Smart Client.
                // ~ show the hyperlink in the updates, pointing to the executable.

                var data = new SmartClientMessageData
                {
                    MessageId = UpdateId,
                    Message = string.Format(CultureInfo.InvariantCulture, Resources.Locales.Strings.NewVersionAvailableFmt, version, update.Version),
                    MessageType = SmartClientMessageDataType.Info,
                    IsClosable = true,
                    ButtonText = Resources.Locales.Strings.DownloadTitle,
                };

                // Sent without waiting for a result; the button handler above matches clicks
                // against the same UpdateId set as this message's MessageId.
                var message = new VideoOS.Platform.Messaging.Message(MessageId.SmartClient.SmartClientMessageCommand, data);
                _ = EnvironmentManager.Instance.SendMessage(message);
            }
            catch
            {
                // Ignore.
            }
        }
    }
}
