/*
 * Defines the protobuf-net message classes that describe one tracked object. ObjectProfile sits at
 * the root and holds a Classification, timing fields and a list of ObjectPart. Each part carries
 * shapes, an Appearance and a Pose, and Appearance in turn holds features, a pixel box, face
 * landmarks, related parts and facets. Every scalar field keeps a nullable backing value so that
 * presence is tracked apart from the value: getters fall back to the type default,
 * ShouldSerializeX tells protobuf-net whether to write the field, and ResetX makes it absent
 * again. Repeated fields are get-only lists created with their object, and no method here checks
 * ranges, ordering or consistency between fields.
 */
namespace Pb.Metadata
{
  /// <summary>
  /// The ProtoMember numbers below identify each field on the wire; the property names and their
  /// order do not. Properties can be moved around in source freely, but renumbering one makes data
  /// written earlier read into the wrong field.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class ObjectProfile : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Holds fields read from the wire whose numbers this class does not declare. They are carried
    /// along with the object and written back out when it is serialized again. The slot stays null
    /// until protobuf-net needs it.
    /// </summary>
    private global::ProtoBuf.IExtension __pbn__extensionData;
    /// <summary>
    /// Explicit IExtensible implementation through which protobuf-net reaches the extension store.
    /// Passing the field by ref lets the helper create the store on first use when createIfMissing
    /// is true.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
    /// <summary>
    /// Null means the id was never set or was reset; this is how an absent id is told apart from an
    /// explicit 0.
    /// </summary>
    private ulong? __pbn__Id;
    [global::ProtoBuf.ProtoMember(1, Name=@"id")]
    public ulong Id
    {
      // Returns 0 when the id is absent, so this getter cannot tell an unset id from an explicit
      // 0; ShouldSerializeId can.
      get { return __pbn__Id.GetValueOrDefault(); }
      // Any assignment, including 0, marks the field present.
      set { __pbn__Id = value; }
    }
    /// <summary>
    /// protobuf-net finds this by naming convention and calls it to decide whether to write field
    /// 1. Example: new ObjectProfile { Id = 0 } gives true here and writes id = 0, while a fresh
    /// ObjectProfile gives false and writes nothing.
    /// </summary>
    public bool ShouldSerializeId() => __pbn__Id != null;
    /// <summary>
    /// Clears presence: afterwards Id reads 0 and field 1 is left out of the output.
    /// </summary>
    public void ResetId() => __pbn__Id = null;

    /// <summary>
    /// Message-typed fields have no nullable wrapper or ShouldSerialize/Reset pair; a null
    /// reference is what marks them absent. Readers must null-check Classification before using it.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name=@"classification")]
    public Pb.Metadata.Classification Classification { get; set; }

    /// <summary>
    /// Same presence pattern as Id. Nothing here checks that the first-seen time is not later than
    /// the last-seen time.
    /// </summary>
    private ulong? __pbn__TimeFirstSeenMs;
    [global::ProtoBuf.ProtoMember(3, Name=@"time_first_seen_ms")]
    public ulong TimeFirstSeenMs
    {
      get { return __pbn__TimeFirstSeenMs.GetValueOrDefault(); }
      set { __pbn__TimeFirstSeenMs = value; }
    }
    public bool ShouldSerializeTimeFirstSeenMs() => __pbn__TimeFirstSeenMs != null;
    public void ResetTimeFirstSeenMs() => __pbn__TimeFirstSeenMs = null;

    private ulong? __pbn__TimeLastSeenMs;
    [global::ProtoBuf.ProtoMember(4, Name=@"time_last_seen_ms")]
    public ulong TimeLastSeenMs
    {
      get { return __pbn__TimeLastSeenMs.GetValueOrDefault(); }
      set { __pbn__TimeLastSeenMs = value; }
    }
    public bool ShouldSerializeTimeLastSeenMs() => __pbn__TimeLastSeenMs != null;
    public void ResetTimeLastSeenMs() => __pbn__TimeLastSeenMs = null;

    /// <summary>
    /// The list is created once with the object and the property is get-only, so Parts is never
    /// null. Callers add, remove or clear items rather than replacing the list, and protobuf-net
    /// fills it by appending parts in wire order.
    /// </summary>
    private global::System.Collections.Generic.List<Pb.Metadata.ObjectPart> _Parts { get; } = new global::System.Collections.Generic.List<Pb.Metadata.ObjectPart>();
    [global::ProtoBuf.ProtoMember(6, Name=@"parts")]
    public global::System.Collections.Generic.List<Pb.Metadata.ObjectPart> Parts => _Parts;

