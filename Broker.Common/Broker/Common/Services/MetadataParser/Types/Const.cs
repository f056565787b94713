/*
 * Gathers the element and attribute names used to read camera analytics metadata XML, along with
 * the class, vehicle type and colorspace codes. It also holds helpers that turn parsed values into
 * colors and masks. GetColorspace picks how a color's three numbers are read, and ToColor converts
 * them. The mask helpers mark or fill an int grid in row-major order.
 */
using System;
using System.Linq;
using System.Windows;
using System.Xml.Linq;
using Broker.Common.Extensions;
using Broker.DaemonLib.Services.LogPipe;
using Broker.Media;

namespace Broker.Common.Services.MetadataParser.Types;

public static class Const
{
    public const string Tops            = "Tops";
    public const string Bottoms         = "Bottoms";
    public const string Belongings      = "Belongings";
    public const string Bag             = "Bag";

    public const string UtcTime         = "UtcTime";
    public const string PtzStatus       = "PtzStatus";
    public const string Transformation  = "Transformation";
    public const string LinkedFOVMetadata = "LinkedFOVMetadata";
    public const string FOV             = "FOV";
    public const string Translate       = "Translate";
    public const string Scale           = "Scale";
    public const string Object          = "Object";
    public const string Class = "Class";
    public const string Extension = "Extension";
    public const string CenterOfGravity = "CenterOfGravity";
    public const string Center = "Center";
    public const string Point = "Point";
    public const string BoundingBox     = "BoundingBox";
    public const string Type            = "Type";
    public const string IsTrackedByPtz  = "IsTrackedByPtz";
    
    public const string ClassCandidate  = "ClassCandidate";
    public const string Likelihood      = "Likelihood";

    public const string Color           = "Color";

    public const string SmallX          = "x";
    public const string SmallY          = "y";
    public const string X               = "X";
    public const string Y               = "Y";
    public const string Z               = "Z";
    
    public const string Colorspace      = "Colorspace";
    public const string RGB             = "RGB";
    public const string YCbCr           = "YCbCr";

    public const string Vehical         = "Vehical";
    public const string Vehicle         = "Vehicle";
    public const string VehicleInfo     = "VehicleInfo";

    public const string PelravelVehicleType  = "VehicleType";
    public const string Appearance      = "Appearance";

    public const string Frame = "Frame";

    public const string PTZ = "PTZ";

    public const string ObjectId = "ObjectId";

    public const string SmallLeft  = "left";
    public const string SmallTop = "top";
    public const string SmallRight  = "right";
    public const string SmallBottom = "bottom";

    public enum ClassTypes
    {
        Unknown     = 0,
        Animal      = 1,
        Face        = 2,
        Human       = 3,
        Vehicle     = 4,
        Other       = 5
    }

    public enum VehicleType
    {
        Unknown     = 0,
        Bus         = 1,
        Car         = 2,
        Truck       = 3,
        Bicycle     = 4,
        Motorcycle  = 5,
        PickupTruck = 6,
        Van         = 7,
        LargeTruck  = 8,
    }

    public enum Colorspaces
    {
        Unknown = 0,
        YCbCr,
        Rgb
    }

    /// <summary>
    /// An unknown colorspace leaves the default Color, with all four channels 0. For Rgb,
    /// Convert.ToByte rounds each value and throws OverflowException outside 0 to 255.
    /// </summary>
    public static System.Windows.Media.Color ToColor(double x, double y, double z, Colorspaces colorspace)
    {
        var color = new System.Windows.Media.Color();

        if (colorspace == Colorspaces.YCbCr)
        {
            YCbCrToRgb(x, y, z, out var r, out var g, out var b);
            color = System.Windows.Media.Color.FromRgb(r, g, b);
        }
        else if (colorspace == Colorspaces.Rgb)
        {
            var r = Convert.ToByte(x);
            var g = Convert.ToByte(y);
            var b = Convert.ToByte(z);

            color = System.Windows.Media.Color.FromRgb(r, g, b);
        }

        return color;
    }
   
    public static void YCbCrToRgb(double y, double cb, double cr, out byte r, out byte g, out byte b)
    {
        // These are the JFIF (full-range BT.601) formulas, with 128 as the chroma center. Example:
        // y 128, cb 128, cr 255 gives r = 128 + 1.402 * 127 = 306, clamped to 255; g = 128 -
        // 0.714136 * 127 = 37; b = 128.
        var rDouble         = y + 1.402 * (cr - 128);
        var gDouble         = y - 0.344136 * (cb - 128) - 0.714136 * (cr - 128);
        var bDouble         = y + 1.772 * (cb - 128);

        r = ClampToByte(rDouble);
        g = ClampToByte(gDouble);
        b = ClampToByte(bDouble);
    }

    public static byte ClampToByte(double value)
    {
        // The value is clamped to 0..255 first, then the cast truncates the fraction, so 37.3
        // becomes 37.
        return (byte)Math.Max(0d, Math.Min(255d, value));
    }

    public static void AddOnvifPointToMask(Point point, int[,] mask)
    {
        var      height                 = mask.GetLength(0);
        var      width                  = mask.GetLength(1);

        // Maps ONVIF coordinates (-1..1, y upward) to a cell, with row 0 at the top; Min keeps the
        // edge values inside the grid. Example: on a 10x10 mask, point (0, 0) gives row 5, col 5;
        // point (1, -1) gives 10 for each, capped to 9.
        var      row                    = Math.Min((int)((1 - point.Y) * height / 2), height - 1);
        var      col                    = Math.Min((int)((point.X + 1) * width / 2), width - 1);

        mask[row, col] = 1;
    }
    
    public static int[,] Create2dMaskFromString(string maskData, int rows, int columns)
    {
        var mask = new int[rows, columns];
        mask.ForEach((row, col) =>
        {
            // Characters are read row-major, each digit minus '0'; e.g. 2 rows, 3 columns and
            // "101011" give rows 1 0 1 and 0 1 1. A string shorter than rows * columns throws.
            mask[row, col] = maskData[row * columns + col] - '0';
        });

        return mask;
    }

    public static Colorspaces GetColorspace(XElement element, MetadataObject metadataObject)
    {
        Colorspaces colorspaces = Colorspaces.Unknown;
        
        // An invalid element gives Unknown, which ToColor turns into the default color.
        if (!element.IsValid())
            return colorspaces;

        colorspaces = Colorspaces.Rgb;
        // With a Colorspace attribute, only the text after its last '/' is compared with "YCbCr"
        // via InsensitiveEquals, and anything else stays Rgb; without the attribute, the object's
        // frame colorspace is taken.
        if (element.GetAttribute<string>(Colorspace, out var colorspaceXml))
        {
            if (colorspaceXml.Substring(colorspaceXml.LastIndexOf('/') + 1).InsensitiveEquals(YCbCr))
                colorspaces = Colorspaces.YCbCr;
        }
        else
        {
            colorspaces = metadataObject.Frame.Colorspace;
        }

        return colorspaces;
    }
}
