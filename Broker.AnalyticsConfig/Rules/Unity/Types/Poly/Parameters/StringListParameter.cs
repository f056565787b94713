/*
 * Models a parameter that holds a list of strings and reports its default as a single
 * space-separated string.
 */
using System.Collections.Generic;
using Broker.Common.Extensions;

namespace Broker.AnalyticsConfig.Rules.Unity.Types.Poly.Parameters
{
   internal class StringListParameter : PolyParameter
   {
      public required IReadOnlyList<string> Default { get; init; }

      /// <summary>
      /// Starts as an empty list, so Value is not null until something assigns it.
      /// </summary>
      public IReadOnlyList<string> Value { get; set; } = [];

      public override string GetDefault()
      {
         // For example, ["car", "bus"] gives "car bus"; an invalid Default gives an empty string.
         return Default.IsValid() ? string.Join(" ", Default) : string.Empty;
      }

      public override object Clone()
      {
         // Value is spread into a new collection, so later changes to one list are not seen
         // through the other; Default is shared.
         return new StringListParameter
         {
            ParameterType = ParameterType, 
            Default = Default,
            Value = [..Value.OrEmpty()], Name = Name, FQVTN = FQVTN, Option = Option
         };
      }
   }
}
