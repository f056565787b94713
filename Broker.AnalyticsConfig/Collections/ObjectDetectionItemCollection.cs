/*
 * An observable collection of object detection item models, registered so WPF bindings read it
 * under Lock while other threads change it.
 */
using System.Collections.ObjectModel;
using System.Windows.Data;
using Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.ObjectDetectionDesignerControl.ShapesModels;

namespace Broker.AnalyticsConfig.Collections
{
    internal class ObjectDetectionItemCollection : ObservableCollection<ObjectDetectionItemModel>
    {
        public ObjectDetectionItemCollection()
        {
            Lock = new object();
            BindingOperations.EnableCollectionSynchronization(this, Lock);
        }

        /// <summary>
        /// Any code that changes the collection off the UI thread must hold this same lock.
        /// </summary>
        public object Lock { get; }
    }
}
