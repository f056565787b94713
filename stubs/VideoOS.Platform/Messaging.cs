// Stand-in for the host SDK (VideoOS.Platform.Messaging): messages reach the receivers and filters registered for their id.
namespace VideoOS.Platform.Messaging;

public delegate object MessageReceiver(Message message, FQID destination, FQID sender);

public class Message
{
    public Message(string messageId) : this(messageId, null) { }

    public Message(string messageId, object data)
    {
        MessageId = messageId;
        Data = data;
    }

    public string MessageId { get; }
    public object Data { get; set; }
}

public class MessageIdFilter(string messageId)
{
    public string MessageId { get; } = messageId;
}

public class CommunicationIdFilter(string messageId)
{
    public string MessageId { get; } = messageId;
}

public static class MessageId
{
    public static class System
    {
        public const string ApplicationLoggedOnIndication = "System.ApplicationLoggedOnIndication";
        public const string ApplicationLoggedOffIndication = "System.ApplicationLoggedOffIndication";
        public const string SystemConfigurationChangedIndication = "System.SystemConfigurationChangedIndication";
    }

    public static class SmartClient
    {
        public const string SmartClientMessageCommand = "SmartClient.SmartClientMessageCommand";
        public const string SmartClientMessageButtonClickedIndication = "SmartClient.SmartClientMessageButtonClickedIndication";
        public const string WorkSpaceStateChangedIndication = "SmartClient.WorkSpaceStateChangedIndication";
        public const string ShownWorkSpaceChangedIndication = "SmartClient.ShownWorkSpaceChangedIndication";
    }
}

public class ItemState
{
    public FQID FQID { get; set; }
    public string State { get; set; }
}

public enum SmartClientMessageDataType { Info, Warning, Error }

public class SmartClientMessageData
{
    public string MessageId { get; set; }
    public string Message { get; set; }
    public SmartClientMessageDataType MessageType { get; set; }
    public bool IsClosable { get; set; }
    public string ButtonText { get; set; }
}

/// <summary>One communication channel per server, started and stopped by the plug-ins.</summary>
public static class MessageCommunicationManager
{
    private static readonly Dictionary<ServerId, MessageCommunication> Channels = new();

    /// <summary>
    /// Connects at once on the caller's thread, so IsConnected is true right after the call. A
    /// handler added to ConnectionStateChangedEvent after Start has already missed it. The real
    /// manager connects to the event server in the background.
    /// </summary>
    public static void Start(ServerId serverId)
    {
        var channel = Get(serverId);
        channel.Connect();
    }

    public static void Stop(ServerId serverId)
    {
        lock (Channels)
        {
            if (!Channels.TryGetValue(serverId, out var channel)) return;
            Channels.Remove(serverId);
            channel.Disconnect();
        }
    }

    public static MessageCommunication Get(ServerId serverId)
    {
        lock (Channels)
        {
            if (!Channels.TryGetValue(serverId, out var channel))
                Channels[serverId] = channel = new MessageCommunication();
            return channel;
        }
    }
}

/// <summary>
/// Delivers transmitted messages to the filters registered for their id. Standing in for the event server, it
/// answers "MessageCommunication.ProvideCurrentStateRequest" with the <see cref="ItemStates"/> it holds.
/// </summary>
public class MessageCommunication
{
    private const string CurrentStateRequest = "MessageCommunication.ProvideCurrentStateRequest";
    private const string CurrentStateResponse = "MessageCommunication.ProvideCurrentStateResponse";
    private readonly List<Registration> _filters = new();

    public event EventHandler ConnectionStateChangedEvent;

    public bool IsConnected { get; private set; }

    public List<ItemState> ItemStates { get; } = new();

    public object RegisterCommunicationFilter(MessageReceiver receiver, CommunicationIdFilter filter)
    {
        var entry = new Registration(receiver, filter);
        lock (_filters) _filters.Add(entry);
        return entry;
    }

    public void UnRegisterCommunicationFilter(object token)
    {
        lock (_filters) _filters.Remove(token as Registration);
    }

    /// <summary>
    /// Delivery is synchronous on the caller's thread and reaches only filters registered on this
    /// in-process channel. Destination and destinationEndpoint do not narrow it, so every filter
    /// with a matching id gets the message. The real channel routes messages through the event
    /// server.
    /// </summary>
    public void TransmitMessage(Message message, FQID destination, FQID destinationEndpoint, FQID sender)
    {
        if (!IsConnected) throw new InvalidOperationException("Not connected");

        if (message.MessageId == CurrentStateRequest)
        {
            List<ItemState> states;
            lock (ItemStates) states = new List<ItemState>(ItemStates);
            message = new Message(CurrentStateResponse, states);
        }

        Registration[] targets;
        lock (_filters) targets = _filters.Where(x => x.Filter.MessageId == message.MessageId).ToArray();
        foreach (var target in targets)
            target.Receiver(message, destination, sender);
    }

    internal void Connect()
    {
        if (IsConnected) return;
        IsConnected = true;
        ConnectionStateChangedEvent?.Invoke(this, EventArgs.Empty);
    }

    internal void Disconnect()
    {
        IsConnected = false;
        ConnectionStateChangedEvent?.Invoke(this, EventArgs.Empty);
    }

    private sealed record Registration(MessageReceiver Receiver, CommunicationIdFilter Filter);
}
