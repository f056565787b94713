/*
 * An observable collection of object detection item models that WPF bindings can read while other
 * threads change it, as long as those writers lock on the exposed Lock object.
 */
using System.Collections.ObjectModel;
using System.Windows.Data;

using Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.ObjectDetectionDesignerControl.ShapesModels;

namespace Broker.Ui.Collections;

internal class ObjectDetectionItemCollection : ObservableCollection<ObjectDetectionItemModel>
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ObjectDetectionItemCollection"/> class.
    /// </summary>
    public ObjectDetectionItemCollection() : base()
    {
        Lock = new object();
        BindingOperations.EnableCollectionSynchronization(this, Lock);
    }

    public object Lock { get; }
}
