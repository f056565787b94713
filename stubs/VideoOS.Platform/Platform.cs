// Stand-in for the host SDK (VideoOS.Platform): plug-in definition, environment, items and configuration, written from the plug-ins' calls.
using System.Collections.ObjectModel;
using System.Xml;
using VideoOS.Platform.Admin;
using VideoOS.Platform.Background;
using VideoOS.Platform.Client;
using VideoOS.Platform.Messaging;
using VideoOS.Platform.Search;

namespace VideoOS.Platform;

public enum EnvironmentType { SmartClient, Administration, Service, Standalone }

public enum Mode { ClientLive, ClientPlayback, ClientSetup, ClientOperational }

public enum FolderType { No, SystemDefined, UserDefined }

public enum ItemHierarchy { SystemDefined, UserDefined, Both }

public enum WorkSpaceState { Normal, Setup }

/// <summary>What the host loads from a plug-in: created, then Init, the lists read, Close at exit.</summary>
public abstract class PluginDefinition
{
    public abstract Guid Id { get; }
    public abstract string Name { get; }
    public virtual System.Drawing.Image Icon => null;
    public virtual string Manufacturer => string.Empty;
    public virtual string VersionString => string.Empty;
    public virtual string SharedNodeName => Name;
    public virtual List<ViewItemPlugin> ViewItemPlugins => null;
    public virtual Collection<SettingsPanelPlugin> SettingsPanelPlugins => null;
    public virtual List<ItemNode> ItemNodes => null;
    public virtual ICollection<TabPlugin> TabPlugins => null;
    public virtual List<BackgroundPlugin> BackgroundPlugins => null;
    public virtual List<ViewItemToolbarPlugin> ViewItemToolbarPlugins => null;
    public virtual IEnumerable<SearchAgentPlugin> SearchAgentPlugins => null;
    public virtual IEnumerable<SearchUserControlsPlugin> SearchUserControlsPlugins => null;
    public virtual System.Windows.Forms.UserControl GenerateUserControl() => null;
    public virtual void Init() { }
    public virtual void Close() { }
}

public sealed class ServerId : IEquatable<ServerId>
{
    public ServerId(string serverType, string hostname, int port, Guid id)
    {
        ServerType = serverType;
        Hostname = hostname;
        Port = port;
        Id = id;
    }

    public string ServerType { get; }
    public string Hostname { get; }
    public int Port { get; }
    public Guid Id { get; }

    public bool Equals(ServerId other) => other is not null && Id == other.Id && Hostname == other.Hostname && Port == other.Port;
    public override bool Equals(object obj) => Equals(obj as ServerId);
    public override int GetHashCode() => Id.GetHashCode();
}

/// <summary>Fully qualified id; equal when server, object, kind and folder type agree (== stays reference equality).</summary>
public sealed class FQID : IEquatable<FQID>
{
    public FQID(ServerId serverId, Guid parentId, Guid objectId, FolderType folderType, Guid kind)
    {
        ServerId = serverId;
        ParentId = parentId;
        ObjectId = objectId;
        FolderType = folderType;
        Kind = kind;
    }

    public FQID(string xml)
    {
        var e = new XmlDocument();
        e.LoadXml(xml);
        var r = e.DocumentElement!;
        string A(string n) => r.GetAttribute(n);
        ServerId = new ServerId(A("ServerType"), A("Host"), int.Parse(A("Port")), Guid.Parse(A("ServerId")));
        ParentId = Guid.Parse(A("ParentId"));
        ObjectId = Guid.Parse(A("ObjectId"));
        FolderType = (FolderType)Enum.Parse(typeof(FolderType), A("FolderType"));
        Kind = Guid.Parse(A("Kind"));
    }

    public ServerId ServerId { get; }
    public Guid ParentId { get; }
    public Guid ObjectId { get; }
    public FolderType FolderType { get; }
    public Guid Kind { get; }

    public XmlNode ToXmlNode()
    {
        var doc = new XmlDocument();
        var r = doc.CreateElement("FQID");
        r.SetAttribute("ServerType", ServerId.ServerType);
        r.SetAttribute("Host", ServerId.Hostname);
        r.SetAttribute("Port", ServerId.Port.ToString());
        r.SetAttribute("ServerId", ServerId.Id.ToString());
        r.SetAttribute("ParentId", ParentId.ToString());
        r.SetAttribute("ObjectId", ObjectId.ToString());
        r.SetAttribute("FolderType", FolderType.ToString());
        r.SetAttribute("Kind", Kind.ToString());
        doc.AppendChild(r);
        return r;
    }

    public bool Equals(FQID other) => other is not null && Equals(ServerId, other.ServerId) && ObjectId == other.ObjectId && Kind == other.Kind && FolderType == other.FolderType;
    public override bool Equals(object obj) => Equals(obj as FQID);
    public override int GetHashCode() => ObjectId.GetHashCode() ^ Kind.GetHashCode();
}

