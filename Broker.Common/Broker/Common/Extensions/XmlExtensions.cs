/*
 * Extension helpers for LINQ to XML: converting between XDocument and XmlDocument, matching an
 * attribute's text, and reading typed attribute values. GetAttribute<T> is the shared parser. It
 * reads the attribute text once, picks a parse by the requested type using invariant culture for
 * numbers, and reports success through its return value. GetXYZ builds on it to read three
 * coordinates.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace Broker.Common.Extensions;

public static class XmlExtensions
{
    public static bool GetXYZ(this XElement element, out double x, out double y, out double z)
    {
        // Outputs are zeroed first and assigned only after all three attributes parse. So any
        // failure, such as a missing Z, returns 0,0,0 rather than a partial point.
        x = y = z = 0;
        if (!element.IsValid())
        {
            return false;
        }

        if (!element.GetAttribute("X", out double xValue))
        {
            return false;
        }
        if (!element.GetAttribute("Y", out double yValue))
        {
            return false;
        }
        if (!element.GetAttribute("Z", out double zValue))
        {
            return false;
        }

        x = xValue;
        y = yValue;
        z = zValue;
        return true;
    }

    public static XmlDocument ToXmlDocument(this XDocument xDocument)
    {
        var xmlDocument = new XmlDocument();
        using (var xmlReader = xDocument.CreateReader())
        {
            // Load reads the whole tree before the reader is disposed.
            xmlDocument.Load(xmlReader);
            return xmlDocument;
        }
    }

    public static XDocument ToXDocument(this XmlDocument xmlDocument)
    {
        using var nodeReader = new XmlNodeReader(xmlDocument);
        // MoveToContent skips any leading declaration, comments or whitespace, so loading starts
        // at the root element.
        nodeReader.MoveToContent();
        return XDocument.Load(nodeReader);
    }

    public static bool HasAttributeValue(this XElement element, string name, string value)
    {
        var attribute = element.Attribute(XName.Get(name));
        // A missing attribute yields null, which matches only when value is also null.
        return attribute?.Value == value;
    }

    public static bool GetAttribute<T>(this XElement element, string name, [MaybeNullWhen(false), NotNullWhen(true)] out T result)
    {
        Type desiredType = typeof(T);
        result = default!;
        var success = false;

        if (!element.IsValid() || !name.IsValid())
        {
            return success;
        }

        var attribute = element.Attribute(XName.Get(name));
        var value = attribute?.Value;

        // An empty string is let through even when IsValid rejects it. Empty text then fails every
        // numeric parse but succeeds for string.
        if (!value.IsValid() && value != string.Empty)
        {
            return success;
        }

        if (desiredType == typeof(double))
        {
            // NumberStyles.Any accepts thousands separators and signs, so "1,234.5" parses as
            // 1234.5.
            if (double.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out double num))
            {
                success = true;
                // ChangeType boxes the parsed number so it can be cast to the generic T.
                result = (T)Convert.ChangeType(num, typeof(T));
            }
        }
        else if (desiredType == typeof(float))
        {
            if (float.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out float num))
            {
                success = true;
                result = (T)Convert.ChangeType(num, typeof(T));
            }
        }
        else if (desiredType == typeof(int))
        {
            // For int, "1,000" gives 1000 and "2.0" gives 2. "2.5" fails.
            if (int.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out int num))
            {
                success = true;
                result = (T)Convert.ChangeType(num, typeof(T));
            }
        }
        else if (desiredType == typeof(TimeSpan))
        {
            TimeSpan timeSpan = default;
            try
            {
                // Text is read as an xs:duration, so "PT1M30S" gives 90 seconds. Format and
                // overflow errors leave the default value.
                timeSpan = XmlConvert.ToTimeSpan(value);
            }
            catch (Exception ex) when (ex is FormatException || ex is OverflowException)
            {
            }

            if (timeSpan.IsValid())
            {
                success = true;
                result = (T)Convert.ChangeType(timeSpan, typeof(T));
            }
        }
        else if (desiredType == typeof(bool))
        {
            if (bool.TryParse(value, out bool boolValue))
            {
                success = true;
                result = (T)Convert.ChangeType(boolValue, typeof(T));
            }
            else
            {
                // When bool text fails to parse, "0" and "1" map to false and true. Other numbers
                // fail.
                if (ushort.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out ushort ushortValue))
                {
                    if (ushortValue == 0 || ushortValue == 1)
                    {
                        success = true;
                        result = (T)Convert.ChangeType(ushortValue == 1, typeof(T));
                    }
                }
            }
        }
        else if (desiredType == typeof(string))
        {
            // A string target succeeds for any text that reaches here and returns it unchanged.
            success = true;
            result = (T)Convert.ChangeType(value, typeof(T));
        }
        
        // An unsupported T returns false with result left at its default.
        return success;
    }
}
