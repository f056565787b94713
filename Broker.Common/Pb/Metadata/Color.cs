/*
 * Protobuf enum for colors in metadata, numbered 0 to 16, with ColorUnknown at 0 as
 * default(Color). The name Color clashes with System.Windows.Media.Color and System.Drawing.Color,
 * so a file that imports either of those alongside Pb.Metadata needs a qualified name.
 */
using ProtoBuf;

namespace Pb.Metadata
{
  [global::ProtoBuf.ProtoContract()]
  public enum Color
  {
    [global::ProtoBuf.ProtoEnum(Name = @"COLOR_UNKNOWN")]
    ColorUnknown = 0,
    [global::ProtoBuf.ProtoEnum(Name = @"COLOR_RED")]
    ColorRed = 1,
    [global::ProtoBuf.ProtoEnum(Name = @"COLOR_GREEN")]
    ColorGreen = 2,
    [global::ProtoBuf.ProtoEnum(Name = @"COLOR_YELLOW")]
    ColorYellow = 3,
    [global::ProtoBuf.ProtoEnum(Name = @"COLOR_DARK_BLUE")]
    ColorDarkBlue = 4,
    [global::ProtoBuf.ProtoEnum(Name = @"COLOR_LIGHT_BLUE")]
    ColorLightBlue = 5,
    [global::ProtoBuf.ProtoEnum(Name = @"COLOR_ORANGE")]
    ColorOrange = 6,
    [global::ProtoBuf.ProtoEnum(Name = @"COLOR_PURPLE")]
    ColorPurple = 7,
    [global::ProtoBuf.ProtoEnum(Name = @"COLOR_PINK")]
    ColorPink = 8,
    [global::ProtoBuf.ProtoEnum(Name = @"COLOR_BROWN")]
    ColorBrown = 9,
    [global::ProtoBuf.ProtoEnum(Name = @"COLOR_GREY")]
    ColorGrey = 10,
    [global::ProtoBuf.ProtoEnum(Name = @"COLOR_BEIGE")]
    ColorBeige = 11,
    [global::ProtoBuf.ProtoEnum(Name = @"COLOR_WHITE")]
    ColorWhite = 12,
    [global::ProtoBuf.ProtoEnum(Name = @"COLOR_BLACK")]
    ColorBlack = 13,
    [global::ProtoBuf.ProtoEnum(Name = @"COLOR_BLOND")]
    ColorBlond = 14,
    /// <summary>
    /// ColorBlue takes 15, separate from ColorDarkBlue at 4 and ColorLightBlue at 5, so a check
    /// against one numeric value matches only one of the three.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name = @"COLOR_BLUE")]
    ColorBlue = 15,
    [global::ProtoBuf.ProtoEnum(Name = @"COLOR_SILVER")]
    ColorSilver = 16
  }

}
