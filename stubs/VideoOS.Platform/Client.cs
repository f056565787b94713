// Stand-in for the host SDK (VideoOS.Platform.Client): view item, settings panel and toolbar plug-in bases, WPF user-control bases, video stand-ins.
using Bitmap = System.Drawing.Bitmap;
using Image = System.Drawing.Image;
using System.Windows.Controls;

namespace VideoOS.Platform.Client;

public abstract class ViewItemPlugin
{
    public abstract Guid Id { get; }
    public abstract string Name { get; }
    public virtual Image Icon => null;
    public abstract ViewItemManager GenerateViewItemManager();
    public virtual void Init() { }
    public virtual void Close() { }
}

/// <summary>Owns one view item's properties; raises <see cref="PropertyChangedEvent"/> after a set or save.</summary>
public class ViewItemManager(string name)
{
    private readonly Dictionary<string, string> _properties = new();

    public event EventHandler PropertyChangedEvent;

    public string Name { get; } = name;

    public string GetProperty(string key) => _properties.TryGetValue(key, out var value) ? value : null;

    public void SetProperty(string key, string value)
    {
        _properties[key] = value;
        PropertyChangedEvent?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Persists nothing in this stub. The properties exist only in this instance's dictionary, and
    /// the call only raises PropertyChangedEvent. The real manager saves them with the view
    /// configuration.
    /// </summary>
    public void SaveProperties() => PropertyChangedEvent?.Invoke(this, EventArgs.Empty);

    public virtual void PropertiesLoaded() { }
    public virtual ViewItemWpfUserControl GenerateViewItemWpfUserControl() => null;
    public virtual PropertiesWpfUserControl GeneratePropertiesWpfUserControl() => null;
}

public class ViewItemWpfUserControl : UserControl
{
    public virtual bool ShowToolbar => true;
    public virtual bool Maximizable => true;
    public virtual bool Selectable => true;
    public virtual void Init() { }
    public virtual void Close() { }
}

public class PropertiesWpfUserControl : UserControl
{
    public virtual void Init() { }
    public virtual void Close() { }
}

/// <summary>A page in the Smart Client settings dialog.</summary>
public abstract class SettingsPanelPlugin
{
    public abstract Guid Id { get; }
    public abstract string Name { get; }
    public abstract UserControl GenerateUserControl();
    public abstract bool TrySaveChanges(out string errorMessage);
    public virtual void Init() { }
    public virtual void Close() { }
}

public abstract class ViewItemToolbarPlugin
{
    public abstract Guid Id { get; }
    public abstract string Name { get; }
    public abstract void Init();
    public abstract void Close();
}

public class ImageDisplayedEventArgs : EventArgs
{
    public System.Windows.Size WindowSize { get; set; }
}

/// <summary>Video viewer; there is no video here, so it connects to nothing and paints nothing.</summary>
public class ImageViewerWpfControl : UserControl
{
    public event EventHandler<ImageDisplayedEventArgs> ImageDisplayed;
    public FQID CameraFQID { get; set; }
    public bool EnableDigitalZoom { get; set; }
    public System.Windows.Size PaintSize => new(ActualWidth, ActualHeight);
    public void Initialize() { }
    /// <summary>
    /// Raises ImageDisplayed only once, synchronously on the caller's thread, with the current
    /// ActualWidth and ActualHeight. Both are zero before WPF has laid the control out. The real
    /// viewer raises the event as it displays images.
    /// </summary>
    public void Connect() => ImageDisplayed?.Invoke(this, new ImageDisplayedEventArgs { WindowSize = PaintSize });
    public void Disconnect() { }
    public void Close() => Disconnect();
}

public delegate void NewBitmapEventHandler(Bitmap bitmap);

/// <summary>Decoded live frames of a camera; frames are handed in through <see cref="Deliver"/> (no video decoder here).</summary>
public class BitmapSource
{
    private static readonly List<BitmapSource> Live = new();

    public event NewBitmapEventHandler NewBitmapEvent;

    public Item Item { get; set; }
    public bool Selected { get; set; }

    public static void Deliver(Item camera, Bitmap bitmap)
    {
        BitmapSource[] targets;
        lock (Live) targets = Live.Where(x => x.Selected && x.Item.Equals(camera)).ToArray();
        foreach (var source in targets)
            source.NewBitmapEvent?.Invoke(new Bitmap(bitmap));
    }

    public void Init() { }

    public void LiveStart()
    {
        lock (Live) Live.Add(this);
    }

    public void LiveStop()
    {
        lock (Live) Live.Remove(this);
    }

    public void Close(bool disposeItem) => LiveStop();
}
