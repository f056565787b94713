/*
 * A WPF user control that owns an IxsarioControlModel and forwards changes to its Model and
 * OnvifEndpoint dependency properties into that model's commands. Both change handlers await the
 * same shared Locker before touching the model, and skip the model once it is disposed or not
 * valid. IsReadonly is only stored. Dispose disposes the model.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Broker.AnalyticsConfig.Controls.Ixsario.Types;
using Broker.Common.Extensions;
using Broker.Common.Services.Onvif.Types;
using Broker.Common.Types;

namespace Broker.AnalyticsConfig.Controls.Ixsario
{
	internal partial class IxsarioControl : UserControl, Types.IIxsarioControl
	{
		#region Construction

		public IxsarioControl()
		{
			InitializeComponent();

			// Resolved once per control instance and disposed in Dispose.
			ControlModel = Utilities.Resolve<IxsarioControlModel>();
			_locker = new Locker();
		}

		#endregion

		#region Singleton

		public IxsarioControlModel ControlModel { get; }

		#endregion

		#region IIxsarioControl

		/// <summary>
		/// Explicit interface member that returns the same instance as the public ControlModel.
		/// </summary>
		Types.IIxsarioControlModel Types.IIxsarioControl.ControlModel => ControlModel;

		public IxsarioModel Model
		{
			get => (IxsarioModel)GetValue(ModelProperty);
			set => SetValue(ModelProperty, value);
		}

		public OnvifEndpointInfo OnvifEndpoint
		{
			get => (OnvifEndpointInfo)GetValue(OnvifEndpointProperty);
			set => SetValue(OnvifEndpointProperty, value);
		}

		public bool IsReadonly
		{
			get => (bool)GetValue(IsReadonlyProperty);
			set => SetValue(IsReadonlyProperty, value);
		}

		#endregion

		#region IDisposable

		/// <summary>
		/// Handlers that run after this point see IsDisposed and do nothing.
		/// </summary>
		public void Dispose()
		{
			ControlModel.Dispose();
		}

		#endregion

		#region Dependency properties

		public static readonly DependencyProperty ModelProperty =
			DependencyProperty.Register("Model", typeof(IxsarioModel), typeof(IxsarioControl),
										new PropertyMetadata(ModelChanged));

		/// <summary>
		/// The lock is held until the handler returns. The model's state is checked only after the
		/// lock is granted, which may come after disposal. A null or non-IxsarioModel value is
		/// passed on as null.
		/// </summary>
		private static async void ModelChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			if (d is IxsarioControl self)
			{
				using var i = await self._locker.Lock(Guid.NewGuid());
				IxsarioControlModel m = self.ControlModel;
				if (m.IsValid() && !m.IsDisposed) m.SetRuleModelCmd.ExecuteIfCan(e.NewValue as IxsarioModel);
			}
		}

		public static readonly DependencyProperty OnvifEndpointProperty =
			DependencyProperty.Register("OnvifEndpoint", typeof(OnvifEndpointInfo), typeof(IxsarioControl),
										new PropertyMetadata(OnvifEndpointChanged));

		private static async void OnvifEndpointChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			if (d is IxsarioControl self)
			{
				using var i = await self._locker.Lock(Guid.NewGuid());
				IxsarioControlModel m = self.ControlModel;
				// Unlike ModelChanged, a null endpoint is not forwarded.
				if (m.IsValid() && !m.IsDisposed && e.NewValue is OnvifEndpointInfo o)
					m.SetOnvifEndpointCmd.ExecuteIfCan(o);
			}
		}

		/// <summary>
		/// Has no change callback, so the value defaults to false and never reaches the control
		/// model.
		/// </summary>
		public static readonly DependencyProperty IsReadonlyProperty =
			DependencyProperty.Register("IsReadonly", typeof(bool), typeof(IxsarioControl), new PropertyMetadata());

		#endregion

		private readonly Locker _locker;
	}
}
