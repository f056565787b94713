/*
 * The assistant's screen: loads its theme, hands the password box's text to its view model and
 * shows the view model's loading state.
 */
using System.Windows;

using Broker.ElevateAssistant.Extensions;
using Broker.ElevateAssistant.Types;
using Broker.ElevateAssistant.ViewModels;

namespace Broker.ElevateAssistant.Views;

public partial class ElevateManagerView : IElevateManagerView {
	public ElevateManagerView() {
		Resources.SetTheme();
		InitializeComponent();
		if (ViewModel is { } viewModel)
			viewModel.View = this;
	}

	public ElevateManagerViewModel? ViewModel => DataContext as ElevateManagerViewModel;

	public void RaiseLoadingEvent(bool isLoading) => Dispatcher.Invoke(() => {
		Loading.Visibility = isLoading ? Visibility.Visible : Visibility.Collapsed;
		Body.IsEnabled = !isLoading;
	});

	private void OnPasswordChanged(object sender, RoutedEventArgs e) {
		if (ViewModel is { } viewModel)
			viewModel.Password = PasswordInput.Password;
	}
}