    /// <summary>
    /// Null marks the string as absent; the getter hides that by returning an empty string.
    /// </summary>
    private string __pbn__GeneratorId;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"generator_id")]
    [global::System.ComponentModel.DefaultValue("")]
    public string GeneratorId
    {
      // Never returns null. Setting "" is not the same as resetting: "" makes
      // ShouldSerializeGeneratorId true so an empty string is written, while null leaves the field
      // out.
      get { return __pbn__GeneratorId ?? ""; }
      set { __pbn__GeneratorId = value; }
    }
    public bool ShouldSerializeGeneratorId() => __pbn__GeneratorId != null;
    public void ResetGeneratorId() => __pbn__GeneratorId = null;

    /// <summary>
    /// Same get-only list pattern as Parts, so an object with no anomalous behaviors has an empty
    /// list, not a null one.
    /// </summary>
    private global::System.Collections.Generic.List<Pb.Metadata.AnomalousBehavior> _AnomalousBehaviors { get; } = new global::System.Collections.Generic.List<Pb.Metadata.AnomalousBehavior>();
    [global::ProtoBuf.ProtoMember(8, Name=@"anomalous_behaviors")]
    public global::System.Collections.Generic.List<Pb.Metadata.AnomalousBehavior> AnomalousBehaviors => _AnomalousBehaviors;

    /// <summary>
    /// Stored independently of the first-seen and last-seen times; no code here derives any of the
    /// three from the others.
    /// </summary>
    private ulong? __pbn__PeriodicProfileTimeMs;
    [global::ProtoBuf.ProtoMember(10, Name=@"periodic_profile_time_ms")]
    public ulong PeriodicProfileTimeMs
    {
      get { return __pbn__PeriodicProfileTimeMs.GetValueOrDefault(); }
      set { __pbn__PeriodicProfileTimeMs = value; }
    }
    public bool ShouldSerializePeriodicProfileTimeMs() => __pbn__PeriodicProfileTimeMs != null;
    public void ResetPeriodicProfileTimeMs() => __pbn__PeriodicProfileTimeMs = null;
  }

  /// <summary>
  /// Wire numbers are declared out of order in this class (1, 3, 7, 6, 4, 5). Only the numbers
  /// matter to protobuf-net, so the fields can be reordered in source but not renumbered.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class Classification : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
    /// <summary>
    /// ObjectClass is a plain uint rather than one of the enums declared below, and no mapping
    /// between it and Superclass or Subclass is enforced here.
    /// </summary>
    private uint? __pbn__ObjectClass;
    [global::ProtoBuf.ProtoMember(1, Name=@"object_class")]
    public uint ObjectClass
    {
      get { return __pbn__ObjectClass.GetValueOrDefault(); }
      set { __pbn__ObjectClass = value; }
    }
    public bool ShouldSerializeObjectClass() => __pbn__ObjectClass != null;
    public void ResetObjectClass() => __pbn__ObjectClass = null;

    /// <summary>
    /// Both confidences are unbounded uints. Any scale or range is agreed between writer and
    /// reader, and each value is stored independently of the class it rates.
    /// </summary>
    private uint? __pbn__SuperclassConfidence;
    [global::ProtoBuf.ProtoMember(3, Name=@"superclass_confidence")]
    public uint SuperclassConfidence
    {
      get { return __pbn__SuperclassConfidence.GetValueOrDefault(); }
      set { __pbn__SuperclassConfidence = value; }
    }
    public bool ShouldSerializeSuperclassConfidence() => __pbn__SuperclassConfidence != null;
    public void ResetSuperclassConfidence() => __pbn__SuperclassConfidence = null;

    private uint? __pbn__SubclassConfidence;
    [global::ProtoBuf.ProtoMember(7, Name=@"subclass_confidence")]
    public uint SubclassConfidence
    {
      get { return __pbn__SubclassConfidence.GetValueOrDefault(); }
      set { __pbn__SubclassConfidence = value; }
    }
    public bool ShouldSerializeSubclassConfidence() => __pbn__SubclassConfidence != null;
    public void ResetSubclassConfidence() => __pbn__SubclassConfidence = null;

    /// <summary>
    /// Class-level facets. Appearance keeps its own FacetCollections list of the same Facet type,
    /// and the two lists are never merged.
    /// </summary>
    private global::System.Collections.Generic.List<Pb.Metadata.Facet> _FacetCollections { get; } = new global::System.Collections.Generic.List<Pb.Metadata.Facet>();
    [global::ProtoBuf.ProtoMember(6, Name=@"facet_collection")]
    public global::System.Collections.Generic.List<Pb.Metadata.Facet> FacetCollections => _FacetCollections;

    /// <summary>
    /// Nullable enum, so an absent superclass can be told apart from one that was set explicitly.
    /// The getter returns the enum's zero value when the field is absent.
    /// </summary>
    private Pb.Metadata.Superclass? __pbn__Superclass;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"superclass")]
    [global::System.ComponentModel.DefaultValue(Pb.Metadata.Superclass.SuperclassUnknown)]
    public Pb.Metadata.Superclass Superclass
    {
      get { return __pbn__Superclass.GetValueOrDefault(); }
      set { __pbn__Superclass = value; }
    }
    public bool ShouldSerializeSuperclass() => __pbn__Superclass != null;
    public void ResetSuperclass() => __pbn__Superclass = null;

    /// <summary>
    /// Stored separately from Superclass; nothing here checks that the two form a consistent pair.
    /// </summary>
    private Pb.Metadata.Subclass? __pbn__Subclass;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"subclass")]
    [global::System.ComponentModel.DefaultValue(Pb.Metadata.Subclass.SubclassUnknown)]
    public Pb.Metadata.Subclass Subclass
    {
      get { return __pbn__Subclass.GetValueOrDefault(); }
      set { __pbn__Subclass = value; }
    }
    public bool ShouldSerializeSubclass() => __pbn__Subclass != null;
    public void ResetSubclass() => __pbn__Subclass = null;
  }

  /// <summary>
  /// A part holds two optional shapes of the same Shape type, PartShape (field 2) and FullShape
  /// (field 4), plus an optional Appearance and Pose. Each of these is absent when its reference is
  /// null.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class ObjectPart : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
    /// <summary>
    /// Same presence pattern as ObjectProfile.Id: the getter reads 0 when the field is unset, and
    /// ShouldSerializePartType tells unset apart from an explicit 0.
    /// </summary>
    private uint? __pbn__PartType;
    [global::ProtoBuf.ProtoMember(1, Name=@"part_type")]
    public uint PartType
    {
      get { return __pbn__PartType.GetValueOrDefault(); }
      set { __pbn__PartType = value; }
    }
    public bool ShouldSerializePartType() => __pbn__PartType != null;
    public void ResetPartType() => __pbn__PartType = null;

    [global::ProtoBuf.ProtoMember(2, Name=@"part_shape")]
    public Pb.Metadata.Shape PartShape { get; set; }

    [global::ProtoBuf.ProtoMember(3, Name=@"appearance")]
    public Pb.Metadata.Appearance Appearance { get; set; }
    [global::ProtoBuf.ProtoMember(4, Name=@"full_shape")]
    public Pb.Metadata.Shape FullShape { get; set; }
    [global::ProtoBuf.ProtoMember(5, Name=@"pose")]
    public Pb.Metadata.Pose Pose { get; set; }
  }

  /// <summary>
  /// Holds a Box and a Polygon as separate optional references. Nothing here stops both, or
  /// neither, from being set, so readers check each one for null.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class Shape : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
    [global::ProtoBuf.ProtoMember(1, Name=@"box")]
    public Pb.Metadata.Box Box { get; set; }

    [global::ProtoBuf.ProtoMember(2, Name=@"polygon")]
    public Pb.Metadata.Polygon Polygon { get; set; }

  }

  /// <summary>
  /// Float-valued rectangle given by a top-left Point plus a width and height. The far corner is
  /// not stored; a reader that needs it adds the values, so TopLeft (10, 20) with Width 5 and
  /// Height 4 gives (15, 24).
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class Box : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
    /// <summary>
    /// Width and height use field numbers 2 and 3 because TopLeft, declared last in this class, is
    /// field 1.
    /// </summary>
    private float? __pbn__Width;
    [global::ProtoBuf.ProtoMember(2, Name=@"width")]
    public float Width
    {
      get { return __pbn__Width.GetValueOrDefault(); }
      set { __pbn__Width = value; }
    }
    public bool ShouldSerializeWidth() => __pbn__Width != null;
    public void ResetWidth() => __pbn__Width = null;

    private float? __pbn__Height;
    [global::ProtoBuf.ProtoMember(3, Name=@"height")]
    public float Height
    {
      get { return __pbn__Height.GetValueOrDefault(); }
      set { __pbn__Height = value; }
    }
    public bool ShouldSerializeHeight() => __pbn__Height != null;
    public void ResetHeight() => __pbn__Height = null;

    /// <summary>
    /// A null TopLeft leaves the box without an origin even when Width and Height are present.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name=@"top_left")]
    public Pb.Metadata.Point TopLeft { get; set; }

  }

  /// <summary>
  /// Points keep the order in which they were added or read, because a repeated field is written
  /// and read in list order. No minimum count or closing point is required here.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class Polygon : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
    private global::System.Collections.Generic.List<Pb.Metadata.Point> _Points { get; } = new global::System.Collections.Generic.List<Pb.Metadata.Point>();
    [global::ProtoBuf.ProtoMember(1, Name=@"point")]
    public global::System.Collections.Generic.List<Pb.Metadata.Point> Points => _Points;

  }

  /// <summary>
  /// X and Y carry separate presence flags, so a point can have one coordinate present and the
  /// other absent. Both getters still return 0f when their coordinate is absent.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class Point : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
    private float? __pbn__X;
    [global::ProtoBuf.ProtoMember(1, Name=@"x")]
    public float X
    {
      get { return __pbn__X.GetValueOrDefault(); }
      set { __pbn__X = value; }
    }
    public bool ShouldSerializeX() => __pbn__X != null;
    public void ResetX() => __pbn__X = null;

    private float? __pbn__Y;
    [global::ProtoBuf.ProtoMember(2, Name=@"y")]
    public float Y
    {
      get { return __pbn__Y.GetValueOrDefault(); }
      set { __pbn__Y = value; }
    }
    public bool ShouldSerializeY() => __pbn__Y != null;
    public void ResetY() => __pbn__Y = null;

  }

  /// <summary>
  /// Same width and height pair as Box, but numbered 1 and 2 because Size has no top-left field. A
  /// Size and a Box therefore do not share a wire layout.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class Size : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
    private float? __pbn__Width;
    [global::ProtoBuf.ProtoMember(1, Name=@"width")]
    public float Width
    {
      get { return __pbn__Width.GetValueOrDefault(); }
      set { __pbn__Width = value; }
    }
    public bool ShouldSerializeWidth() => __pbn__Width != null;
    public void ResetWidth() => __pbn__Width = null;

    private float? __pbn__Height;
    [global::ProtoBuf.ProtoMember(2, Name=@"height")]
    public float Height
    {
      get { return __pbn__Height.GetValueOrDefault(); }
      set { __pbn__Height = value; }
    }
    public bool ShouldSerializeHeight() => __pbn__Height != null;
    public void ResetHeight() => __pbn__Height = null;

  }

  /// <summary>
  /// Collects the per-part image data: references to the image and its mask, the image dimensions,
  /// features, a pixel box, face landmarks, related parts, facets, timestamps, confidence and
  /// quality.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class Appearance : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
    /// <summary>
    /// Image and SegmentationMask are DataRef references rather than raw bytes, and each is null
    /// when absent.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name=@"image")]
    public Pb.Metadata.DataRef Image { get; set; }

    private uint? __pbn__ImageWidth;
    [global::ProtoBuf.ProtoMember(2, Name=@"image_width")]
    public uint ImageWidth
    {
      get { return __pbn__ImageWidth.GetValueOrDefault(); }
      set { __pbn__ImageWidth = value; }
    }
    public bool ShouldSerializeImageWidth() => __pbn__ImageWidth != null;
    public void ResetImageWidth() => __pbn__ImageWidth = null;

    private uint? __pbn__ImageHeight;
    [global::ProtoBuf.ProtoMember(3, Name=@"image_height")]
    public uint ImageHeight
    {
      get { return __pbn__ImageHeight.GetValueOrDefault(); }
      set { __pbn__ImageHeight = value; }
    }
    public bool ShouldSerializeImageHeight() => __pbn__ImageHeight != null;
    public void ResetImageHeight() => __pbn__ImageHeight = null;

    /// <summary>
    /// Stored independently of ImageWidth and ImageHeight; nothing here checks it against them or
    /// derives one value from another.
    /// </summary>
    private uint? __pbn__ImageStride;
    [global::ProtoBuf.ProtoMember(4, Name=@"image_stride")]
    public uint ImageStride
    {
      get { return __pbn__ImageStride.GetValueOrDefault(); }
      set { __pbn__ImageStride = value; }
    }
    public bool ShouldSerializeImageStride() => __pbn__ImageStride != null;
    public void ResetImageStride() => __pbn__ImageStride = null;

    [global::ProtoBuf.ProtoMember(5, Name=@"segmentation_mask")]
    public Pb.Metadata.DataRef SegmentationMask { get; set; }

    private global::System.Collections.Generic.List<Pb.Metadata.Feature> _FeatureCollections { get; } = new global::System.Collections.Generic.List<Pb.Metadata.Feature>();
    [global::ProtoBuf.ProtoMember(6, Name=@"feature_collection")]
    public global::System.Collections.Generic.List<Pb.Metadata.Feature> FeatureCollections => _FeatureCollections;

    /// <summary>
    /// A bare float; its units and range are not fixed by this code.
    /// </summary>
    private float? __pbn__Orientation;
    [global::ProtoBuf.ProtoMember(7, Name=@"orientation")]
    public float Orientation
    {
      get { return __pbn__Orientation.GetValueOrDefault(); }
      set { __pbn__Orientation = value; }
    }
    public bool ShouldSerializeOrientation() => __pbn__Orientation != null;
    public void ResetOrientation() => __pbn__Orientation = null;

    /// <summary>
    /// Two timestamps coexist, TimeStampMicroseconds (field 8) and TimeStampMs (field 14). Each has
    /// its own presence flag and neither is computed from the other, so a message may carry either,
    /// both or none.
    /// </summary>
    private ulong? __pbn__TimeStampMicroseconds;
    [global::ProtoBuf.ProtoMember(8, Name=@"time_stamp_microseconds")]
    public ulong TimeStampMicroseconds
    {
      get { return __pbn__TimeStampMicroseconds.GetValueOrDefault(); }
      set { __pbn__TimeStampMicroseconds = value; }
    }
    public bool ShouldSerializeTimeStampMicroseconds() => __pbn__TimeStampMicroseconds != null;
    public void ResetTimeStampMicroseconds() => __pbn__TimeStampMicroseconds = null;

    /// <summary>
    /// Integer pixel box, unlike the float Box used by Shape.
    /// </summary>
    [global::ProtoBuf.ProtoMember(9, Name=@"part_box")]
    public Pb.Metadata.PixelBox PartBox { get; set; }

    /// <summary>
    /// Confidence and Quality (field 15) are separate uints with no range check here.
    /// </summary>
    private uint? __pbn__Confidence;
    [global::ProtoBuf.ProtoMember(10, Name=@"confidence")]
    public uint Confidence
    {
      get { return __pbn__Confidence.GetValueOrDefault(); }
      set { __pbn__Confidence = value; }
    }
    public bool ShouldSerializeConfidence() => __pbn__Confidence != null;
    public void ResetConfidence() => __pbn__Confidence = null;

    /// <summary>
    /// Null when the appearance carries no landmarks.
    /// </summary>
    [global::ProtoBuf.ProtoMember(11, Name=@"face_landmarks")]
    public Pb.Metadata.FaceLandmarks FaceLandmarks { get; set; }

    /// <summary>
    /// Each entry names another part only by its type and pixel box; no entry refers back to an
    /// ObjectPart instance.
    /// </summary>
    private global::System.Collections.Generic.List<Pb.Metadata.RelatedPart> _RelatedParts { get; } = new global::System.Collections.Generic.List<Pb.Metadata.RelatedPart>();
    [global::ProtoBuf.ProtoMember(12, Name=@"related_parts")]
    public global::System.Collections.Generic.List<Pb.Metadata.RelatedPart> RelatedParts => _RelatedParts;

    private global::System.Collections.Generic.List<Pb.Metadata.Facet> _FacetCollections { get; } = new global::System.Collections.Generic.List<Pb.Metadata.Facet>();
    [global::ProtoBuf.ProtoMember(13, Name=@"facet_collection")]
    public global::System.Collections.Generic.List<Pb.Metadata.Facet> FacetCollections => _FacetCollections;

    /// <summary>
    /// Read together with TimeStampMicroseconds: this field is independent of it, and nothing
    /// converts between the two.
    /// </summary>
    private ulong? __pbn__TimeStampMs;
    [global::ProtoBuf.ProtoMember(14, Name=@"time_stamp_ms")]
    public ulong TimeStampMs
    {
      get { return __pbn__TimeStampMs.GetValueOrDefault(); }
      set { __pbn__TimeStampMs = value; }
    }
    public bool ShouldSerializeTimeStampMs() => __pbn__TimeStampMs != null;
    public void ResetTimeStampMs() => __pbn__TimeStampMs = null;

    private uint? __pbn__Quality;
    [global::ProtoBuf.ProtoMember(15, Name=@"quality")]
    public uint Quality
    {
      get { return __pbn__Quality.GetValueOrDefault(); }
      set { __pbn__Quality = value; }
    }
    public bool ShouldSerializeQuality() => __pbn__Quality != null;
    public void ResetQuality() => __pbn__Quality = null;

  }

  /// <summary>
  /// Wraps a DataRef payload with its descriptive fields. Version and MajorVersion are stored
  /// independently, and nothing here compares them.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class Feature : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
    private uint? __pbn__Version;
    [global::ProtoBuf.ProtoMember(1, Name=@"version")]
    public uint Version
    {
      get { return __pbn__Version.GetValueOrDefault(); }
      set { __pbn__Version = value; }
    }
    public bool ShouldSerializeVersion() => __pbn__Version != null;
    public void ResetVersion() => __pbn__Version = null;

    [global::ProtoBuf.ProtoMember(2, Name=@"data")]
    public Pb.Metadata.DataRef Data { get; set; }

    private uint? __pbn__MajorVersion;
    [global::ProtoBuf.ProtoMember(3, Name=@"major_version")]
    public uint MajorVersion
    {
      get { return __pbn__MajorVersion.GetValueOrDefault(); }
      set { __pbn__MajorVersion = value; }
    }
    public bool ShouldSerializeMajorVersion() => __pbn__MajorVersion != null;
    public void ResetMajorVersion() => __pbn__MajorVersion = null;

    /// <summary>
    /// Follows the same rule as ObjectProfile.GeneratorId: "" is written as present, while null is
    /// left out.
    /// </summary>
    private string __pbn__Family;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"family")]
    [global::System.ComponentModel.DefaultValue("")]
    public string Family
    {
      get { return __pbn__Family ?? ""; }
      set { __pbn__Family = value; }
    }
    public bool ShouldSerializeFamily() => __pbn__Family != null;
    public void ResetFamily() => __pbn__Family = null;

    /// <summary>
    /// An absent Type reads as the enum's zero value; ShouldSerializeType tells absence apart from
    /// an explicit value.
    /// </summary>
    private Pb.Metadata.ExtractionType? __pbn__Type;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"type")]
    [global::System.ComponentModel.DefaultValue(Pb.Metadata.ExtractionType.ExtractionTypeUnknown)]
    public Pb.Metadata.ExtractionType Type
    {
      get { return __pbn__Type.GetValueOrDefault(); }
      set { __pbn__Type = value; }
    }
    public bool ShouldSerializeType() => __pbn__Type != null;
    public void ResetType() => __pbn__Type = null;
  }

  /// <summary>
  /// Unsigned counterpart of Box: a top-left PixelPoint (field 1) with width and height (fields 2
  /// and 3). Coordinates and sizes cannot be negative; TopLeft (10, 20) with Width 5 and Height 4
  /// reaches (15, 24).
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class PixelBox : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
    private uint? __pbn__Width;
    [global::ProtoBuf.ProtoMember(2, Name=@"width")]
    public uint Width
    {
      get { return __pbn__Width.GetValueOrDefault(); }
      set { __pbn__Width = value; }
    }
    public bool ShouldSerializeWidth() => __pbn__Width != null;
    public void ResetWidth() => __pbn__Width = null;

    private uint? __pbn__Height;
    [global::ProtoBuf.ProtoMember(3, Name=@"height")]
    public uint Height
    {
      get { return __pbn__Height.GetValueOrDefault(); }
      set { __pbn__Height = value; }
    }
    public bool ShouldSerializeHeight() => __pbn__Height != null;
    public void ResetHeight() => __pbn__Height = null;

    [global::ProtoBuf.ProtoMember(1, Name=@"top_left")]
    public Pb.Metadata.PixelPoint TopLeft { get; set; }

  }

  /// <summary>
  /// Unsigned pixel coordinates, each axis with its own presence flag.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class PixelPoint : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
    private uint? __pbn__X;
    [global::ProtoBuf.ProtoMember(1, Name=@"x")]
    public uint X
    {
      get { return __pbn__X.GetValueOrDefault(); }
      set { __pbn__X = value; }
    }
    public bool ShouldSerializeX() => __pbn__X != null;
    public void ResetX() => __pbn__X = null;

    private uint? __pbn__Y;
    [global::ProtoBuf.ProtoMember(2, Name=@"y")]
    public uint Y
    {
      get { return __pbn__Y.GetValueOrDefault(); }
      set { __pbn__Y = value; }
    }
    public bool ShouldSerializeY() => __pbn__Y != null;
    public void ResetY() => __pbn__Y = null;

  }

  /// <summary>
  /// PartType is the same kind of uint as ObjectPart.PartType, and the PixelBox reference may be
  /// null.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class RelatedPart : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
    private uint? __pbn__PartType;
    [global::ProtoBuf.ProtoMember(1, Name=@"part_type")]
    public uint PartType
    {
      get { return __pbn__PartType.GetValueOrDefault(); }
      set { __pbn__PartType = value; }
    }
    public bool ShouldSerializePartType() => __pbn__PartType != null;
    public void ResetPartType() => __pbn__PartType = null;

    [global::ProtoBuf.ProtoMember(2, Name=@"pixel_box")]
    public Pb.Metadata.PixelBox PixelBox { get; set; }

  }

  /// <summary>
  /// Holds any number of landmarks. Nothing here enforces a count of 68, unique Index values or
  /// ordering by Index, so list position and Index are independent.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class FaceLandmarks : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
    private global::System.Collections.Generic.List<Pb.Metadata.MultiPie68Landmark> _MultiPie68Landmarks { get; } = new global::System.Collections.Generic.List<Pb.Metadata.MultiPie68Landmark>();
    [global::ProtoBuf.ProtoMember(1, Name=@"multi_pie_68_landmarks")]
    public global::System.Collections.Generic.List<Pb.Metadata.MultiPie68Landmark> MultiPie68Landmarks => _MultiPie68Landmarks;

  }

  [global::ProtoBuf.ProtoContract()]
  public class MultiPie68Landmark : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
    /// <summary>
    /// Index is the only link between a landmark and its slot. Entries are read in wire order, so
    /// list position need not match Index.
    /// </summary>
    private uint? __pbn__Index;
    [global::ProtoBuf.ProtoMember(1, Name=@"index")]
    public uint Index
    {
      get { return __pbn__Index.GetValueOrDefault(); }
      set { __pbn__Index = value; }
    }
    public bool ShouldSerializeIndex() => __pbn__Index != null;
    public void ResetIndex() => __pbn__Index = null;

    /// <summary>
    /// A null Landmark means an index was sent without a point.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name=@"landmark")]
    public Pb.Metadata.PixelPoint Landmark { get; set; }

  }

  /// <summary>
  /// Pitch, roll and yaw are independent floats, each with its own presence flag, and their units
  /// are not fixed here. A Pose with all three absent reads as 0, 0, 0, the same as an explicit
  /// zero pose, unless the ShouldSerialize methods are checked.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class Pose : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
    private float? __pbn__Pitch;
    [global::ProtoBuf.ProtoMember(1, Name=@"pitch")]
    public float Pitch
    {
      get { return __pbn__Pitch.GetValueOrDefault(); }
      set { __pbn__Pitch = value; }
    }
    public bool ShouldSerializePitch() => __pbn__Pitch != null;
    public void ResetPitch() => __pbn__Pitch = null;

    private float? __pbn__Roll;
    [global::ProtoBuf.ProtoMember(2, Name=@"roll")]
    public float Roll
    {
      get { return __pbn__Roll.GetValueOrDefault(); }
      set { __pbn__Roll = value; }
    }
    public bool ShouldSerializeRoll() => __pbn__Roll != null;
    public void ResetRoll() => __pbn__Roll = null;

    private float? __pbn__Yaw;
    [global::ProtoBuf.ProtoMember(3, Name=@"yaw")]
    public float Yaw
    {
      get { return __pbn__Yaw.GetValueOrDefault(); }
      set { __pbn__Yaw = value; }
    }
    public bool ShouldSerializeYaw() => __pbn__Yaw != null;
    public void ResetYaw() => __pbn__Yaw = null;

  }
}
