/*
 * Converts an int[,] to and from JSON as an array of row arrays, so a 2x3 array becomes
 * [[a,b,c],[d,e,f]]. Read parses the whole value first, sizes the result from the outer length and
 * the first row's length, then copies the values; Write emits the rows in first-dimension order.
 */
using System;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Broker.Common.Services.Utilities.Types;

class TwoDimentionalIntArrayJsonConverter : JsonConverter<int[,]>
{
    public override int[,] Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        using (JsonDocument doc = JsonDocument.ParseValue(ref reader))
        {

            int dim0Length = doc.RootElement.GetArrayLength();
            // The first row alone sets the column count. An empty outer array gives a 0x0 result,
            // and shorter later rows leave trailing zeros.
            int dim1Length = dim0Length == 0 ? 0 : doc.RootElement.EnumerateArray().First().GetArrayLength();

            int[,] result = new int[dim0Length, dim1Length];
            int dim0 = 0;
            foreach (JsonElement dim0Element in doc.RootElement.EnumerateArray())
            {
                int dim1 = 0;
                foreach (JsonElement dim1Element in dim0Element.EnumerateArray())
                {
                    result[dim0, dim1] = dim1Element.GetInt32();
                    dim1++;
                }
                dim0++;
            }

            return result;
        }
    }

    public override void Write(Utf8JsonWriter writer, int[,] value, JsonSerializerOptions options)
    {
        writer.WriteStartArray();
        for (int i = 0; i < value.GetLength(0); i++)
        {
            writer.WriteStartArray();
            for (int j = 0; j < value.GetLength(1); j++)
            {
                writer.WriteNumberValue(value[i, j]);
            }
            writer.WriteEndArray();
        }
        writer.WriteEndArray();
    }
}
