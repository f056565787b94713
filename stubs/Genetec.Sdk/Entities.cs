// Stand-in for the host SDK (Genetec.Sdk): directory entities as plain objects.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Genetec.Sdk.Entities.CustomFields;
using Genetec.Sdk.Entities.Video;

namespace Genetec.Sdk.Entities
{
    public class Entity
    {
        public Guid Guid { get; init; } = Guid.NewGuid();
        public string Name { get; set; }
        public string Description { get; set; }
        public EntityType EntityType { get; init; }
    }

    public class StreamUsage
    {
        public StreamingType Usage { get; set; }
        public Guid Stream { get; set; }
    }

    public class Camera : Entity
    {
        public Camera() => EntityType = EntityType.Camera;

        public Guid Unit { get; set; }
        public List<StreamUsage> StreamUsages { get; } = new();
        public Dictionary<int, string> PtzPresets { get; } = new();

        /// <summary>Recorded frames (JPEG) by time, read by VideoThumbnailQuery.</summary>
        public SortedDictionary<DateTime, byte[]> RecordedFrames { get; } = new();

        /// <summary>Live frames go to every AudioVideoSourceFilter playing this camera.</summary>
        internal event Action<System.Drawing.Bitmap> LiveFrame;

        public void SendLiveFrame(System.Drawing.Bitmap frame) => LiveFrame?.Invoke(frame);

        public string GetPtzPresetName(int preset) => PtzPresets.TryGetValue(preset, out var name) ? name : null;
    }

    public class VideoUnit : Entity
    {
        public VideoUnit() => EntityType = EntityType.VideoUnit;

        public string IPAddress { get; set; }
        public int CommandPort { get; set; }
        public int SecureCommandPort { get; set; }
        public bool SecureConnection { get; set; }
        public string Manufacturer { get; set; }
        public string Model { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
    }

    public class VideoStream : Entity
    {
        public VideoStream() => EntityType = EntityType.Stream;

        public List<VideoCompression> VideoCompressions { get; } = new();
    }

    public class CustomEntity : Entity
    {
        public CustomEntity() => EntityType = EntityType.CustomEntity;

        public Guid CustomEntityType { get; set; }
        public string Xml { get; set; }
    }

    public enum CustomEntityTypeCapabilities { None }

    public class CustomEntityTypeDescriptor
    {
        public CustomEntityTypeDescriptor(Guid id, string name, CustomEntityTypeCapabilities capabilities, Version version)
        {
            Id = id;
            Name = name;
            Capabilities = capabilities;
            Version = version;
        }

        public Guid Id { get; }
        public string Name { get; }
        public CustomEntityTypeCapabilities Capabilities { get; set; }
        public Version Version { get; set; }
    }

    public class SystemConfiguration : Entity
    {
        private readonly List<CustomEntityTypeDescriptor> _types = new();

        public SystemConfiguration()
        {
            Guid = SdkGuids.SystemConfiguration;
            EntityType = EntityType.SystemConfiguration;
        }

        public static Guid SystemConfigurationGuid => SdkGuids.SystemConfiguration;

        public CustomFieldService CustomFieldService { get; } = new();

        public IReadOnlyList<CustomEntityTypeDescriptor> GetCustomEntityTypeDescriptors()
        {
            lock (_types) return _types.ToList();
        }

        public CustomEntityTypeDescriptor GetCustomEntityTypeDescriptor(Guid id) =>
            GetCustomEntityTypeDescriptors().FirstOrDefault(x => x.Id == id);

        public void AddOrUpdateCustomEntityType(CustomEntityTypeDescriptor descriptor)
        {
            lock (_types)
            {
                _types.RemoveAll(x => x.Id == descriptor.Id);
                _types.Add(descriptor);
            }
        }

        public void RemoveCustomEntityType(Guid id)
        {
            lock (_types) _types.RemoveAll(x => x.Id == id);
        }
    }
}

namespace Genetec.Sdk.Entities.Video
{
    public class VideoCompression
    {
        public int ResolutionX { get; set; }
        public int ResolutionY { get; set; }
    }
}

namespace Genetec.Sdk.Entities.CustomFields
{
    public enum CustomFieldValueType { Text, Integer, Decimal, Boolean, DateTime }

    public class CustomField
    {
        public EntityType EntityType { get; internal set; }
        public string Name { get; internal set; }
        public CustomFieldValueType ValueType { get; internal set; }
        public object DefaultValue { get; internal set; }
    }

    public class CustomFieldBuilder
    {
        private readonly CustomField _field = new();

        public CustomFieldBuilder SetEntityType(EntityType type) { _field.EntityType = type; return this; }
        public CustomFieldBuilder SetName(string name) { _field.Name = name; return this; }
        public CustomFieldBuilder SetValueType(CustomFieldValueType type) { _field.ValueType = type; return this; }
        public CustomFieldBuilder SetDefaultValue(object value) { _field.DefaultValue = value; return this; }
        public CustomField Build() => _field;
    }

    public class CustomFieldService
    {
        internal List<CustomField> Fields { get; } = new();

        public CustomFieldBuilder CreateCustomFieldBuilder() => new();

        public Task AddCustomFieldAsync(CustomField field)
        {
            lock (Fields)
            {
                if (Fields.Any(x => x.Name == field.Name && x.EntityType == field.EntityType))
                    throw new InvalidOperationException($"Custom field {field.Name} exists");
                Fields.Add(field);
            }
            return Task.CompletedTask;
        }
    }
}

namespace Genetec.Sdk.Plugin.Extensions
{
    public static class SystemConfigurationExtensions
    {
        public static Task<IReadOnlyList<CustomField>> GetCustomFieldsAsync(this Entities.SystemConfiguration configuration)
        {
            lock (configuration.CustomFieldService.Fields)
                return Task.FromResult<IReadOnlyList<CustomField>>(configuration.CustomFieldService.Fields.ToList());
        }
    }
}
