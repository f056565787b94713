/*
 * Code-behind of the analytics page view; it only loads its XAML.
 */
using System.Windows.Controls;

namespace Broker.Genetec.Views
{
    public partial class AnalyticsConfigPageView : UserControl
    {
        public AnalyticsConfigPageView()
        {
            InitializeComponent();
        }
    }
}
