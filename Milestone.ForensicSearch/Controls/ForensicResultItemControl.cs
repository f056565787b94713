/*
 * Shows a search result in one wrapping text block: the title, the begin and end times in
 * long-time format, and one "name: value" line per property fetched for the result.
 */
using System.Linq;
using System.Threading;
using System.Windows.Controls;
using VideoOS.Platform.Search;

namespace Milestone.ForensicSearch.Controls
{
    /// <summary>
    /// Shows a forensic search result: its title, times and the properties found for the object.
    /// </summary>
    internal sealed class ForensicResultItemControl : SearchResultUserControl
    {
        private readonly TextBlock _text = new() { TextWrapping = System.Windows.TextWrapping.Wrap };

        public ForensicResultItemControl()
        {
            Content = _text;
        }

        public override async void Init(SearchResultData searchResultData)
        {
            // Properties are fetched without cancellation, and the text stays empty until they
            // arrive.
            var properties = await searchResultData.GetProperties(CancellationToken.None);
            _text.Text = string.Join("\n",
                new[] { searchResultData.Title, $"{searchResultData.BeginTime:T} - {searchResultData.EndTime:T}" }
                    .Concat(properties.Select(x => $"{x.Name}: {x.Value}")));
        }
    }
}
