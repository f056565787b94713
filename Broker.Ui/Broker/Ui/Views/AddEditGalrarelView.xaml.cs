/*
 * Loads the view's XAML content, then calls SetTheme on the control's resource dictionary that
 * XAML has filled.
 */
using Broker.Ui.Extensions;
using System.Windows.Controls;

namespace Broker.Ui.Views
{
    /// <summary>
    /// Interaction logic for AddEditGalrarelView.xaml
    /// </summary>
    public partial class AddEditGalrarelView : UserControl
    {
        public AddEditGalrarelView()
        {
            InitializeComponent();
            Resources.SetTheme();
        }
    }
}
