using System;
using System.Collections.Generic;
using Milestone.ForensicSearch.Controls;
using Milestone.ForensicSearch.Services.SearchAgent.Types;
using VideoOS.Platform.Search;
using VideoOS.Platform.Search.FilterConfigurations;
using Broker.Common.Services.Utilities;
using Broker.Milestone.Plugins.Client.SearchTypes;

namespace Milestone.ForensicSearch.Services.ForensicResultItemPlugin
{
    /// <summary>
    /// Class for plugin service for the result ForensicResultItemPluginService.
    /// </summary>
    internal sealed class ForensicResultItemPluginService : SearchUserControlsPluginItem
    {
        private readonly IUtilitiesService _utilities;

        public ForensicResultItemPluginService(IUtilitiesService utilities)
        {
            _utilities = utilities;
            Id = Guid.Parse("3E0B7C55-52A4-4C9B-8E0D-6F0F3C1B7A21");
            Name = nameof(ForensicResultItemPluginService);
            SearchResultUserControlTypes = [ForensicResultDataItem.ForensicResultDataItemType];
            SearchFilterConfigurationTypes = [typeof(CustomFilterConfiguration)];
        }

        /// <summary>
        /// The unique Id of this plugin.
        /// </summary>
        public override Guid Id { get; protected set; }

        /// <summary>
        /// Name of this plugin.
        /// </summary>
        public override string Name { get; protected set; }


        /// <summary>
        /// List of the SearchResultUserControl types.
        /// </summary>
        public override IEnumerable<Guid> SearchResultUserControlTypes { get; protected set; }

        /// <summary>
        /// List of the SearchFilterConfigurationTypes types.
        /// </summary>
        public override IEnumerable<Type> SearchFilterConfigurationTypes { get; protected set; }

        /// <summary>
        /// Create a custom control for a search result item.
        /// </summary>
        /// <param name="searchResultUserControlType">The requested control type.</param>
        /// <returns>The requested control object.</returns>
        public override SearchResultUserControl CreateSearchResultUserControl(Guid searchResultUserControlType)
        {
            if (searchResultUserControlType == ForensicResultDataItem.ForensicResultDataItemType)
            {
                return new ForensicResultItemControl();
            }

            return base.CreateSearchResultUserControl(searchResultUserControlType);
        }

        public override SearchFilterEditControl CreateSearchFilterEditControl(FilterConfigurationBase filterConfiguration)
        {
            if (filterConfiguration is CustomFilterConfiguration c)
            {
                if (c.UiId == BasicColorPicker.UiId)
                {
                    return new BasicColorPicker(_utilities);
                }
            }

            return base.CreateSearchFilterEditControl(filterConfiguration);

        }
    }
}