public static class Kind
{
    public static readonly Guid Camera = new("5135BA21-F1DC-4321-806A-6CE2017343C0");
    public static readonly Guid Metadata = new("5EBBE87A-3C7D-44B1-8B1A-0D0B3FC3B1C6");
    public static readonly Guid Hardware = new("47A2C4C1-0F8E-4F33-9C0A-2B7DFE4A1E64");
    public static readonly Guid Server = new("1D2B8F2E-9C3C-4B4F-8E1E-6B0E8D7A4C11");
}

/// <summary>A configuration item; the stand-in keeps its related items, children and properties in memory.</summary>
public class Item : IEquatable<Item>
{
    public Item(FQID fqid, string name)
    {
        FQID = fqid;
        Name = name;
    }

    public FQID FQID { get; set; }
    public ServerId ServerId => FQID.ServerId;
    public string Name { get; set; }
    public Dictionary<string, string> Properties { get; } = new();
    public List<Item> Related { get; } = new();
    public List<Item> Children { get; } = new();

    public virtual List<Item> GetRelated() => new(Related);
    public virtual List<Item> GetChildren() => new(Children);

    public bool Equals(Item other) => other is not null && Equals(FQID, other.FQID);
    public override bool Equals(object obj) => Equals(obj as Item);
    public override int GetHashCode() => FQID?.GetHashCode() ?? 0;
}

/// <summary>Holds the items the host knows (added by the example or tests) and the plug-ins' option configurations.</summary>
public sealed class Configuration
{
    private readonly List<Item> _items = new();
    private readonly Dictionary<(Guid, bool), XmlNode> _options = new();

    public static Configuration Instance { get; } = new();

    public void Add(Item item)
    {
        lock (_items) _items.Add(item);
    }

    public List<Item> GetItems()
    {
        lock (_items) return new List<Item>(_items);
    }

    /// <summary>
    /// The hierarchy argument is ignored. The result is every top-level item whose own tree holds
    /// an item of the kind, whatever its folder type. The real call uses hierarchy to choose
    /// system-defined, user-defined or both.
    /// </summary>
    public List<Item> GetItemsByKind(Guid kind, ItemHierarchy hierarchy = ItemHierarchy.SystemDefined) =>
        GetItems().Where(x => All(x).Any(i => i.FQID.Kind == kind)).ToList();

    public Item GetItem(FQID fqid) => GetItems().SelectMany(All).FirstOrDefault(x => x.FQID.Equals(fqid));

    public Item GetItem(Guid objectId, Guid kind) =>
        GetItems().SelectMany(All).FirstOrDefault(x => x.FQID.ObjectId == objectId && x.FQID.Kind == kind);

    public Item GetItem(ServerId serverId, Guid objectId, Guid kind) =>
        GetItems().SelectMany(All).FirstOrDefault(x => x.FQID.ObjectId == objectId && x.FQID.Kind == kind && Equals(x.FQID.ServerId, serverId));

    public void SaveOptionsConfiguration(Guid id, bool isPrivate, XmlNode node)
    {
        // Keeps a deep copy in memory only, keyed by id and the private flag, so nothing survives
        // the process. The real call stores the configuration on the server.
        lock (_options) _options[(id, isPrivate)] = node.CloneNode(true);
    }

    public XmlNode GetOptionsConfiguration(Guid id, bool isPrivate)
    {
        lock (_options) return _options.TryGetValue((id, isPrivate), out var node) ? node.CloneNode(true) : null;
    }

    private static IEnumerable<Item> All(Item item) => new[] { item }.Concat(item.GetChildren().SelectMany(All));
}

/// <summary>The host environment; the example or tests set what the host would.</summary>
public sealed class EnvironmentManager
{
    private readonly List<Registration> _receivers = new();

    public static EnvironmentManager Instance { get; } = new();

    public EnvironmentType EnvironmentType { get; set; } = EnvironmentType.SmartClient;
    public Mode Mode { get; set; } = Mode.ClientLive;
    public Item MasterSite { get; set; }
    public string EnvironmentProduct { get; set; } = string.Empty;

    public object RegisterReceiver(MessageReceiver receiver, MessageIdFilter filter)
    {
        var entry = new Registration(receiver, filter);
        lock (_receivers) _receivers.Add(entry);
        return entry;
    }

    public void UnRegisterReceiver(object token)
    {
        lock (_receivers) _receivers.Remove(token as Registration);
    }

    /// <summary>Hands the message to every receiver registered for its id, in order, and returns their answers.</summary>
    public Collection<object> SendMessage(Message message)
    {
        Registration[] targets;
        lock (_receivers) targets = _receivers.Where(x => x.Filter.MessageId == message.MessageId).ToArray();
        return new Collection<object>(targets.Select(x => x.Receiver(message, null, null)).ToList());
    }

    private sealed record Registration(MessageReceiver Receiver, MessageIdFilter Filter);
}

public sealed class ClientControl
{
    public static ClientControl Instance { get; } = new();
    public WorkSpaceState WorkSpaceState { get; set; } = WorkSpaceState.Normal;
}
