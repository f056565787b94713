// Stand-in for the host SDK (VideoOS.Platform.ConfigurationItems): a device's configuration children (its events) as the server's configuration API holds them.
namespace VideoOS.Platform.ConfigurationItems;

/// <summary>One node of the configuration API: path, display name, properties and child nodes.</summary>
public class ConfigurationItem
{
    public string Path { get; set; }
    public string DisplayName { get; set; }
    public Dictionary<string, string> Properties { get; } = new();
    public List<ConfigurationItem> Children { get; } = new();
}

/// <summary>A server's configuration API: the child nodes it holds for each device (by the device's id).</summary>
public class ConfigurationApiConnection
{
    private static readonly Dictionary<ServerId, ConfigurationApiConnection> Connections = new();
    private readonly Dictionary<string, List<ConfigurationItem>> _children = new(StringComparer.OrdinalIgnoreCase);

    public static ConfigurationApiConnection Get(ServerId serverId)
    {
        lock (Connections)
            return Connections.TryGetValue(serverId, out var connection) ? connection : Connections[serverId] = new ConfigurationApiConnection();
    }

    public void AddChild(string deviceId, ConfigurationItem child)
    {
        lock (_children)
        {
            if (!_children.TryGetValue(deviceId, out var children))
                _children[deviceId] = children = new List<ConfigurationItem>();
            children.Add(child);
        }
    }

    public Task<ConfigurationItem[]> GetChildrenForDeviceAsync(Camera device)
    {
        lock (_children)
            return Task.FromResult(_children.TryGetValue(device.Id, out var children) ? children.ToArray() : Array.Empty<ConfigurationItem>());
    }
}

/// <summary>A hardware device event and its child items; changes to the children reach the server on <see cref="Save"/>.</summary>
public class HardwareDeviceEvent
{
    private readonly ConfigurationItem _item;

    public HardwareDeviceEvent(ConfigurationApiConnection connection, ConfigurationItem item)
    {
        _item = item;
        HardwareDeviceEventChildItems = item.Children.Select(x => new HardwareDeviceEventChildItem(x.DisplayName, x.Properties.TryGetValue("Enabled", out var enabled) && bool.Parse(enabled))).ToList();
    }

    public List<HardwareDeviceEventChildItem> HardwareDeviceEventChildItems { get; }

    public void Save()
    {
        for (var i = 0; i < HardwareDeviceEventChildItems.Count; i++)
            _item.Children[i].Properties["Enabled"] = HardwareDeviceEventChildItems[i].Enabled.ToString();
    }
}

public class HardwareDeviceEventChildItem(string displayName, bool enabled)
{
    public string DisplayName { get; } = displayName;
    public bool Enabled { get; set; } = enabled;
}
