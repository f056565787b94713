/*
 * Protobuf-net message describing one facet, which is an attribute value such as a colour, gender
 * or vehicle type. It carries three independent optional scalars: the generator (field 1), a
 * scaled confidence (field 2) and a version (field 3). It also carries a protobuf oneof over
 * fields 11 to 25, so at most one attribute is present at a time. Each scalar has a nullable
 * backing field. The fifteen oneof members instead share a single DiscriminatedUnion32, and
 * writing any one of them replaces whichever was held before. Every property's ShouldSerialize
 * method tells protobuf-net whether to write it. Reset returns the field to the unset state.
 */
using ProtoBuf;
using System;
using System.Threading.Channels;

namespace Pb.Metadata
{
    [global::ProtoBuf.ProtoContract()]
    public class Facet : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Lazily created store for wire fields this class does not declare. protobuf-net fills it
        /// on read and writes it back on write, so newer senders' data survives a pass through this
        /// class.
        /// </summary>
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Null marks field 1 as absent, which is different from an explicit FacetGeneratorUnknown.
        /// Only a non-null value makes ShouldSerializeFacetGenerator return true, so only an
        /// assigned value is written.
        /// </summary>
        private global::System.Nullable<global::Pb.Metadata.FacetGenerator> __pbn__FacetGenerator;
        [global::ProtoBuf.ProtoMember(1, Name = @"facet_generator")]
        [global::System.ComponentModel.DefaultValue(global::Pb.Metadata.FacetGenerator.FacetGeneratorUnknown)]
        public global::Pb.Metadata.FacetGenerator FacetGenerator
        {
            get => __pbn__FacetGenerator ?? global::Pb.Metadata.FacetGenerator.FacetGeneratorUnknown;
            set => __pbn__FacetGenerator = value;
        }
        public bool ShouldSerializeFacetGenerator() => __pbn__FacetGenerator != null;
        public void ResetFacetGenerator() => __pbn__FacetGenerator = null;

        /// <summary>
        /// Unset reads as 0 and is not serialized. Assigning 0 sets the backing field, so that 0 is
        /// then written.
        /// </summary>
        private global::System.Nullable<uint> __pbn__ScaledConfidence1m;
        [global::ProtoBuf.ProtoMember(2, Name = @"scaled_confidence_1m")]
        public uint ScaledConfidence1m
        {
            get => __pbn__ScaledConfidence1m ?? default(uint);
            set => __pbn__ScaledConfidence1m = value;
        }
        public bool ShouldSerializeScaledConfidence1m() => __pbn__ScaledConfidence1m != null;
        public void ResetScaledConfidence1m() => __pbn__ScaledConfidence1m = null;

        /// <summary>
        /// Same nullable pattern as field 2. A reader cannot tell an absent version from a version
        /// of 0 through the getter, only through ShouldSerializeVersion.
        /// </summary>
        private global::System.Nullable<uint> __pbn__Version;
        [global::ProtoBuf.ProtoMember(3, Name = @"version")]
        public uint Version
        {
            get => __pbn__Version ?? default(uint);
            set => __pbn__Version = value;
        }
        public bool ShouldSerializeVersion() => __pbn__Version != null;
        public void ResetVersion() => __pbn__Version = null;

        /// <summary>
        /// Single shared slot for the oneof members 11 to 25. It stores the field number of the
        /// member last set, plus that member's enum value as an int. The default struct holds no
        /// member, so every oneof getter returns its Unknown value.
        /// </summary>
        private global::ProtoBuf.DiscriminatedUnion32 __pbn__facet;
        /// <summary>
        /// Field numbers 11 to 25 are the discriminators checked by Is(n). Renumbering a member
        /// changes both the wire tag and the union test, which breaks reading data that was already
        /// encoded.
        /// </summary>
        [global::ProtoBuf.ProtoMember(11, Name = @"gender")]
        [global::System.ComponentModel.DefaultValue(global::Pb.Metadata.Gender.GenderUnknown)]
        public global::Pb.Metadata.Gender Gender
        {
            // A value is returned only when the union currently holds field 11. Example: after
            // HairColor is set, the discriminator is 13, so Gender reads GenderUnknown even though
            // an int is stored.
            get => __pbn__facet.Is(11) ? ((global::Pb.Metadata.Gender)__pbn__facet.Int32) : global::Pb.Metadata.Gender.GenderUnknown;
            // Replaces the whole union with discriminator 11. Any other facet attribute set
            // earlier, for example VehicleType, is discarded and its ShouldSerialize turns false.
            set => __pbn__facet = new global::ProtoBuf.DiscriminatedUnion32(11, (int)value);
        }
        /// <summary>
        /// True only while Gender is the active member. This keeps protobuf-net from writing more
        /// than one member of the oneof.
        /// </summary>
        public bool ShouldSerializeGender() => __pbn__facet.Is(11);
        /// <summary>
        /// Clears the union only if field 11 is the active member. If another member such as
        /// AgeType is held, this call leaves it untouched.
        /// </summary>
        public void ResetGender() => global::ProtoBuf.DiscriminatedUnion32.Reset(ref __pbn__facet, 11);

