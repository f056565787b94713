// Stand-in for the host SDK (VideoOS.Platform.UI, .UI.Controls): item picker and icon sources.
namespace VideoOS.Platform.UI
{
    public enum SelectionModeOptions { AutoCloseOnSelect, SingleSelect, MultiSelect }

    /// <summary>Item picker dialog; with no desktop here it shows nothing and returns no selection.</summary>
    public class ItemPickerWpfWindow : IDisposable
    {
        public List<Guid> KindsFilter { get; set; } = new();
        public SelectionModeOptions SelectionMode { get; set; }
        public List<Item> Items { get; set; } = new();
        public Func<Item, bool> IsVisibleCallback { get; set; }
        public List<Item> SelectedItems { get; } = new();
        public bool? ShowDialog() => false;
        public void Dispose() { }
    }
}

namespace VideoOS.Platform.UI.Controls
{
    public abstract class VideoOSIconSourceBase { }

    public class VideoOSIconPathSource : VideoOSIconSourceBase
    {
        public bool AutoColor { get; set; }
        public System.Windows.Shapes.Path Path { get; set; }
    }

    public class VideoOSIconBitmapSource : VideoOSIconSourceBase
    {
        public System.Windows.Media.ImageSource BitmapSource { get; set; }
    }
}
