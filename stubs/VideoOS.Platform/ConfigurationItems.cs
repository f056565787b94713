// Stand-in for the host SDK (VideoOS.Platform.ConfigurationItems): cameras and hardware read from the items held by Configuration.
namespace VideoOS.Platform.ConfigurationItems;

public interface IConfigurationChildItem
{
    string Name { get; }
    ServerId ServerId { get; }
    string ParentItemPath { get; }
}

/// <summary>A camera's configuration: its item's name and properties ("Enabled", "Channel"); its parent is the hardware.</summary>
public class Camera : IConfigurationChildItem
{
    public Camera(FQID fqid)
    {
        var item = Configuration.Instance.GetItem(fqid) ?? throw new ArgumentException("Camera not found", nameof(fqid));
        Id = fqid.ObjectId.ToString();
        Name = item.Name;
        ServerId = fqid.ServerId;
        ParentItemPath = $"Hardware[{fqid.ParentId}]";
        Enabled = !item.Properties.TryGetValue("Enabled", out var enabled) || bool.Parse(enabled);
        Channel = item.Properties.TryGetValue("Channel", out var channel) ? int.Parse(channel) : 0;
    }

    public string Id { get; }
    public string Name { get; }
    public ServerId ServerId { get; }
    public string ParentItemPath { get; }
    public bool Enabled { get; }
    public int Channel { get; }
}

/// <summary>
/// A hardware's configuration, from the hardware item (kind Hardware) named by the path "Hardware[id]": properties
/// "Model", "Address", "UserName", "Password"; all others form the driver settings "Settings"/"General".
/// </summary>
public class Hardware
{
    private static readonly string[] Own = ["Model", "Address", "UserName", "Password"];
    private readonly Item _item;

    public Hardware(ServerId serverId, string path)
    {
        var id = Guid.Parse(path.Substring(path.IndexOf('[') + 1).TrimEnd(']'));
        _item = Configuration.Instance.GetItem(serverId, id, Kind.Hardware) ?? throw new ArgumentException("Hardware not found", nameof(path));
        ServerId = serverId;
        Id = id.ToString();
        Name = _item.Name;
        Model = Get("Model");
        Address = Get("Address");
        UserName = Get("UserName");
        var general = new HardwareDriverSettingsChildItem("General",
            _item.Properties.Where(x => !Own.Contains(x.Key)).ToDictionary(x => x.Key, x => x.Value));
        HardwareDriverSettingsFolder = new HardwareDriverSettingsFolder([new HardwareDriverSettings("Settings", [general])]);
    }

    public string Id { get; }
    public string Name { get; }
    public ServerId ServerId { get; }
    public string Model { get; }
    public string Address { get; set; }
    public string UserName { get; }
    public HardwareDriverSettingsFolder HardwareDriverSettingsFolder { get; }

    /// <summary>
    /// Returns a finished task at once, holding the stored password or an empty string when there
    /// is none. The real call is a round trip to the server.
    /// </summary>
    public ServerTask ReadPasswordHardware() => new(new Dictionary<string, string> { ["Password"] = Get("Password") });

    private string Get(string key) => _item.Properties.TryGetValue(key, out var value) ? value : string.Empty;
}

public class HardwareDriverSettingsFolder(List<HardwareDriverSettings> settings)
{
    public List<HardwareDriverSettings> HardwareDriverSettings { get; } = settings;
}

public class HardwareDriverSettings(string displayName, List<HardwareDriverSettingsChildItem> children)
{
    public string DisplayName { get; } = displayName;
    public List<HardwareDriverSettingsChildItem> HardwareDriverSettingsChildItems { get; } = children;
}

public class HardwareDriverSettingsChildItem(string displayName, Dictionary<string, string> properties)
{
    public string DisplayName { get; } = displayName;
    public string[] GetPropertyKeys() => properties.Keys.ToArray();
    public string GetProperty(string key) => properties.TryGetValue(key, out var value) ? value : null;
}

public class ServerTask(Dictionary<string, string> properties)
{
    public string GetProperty(string key) => properties.TryGetValue(key, out var value) ? value : null;
}