        /// <summary>
        /// Same union pattern with discriminator 12. Setting AgeType after Gender makes Gender read
        /// GenderUnknown.
        /// </summary>
        [global::ProtoBuf.ProtoMember(12, Name = @"age_type")]
        [global::System.ComponentModel.DefaultValue(global::Pb.Metadata.AgeType.AgeTypeUnknown)]
        public global::Pb.Metadata.AgeType AgeType
        {
            get => __pbn__facet.Is(12) ? ((global::Pb.Metadata.AgeType)__pbn__facet.Int32) : global::Pb.Metadata.AgeType.AgeTypeUnknown;
            set => __pbn__facet = new global::ProtoBuf.DiscriminatedUnion32(12, (int)value);
        }
        public bool ShouldSerializeAgeType() => __pbn__facet.Is(12);
        public void ResetAgeType() => global::ProtoBuf.DiscriminatedUnion32.Reset(ref __pbn__facet, 12);

        /// <summary>
        /// Color is used by several members: 13, 16, 19, 21 and 23. Because they share one union,
        /// setting HairColor and then FootwearColor leaves only FootwearColor readable.
        /// </summary>
        [global::ProtoBuf.ProtoMember(13, Name = @"hair_color")]
        [global::System.ComponentModel.DefaultValue(global::Pb.Metadata.Color.ColorUnknown)]
        public global::Pb.Metadata.Color HairColor
        {
            get => __pbn__facet.Is(13) ? ((global::Pb.Metadata.Color)__pbn__facet.Int32) : global::Pb.Metadata.Color.ColorUnknown;
            // The enum is stored through an int cast. A value outside the declared enum members is
            // kept as is and cast back unchanged by the getter.
            set => __pbn__facet = new global::ProtoBuf.DiscriminatedUnion32(13, (int)value);
        }
        public bool ShouldSerializeHairColor() => __pbn__facet.Is(13);
        public void ResetHairColor() => global::ProtoBuf.DiscriminatedUnion32.Reset(ref __pbn__facet, 13);

        [global::ProtoBuf.ProtoMember(14, Name = @"hair_length_type")]
        [global::System.ComponentModel.DefaultValue(global::Pb.Metadata.HairLengthType.HairLengthTypeUnknown)]
        public global::Pb.Metadata.HairLengthType HairLengthType
        {
            get => __pbn__facet.Is(14) ? ((global::Pb.Metadata.HairLengthType)__pbn__facet.Int32) : global::Pb.Metadata.HairLengthType.HairLengthTypeUnknown;
            set => __pbn__facet = new global::ProtoBuf.DiscriminatedUnion32(14, (int)value);
        }
        public bool ShouldSerializeHairLengthType() => __pbn__facet.Is(14);
        public void ResetHairLengthType() => global::ProtoBuf.DiscriminatedUnion32.Reset(ref __pbn__facet, 14);

        /// <summary>
        /// Members 15 to 20 describe upper- and lower-body clothing but are still mutually
        /// exclusive, so a facet carries only one of them.
        /// </summary>
        [global::ProtoBuf.ProtoMember(15, Name = @"clothes_upper_body")]
        [global::System.ComponentModel.DefaultValue(global::Pb.Metadata.ClothesUpperBody.ClothesUpperBodyUnknown)]
        public global::Pb.Metadata.ClothesUpperBody ClothesUpperBody
        {
            get => __pbn__facet.Is(15) ? ((global::Pb.Metadata.ClothesUpperBody)__pbn__facet.Int32) : global::Pb.Metadata.ClothesUpperBody.ClothesUpperBodyUnknown;
            set => __pbn__facet = new global::ProtoBuf.DiscriminatedUnion32(15, (int)value);
        }
        public bool ShouldSerializeClothesUpperBody() => __pbn__facet.Is(15);
        public void ResetClothesUpperBody() => global::ProtoBuf.DiscriminatedUnion32.Reset(ref __pbn__facet, 15);

