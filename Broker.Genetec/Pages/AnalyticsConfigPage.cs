using Broker.Common.Types;
using Broker.Genetec.ViewModels;
using Broker.Genetec.Views;
using Genetec.Sdk.Workspace.Pages;

namespace Broker.Genetec.Pages
{
    /// <summary>
    /// The Security Desk page type <see cref="SecurityDeskModule"/> registers on its workspace.
    /// </summary>
    public sealed class AnalyticsConfigPageDescriptor : PageDescriptor
    {
        public override string Name => "Analytics configuration";

        public override Page CreatePage() => new AnalyticsConfigPage();
    }

    /// <summary>
    /// Lists the cameras and hosts 001's <c>MainTemplateView</c> for the one the user picks; the view is made
    /// when the host first shows the page.
    /// </summary>
    public sealed class AnalyticsConfigPage : Page
    {
        #region Private Fields

        private object _view;

        #endregion Private Fields

        #region Public Properties

        public AnalyticsConfigPageViewModel ViewModel { get; } = Utilities.Resolve<AnalyticsConfigPageViewModel>();

        public override object View => _view ??= new AnalyticsConfigPageView { DataContext = ViewModel };

        #endregion Public Properties
    }
}
