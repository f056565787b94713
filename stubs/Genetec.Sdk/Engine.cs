// Stand-in for the host SDK (Genetec.Sdk): an in-memory directory with login, report and request managers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using System.Threading.Tasks;
using Genetec.Sdk.Entities;
using Genetec.Sdk.Queries;
using Genetec.Sdk.Requests;
using Genetec.Sdk.Workflows;

namespace Genetec.Sdk
{
    public enum ApplicationType { Undefined, SecurityDesk, ConfigTool }

    public enum EntityType { Camera, VideoUnit, Stream, CustomEntity, SystemConfiguration, ForensicSearchServerPlugin }

    public enum ReportType { Configuration, VideoThumbnail }

    public enum StreamingType { Live }

    public enum VideoUnitResultType { Success, UnitNotFound }

    public static class SdkGuids
    {
        public static Guid SystemConfiguration { get; } = new("00000000-0000-0000-0000-000000000007");
    }

    public class LoggedOnEventArgs : EventArgs { }

    public class LoggedOffEventArgs : EventArgs { }

    public interface ILoginManager
    {
        bool IsConnected { get; }
        event EventHandler<LoggedOnEventArgs> LoggedOn;
        event EventHandler<LoggedOffEventArgs> LoggedOff;
    }

    public interface IReportManager
    {
        ReportQuery CreateReportQuery(ReportType reportType);
    }

    public interface IRequestManager
    {
        Task<TResponse> SendRequestAsync<TRequest, TResponse>(Guid recipient, TRequest request);
        void AddAsyncRequestHandler<TRequest, TResponse>(Func<TRequest, RequestManagerContext, Task<TResponse>> handler);
        void RemoveAsyncRequestHandler<TRequest, TResponse>(Func<TRequest, RequestManagerContext, Task<TResponse>> handler);
    }

    public interface IEngine
    {
        ILoginManager LoginManager { get; }
        IReportManager ReportManager { get; }
        IRequestManager RequestManager { get; }
        Entity GetEntity(Guid id);
        T GetEntity<T>(Guid id) where T : Entity;
        void DeleteEntity(Guid id);
        CustomEntity CreateCustomEntity(string name, Guid customEntityType);
    }

    /// <summary>Signs in without a server: LogOn/LogOff only flip the state and raise the events.</summary>
    public class LoginManager : ILoginManager
    {
        public bool IsConnected { get; private set; }
        public event EventHandler<LoggedOnEventArgs> LoggedOn;
        public event EventHandler<LoggedOffEventArgs> LoggedOff;

        public void LogOn()
        {
            IsConnected = true;
            LoggedOn?.Invoke(this, new LoggedOnEventArgs());
        }

        public void LogOff()
        {
            IsConnected = false;
            LoggedOff?.Invoke(this, new LoggedOffEventArgs());
        }
    }

    /// <summary>Delivers a request to the handler registered for its request/response type pair.</summary>
    public class RequestManager : IRequestManager
    {
        private readonly Dictionary<(Type, Type), Delegate> _handlers = new();

        /// <summary>
        /// Unlike the SDK, which delivers a request to the recipient entity, the recipient plays no
        /// part in choosing a handler here. The one handler registered for the request/response
        /// type pair gets every request, and the recipient reaches it only through
        /// RequestManagerContext, so a handler has to check it itself.
        /// </summary>
        public Task<TResponse> SendRequestAsync<TRequest, TResponse>(Guid recipient, TRequest request)
        {
            Delegate handler;
            lock (_handlers)
                _handlers.TryGetValue((typeof(TRequest), typeof(TResponse)), out handler);
            if (handler is not Func<TRequest, RequestManagerContext, Task<TResponse>> func)
                throw new InvalidOperationException($"No handler for {typeof(TRequest).Name} at {recipient}");
            return func(request, new RequestManagerContext(recipient));
        }

        public void AddAsyncRequestHandler<TRequest, TResponse>(Func<TRequest, RequestManagerContext, Task<TResponse>> handler)
        {
            lock (_handlers)
                _handlers.Add((typeof(TRequest), typeof(TResponse)), handler);
        }

        public void RemoveAsyncRequestHandler<TRequest, TResponse>(Func<TRequest, RequestManagerContext, Task<TResponse>> handler)
        {
            lock (_handlers)
                if (_handlers.TryGetValue((typeof(TRequest), typeof(TResponse)), out var h) && h == (Delegate)handler)
                    _handlers.Remove((typeof(TRequest), typeof(TResponse)));
        }
    }

    public class Engine : IEngine
    {
        private readonly List<Entity> _entities = new();

        public Engine()
        {
            ReportManager = new ReportManager(this);
            Add(new SystemConfiguration());
        }

        public LoginManager LoginManager { get; } = new();
        public IReportManager ReportManager { get; }
        public IRequestManager RequestManager { get; } = new RequestManager();
        ILoginManager IEngine.LoginManager => LoginManager;

        /// <summary>Puts an entity into the directory (what the server's configuration would hold).</summary>
        public T Add<T>(T entity) where T : Entity
        {
            lock (_entities)
            {
                _entities.RemoveAll(e => e.Guid == entity.Guid);
                _entities.Add(entity);
            }
            return entity;
        }

        internal IReadOnlyList<Entity> Entities
        {
            get { lock (_entities) return _entities.ToList(); }
        }

        public Entity GetEntity(Guid id) => Entities.FirstOrDefault(e => e.Guid == id);

        public T GetEntity<T>(Guid id) where T : Entity => GetEntity(id) as T;

        public void DeleteEntity(Guid id)
        {
            lock (_entities) _entities.RemoveAll(e => e.Guid == id);
        }

        public CustomEntity CreateCustomEntity(string name, Guid customEntityType)
        {
            if (GetEntity<SystemConfiguration>(SdkGuids.SystemConfiguration)?.GetCustomEntityTypeDescriptor(customEntityType) == null)
                throw new InvalidOperationException($"Custom entity type {customEntityType} is not declared");
            return Add(new CustomEntity { Name = name, CustomEntityType = customEntityType });
        }

        /// <summary>Hands out the unit's own login for five minutes (no unit is asked).</summary>
        public Task<RetrieveVideoUnitCredentials> GetTemporaryUnitCredentialsAsync(Guid videoUnitId)
        {
            if (GetEntity(videoUnitId) is not VideoUnit unit)
                return Task.FromResult(new RetrieveVideoUnitCredentials { VideoUnitResult = VideoUnitResultType.UnitNotFound });
            var password = new SecureString();
            foreach (var c in unit.Password ?? string.Empty) password.AppendChar(c);
            return Task.FromResult(new RetrieveVideoUnitCredentials
            {
                VideoUnitResult = VideoUnitResultType.Success,
                ExpiryTime = DateTime.Now.AddMinutes(5),
                Username = unit.Username,
                Password = password
            });
        }
    }
}

namespace Genetec.Sdk.Workflows
{
    public class RequestManagerContext
    {
        public RequestManagerContext(Guid recipient) => Recipient = recipient;

        public Guid Recipient { get; }
    }
}

namespace Genetec.Sdk.Requests
{
    public class RetrieveVideoUnitCredentials
    {
        public VideoUnitResultType VideoUnitResult { get; set; }
        public DateTime ExpiryTime { get; set; }
        public string Username { get; set; }
        public SecureString Password { get; set; }
    }
}
