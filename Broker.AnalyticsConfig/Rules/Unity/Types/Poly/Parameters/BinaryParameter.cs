/*
 * Models a parameter that holds byte arrays and reports its default as Base64 text.
 */
using System;
using Broker.Common.Extensions;

namespace Broker.AnalyticsConfig.Rules.Unity.Types.Poly.Parameters
{
   internal class BinaryParameter : PolyParameter
   {
      public required byte[] Default { get; init; }

      public byte[] Value { get; set; }

      public override string GetDefault()
      {
         // An invalid Default yields an empty string; for example, the bytes 1, 2, 3 give "AQID".
         return Default.IsValid() ? Convert.ToBase64String(Default) : string.Empty;
      }

      public override object Clone()
      {
         // Both arrays are handed over by reference, so the clone and this instance share them.
         return new BinaryParameter
         {
            ParameterType = ParameterType, Default = Default, Value = Value, Name = Name, FQVTN = FQVTN, Option = Option
         };
      }
   }
}