        /// <summary>
        /// Discriminator 16. The getter falls back to ColorUnknown whenever any other member,
        /// including 13 or 19, holds the union.
        /// </summary>
        [global::ProtoBuf.ProtoMember(16, Name = @"clothes_upper_body_color")]
        [global::System.ComponentModel.DefaultValue(global::Pb.Metadata.Color.ColorUnknown)]
        public global::Pb.Metadata.Color ClothesUpperBodyColor
        {
            get => __pbn__facet.Is(16) ? ((global::Pb.Metadata.Color)__pbn__facet.Int32) : global::Pb.Metadata.Color.ColorUnknown;
            set => __pbn__facet = new global::ProtoBuf.DiscriminatedUnion32(16, (int)value);
        }
        public bool ShouldSerializeClothesUpperBodyColor() => __pbn__facet.Is(16);
        public void ResetClothesUpperBodyColor() => global::ProtoBuf.DiscriminatedUnion32.Reset(ref __pbn__facet, 16);

        [global::ProtoBuf.ProtoMember(17, Name = @"clothes_upper_body_pattern")]
        [global::System.ComponentModel.DefaultValue(global::Pb.Metadata.Pattern.PatternUnknown)]
        public global::Pb.Metadata.Pattern ClothesUpperBodyPattern
        {
            get => __pbn__facet.Is(17) ? ((global::Pb.Metadata.Pattern)__pbn__facet.Int32) : global::Pb.Metadata.Pattern.PatternUnknown;
            set => __pbn__facet = new global::ProtoBuf.DiscriminatedUnion32(17, (int)value);
        }
        public bool ShouldSerializeClothesUpperBodyPattern() => __pbn__facet.Is(17);
        public void ResetClothesUpperBodyPattern() => global::ProtoBuf.DiscriminatedUnion32.Reset(ref __pbn__facet, 17);

        [global::ProtoBuf.ProtoMember(18, Name = @"clothes_lower_body")]
        [global::System.ComponentModel.DefaultValue(global::Pb.Metadata.ClothesLowerBody.ClothesLowerBodyUnknown)]
        public global::Pb.Metadata.ClothesLowerBody ClothesLowerBody
        {
            get => __pbn__facet.Is(18) ? ((global::Pb.Metadata.ClothesLowerBody)__pbn__facet.Int32) : global::Pb.Metadata.ClothesLowerBody.ClothesLowerBodyUnknown;
            set => __pbn__facet = new global::ProtoBuf.DiscriminatedUnion32(18, (int)value);
        }
        public bool ShouldSerializeClothesLowerBody() => __pbn__facet.Is(18);
        public void ResetClothesLowerBody() => global::ProtoBuf.DiscriminatedUnion32.Reset(ref __pbn__facet, 18);

        /// <summary>
        /// Discriminator 19. Reset clears the union only while 19 is active.
        /// </summary>
        [global::ProtoBuf.ProtoMember(19, Name = @"clothes_lower_body_color")]
        [global::System.ComponentModel.DefaultValue(global::Pb.Metadata.Color.ColorUnknown)]
        public global::Pb.Metadata.Color ClothesLowerBodyColor
        {
            get => __pbn__facet.Is(19) ? ((global::Pb.Metadata.Color)__pbn__facet.Int32) : global::Pb.Metadata.Color.ColorUnknown;
            set => __pbn__facet = new global::ProtoBuf.DiscriminatedUnion32(19, (int)value);
        }
        public bool ShouldSerializeClothesLowerBodyColor() => __pbn__facet.Is(19);
        public void ResetClothesLowerBodyColor() => global::ProtoBuf.DiscriminatedUnion32.Reset(ref __pbn__facet, 19);

        [global::ProtoBuf.ProtoMember(20, Name = @"clothes_lower_body_pattern")]
        [global::System.ComponentModel.DefaultValue(global::Pb.Metadata.Pattern.PatternUnknown)]
        public global::Pb.Metadata.Pattern ClothesLowerBodyPattern
        {
            get => __pbn__facet.Is(20) ? ((global::Pb.Metadata.Pattern)__pbn__facet.Int32) : global::Pb.Metadata.Pattern.PatternUnknown;
            set => __pbn__facet = new global::ProtoBuf.DiscriminatedUnion32(20, (int)value);
        }
        public bool ShouldSerializeClothesLowerBodyPattern() => __pbn__facet.Is(20);
        public void ResetClothesLowerBodyPattern() => global::ProtoBuf.DiscriminatedUnion32.Reset(ref __pbn__facet, 20);

