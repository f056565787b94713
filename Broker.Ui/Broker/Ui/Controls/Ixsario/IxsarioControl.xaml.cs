/*
 * A WPF user control that passes its bound Model and OnvifEndpoint dependency-property values into
 * a control model it resolves once at construction. When either property changes, a static
 * callback awaits the control's shared lock. It then checks that the control model is valid and
 * not disposed, and executes the matching command with the new value. Disposing the control
 * disposes that control model.
 */
using Broker.Common.Extensions;
using Broker.Common.Services.Onvif.Types;
using Broker.Common.Types;
using Broker.Ui.Controls.Ixsario.Types;
using Broker.Ui.Types;
using Locker = Broker.Common.Types.Locker;
using System;
using System.Windows;
using System.Windows.Controls;

namespace Broker.Ui.Controls.Ixsario
{
    /// <summary>
    /// Interaction logic for IxsarioControl.xaml
    /// </summary>
    internal partial class IxsarioControl : UserControl, IIxsarioControl, IDisposable
    {
        public static readonly DependencyProperty ModelProperty = DependencyProperty.Register(nameof(Model), typeof(IxsarioModel), typeof(IxsarioControl), new PropertyMetadata(ModelChanged));

        public static readonly DependencyProperty OnvifEndpointProperty = DependencyProperty.Register(nameof(OnvifEndpoint), typeof(OnvifEndpointInfo), typeof(IxsarioControl), new PropertyMetadata(OnvifEndpointChanged));

        /// <summary>
        /// IsReadonly has no change callback, so its value is not pushed into the control model
        /// here.
        /// </summary>
        public static readonly DependencyProperty IsReadonlyProperty = DependencyProperty.Register(nameof(IsReadonly), typeof(bool), typeof(IxsarioControl));


        /// <summary>
        /// Both property-change callbacks await this before they touch the control model.
        /// </summary>
        readonly Locker _locker;

        public IxsarioControl()
        {
            InitializeComponent();
            // Resolved once and kept for the control's lifetime; both commands and Dispose act on
            // this instance.
            ControlModel = Utilities.Resolve<IxsarioControlModel>();
            _locker = new Locker();
        }

        public IxsarioControlModel ControlModel { get; }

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



        IIxsarioControlModel IIxsarioControl.ControlModel => ControlModel;

        public bool IsReadonly
        {
            get => (bool)GetValue(IsReadonlyProperty);
            set => SetValue(IsReadonlyProperty, value);
        }


        /// <summary>
        /// Disposes only the control model. The callbacks check IsDisposed before running a
        /// command.
        /// </summary>
        public void Dispose()
        {
            ControlModel.Dispose();
        }


        /// <summary>
        /// Being async void, the command may run after SetValue has already returned, once the lock
        /// is obtained.
        /// </summary>
        static async void ModelChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is IxsarioControl self)
            {
                using(await self._locker.Lock(Guid.NewGuid()))
                {
                    var m = self.ControlModel;

                    if (m.IsValid() && !m.IsDisposed)
                    {
                        // A null value, or one that is not an IxsarioModel, is passed on as null,
                        // so clearing Model still reaches the command.
                        m.SetRuleModelCmd.ExecuteIfCan(e.NewValue as IxsarioModel);
                    }
                }
            }          
        }
        static async void OnvifEndpointChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is IxsarioControl self)
            {
                using (await self._locker.Lock(Guid.NewGuid()))
                {
                    var m = self.ControlModel;

                    if (m.IsValid() && !m.IsDisposed)
                    {
                        // Unlike Model, a null endpoint is not forwarded, so clearing
                        // OnvifEndpoint runs no command.
                        if (e.NewValue is OnvifEndpointInfo v)
                        {
                            m.SetOnvifEndpointCmd.ExecuteIfCan(v);
                        }
                    }
                }
            }
        }
    }
}