        /// <summary>
        /// Discriminator 21, with the same exclusivity as the other Color-typed members.
        /// </summary>
        [global::ProtoBuf.ProtoMember(21, Name = @"footwear_color")]
        [global::System.ComponentModel.DefaultValue(global::Pb.Metadata.Color.ColorUnknown)]
        public global::Pb.Metadata.Color FootwearColor
        {
            get => __pbn__facet.Is(21) ? ((global::Pb.Metadata.Color)__pbn__facet.Int32) : global::Pb.Metadata.Color.ColorUnknown;
            set => __pbn__facet = new global::ProtoBuf.DiscriminatedUnion32(21, (int)value);
        }
        public bool ShouldSerializeFootwearColor() => __pbn__facet.Is(21);
        public void ResetFootwearColor() => global::ProtoBuf.DiscriminatedUnion32.Reset(ref __pbn__facet, 21);

        /// <summary>
        /// Discriminator 22. Reading Carrying returns CarryingUnknown both when nothing is set and
        /// when another attribute is set, so use ShouldSerializeCarrying to tell these cases apart.
        /// </summary>
        [global::ProtoBuf.ProtoMember(22, Name = @"carrying")]
        [global::System.ComponentModel.DefaultValue(global::Pb.Metadata.Carrying.CarryingUnknown)]
        public global::Pb.Metadata.Carrying Carrying
        {
            get => __pbn__facet.Is(22) ? ((global::Pb.Metadata.Carrying)__pbn__facet.Int32) : global::Pb.Metadata.Carrying.CarryingUnknown;
            set => __pbn__facet = new global::ProtoBuf.DiscriminatedUnion32(22, (int)value);
        }
        public bool ShouldSerializeCarrying() => __pbn__facet.Is(22);
        public void ResetCarrying() => global::ProtoBuf.DiscriminatedUnion32.Reset(ref __pbn__facet, 22);

        [global::ProtoBuf.ProtoMember(23, Name = @"vehicle_color")]
        [global::System.ComponentModel.DefaultValue(global::Pb.Metadata.Color.ColorUnknown)]
        public global::Pb.Metadata.Color VehicleColor
        {
            get => __pbn__facet.Is(23) ? ((global::Pb.Metadata.Color)__pbn__facet.Int32) : global::Pb.Metadata.Color.ColorUnknown;
            set => __pbn__facet = new global::ProtoBuf.DiscriminatedUnion32(23, (int)value);
        }
        public bool ShouldSerializeVehicleColor() => __pbn__facet.Is(23);
        public void ResetVehicleColor() => global::ProtoBuf.DiscriminatedUnion32.Reset(ref __pbn__facet, 23);

        /// <summary>
        /// Discriminator 24. Assigning VehicleType replaces VehicleColor if that was held.
        /// </summary>
        [global::ProtoBuf.ProtoMember(24, Name = @"vehicle_type")]
        [global::System.ComponentModel.DefaultValue(global::Pb.Metadata.VehicleType.VehicleTypeUnknown)]
        public global::Pb.Metadata.VehicleType VehicleType
        {
            get => __pbn__facet.Is(24) ? ((global::Pb.Metadata.VehicleType)__pbn__facet.Int32) : global::Pb.Metadata.VehicleType.VehicleTypeUnknown;
            set => __pbn__facet = new global::ProtoBuf.DiscriminatedUnion32(24, (int)value);
        }
        public bool ShouldSerializeVehicleType() => __pbn__facet.Is(24);
        public void ResetVehicleType() => global::ProtoBuf.DiscriminatedUnion32.Reset(ref __pbn__facet, 24);

        /// <summary>
        /// Discriminator 25, the highest member of the oneof.
        /// </summary>
        [global::ProtoBuf.ProtoMember(25, Name = @"face_mask_presence")]
        [global::System.ComponentModel.DefaultValue(global::Pb.Metadata.Presence.PresenceUnknown)]
        public global::Pb.Metadata.Presence FaceMaskPresence
        {
            // Returns PresenceUnknown unless discriminator 25 is active.
            get => __pbn__facet.Is(25) ? ((global::Pb.Metadata.Presence)__pbn__facet.Int32) : global::Pb.Metadata.Presence.PresenceUnknown;
            set => __pbn__facet = new global::ProtoBuf.DiscriminatedUnion32(25, (int)value);
        }
        public bool ShouldSerializeFaceMaskPresence() => __pbn__facet.Is(25);
        /// <summary>
        /// Reset by field number, as for every oneof member: a no-op if another member is active.
        /// </summary>
        public void ResetFaceMaskPresence() => global::ProtoBuf.DiscriminatedUnion32.Reset(ref __pbn__facet, 25);
    }
}
