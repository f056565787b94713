/*
 * Reads and writes the named parameters of the rule held in a RuleInfo. These are simple items,
 * which are name/value strings, and element items, which are named XML fragments. Getters return
 * default or an empty list when the rule, its parameter arrays or the name fail IsValid. Setters
 * report such failures through an Outcome with Error set. Lookups match names exactly and use the
 * first match. Additions and deletions assign a rebuilt array back to SimpleItem or ElementItem,
 * while value updates change the found item directly.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml;

using Broker.AnalyticsConfig.Onvif.Analytics;
using Broker.AnalyticsConfig.Types;
using Broker.Common.Extensions;
using Broker.Common.Services.Onvif.Types;
using Broker.Common.Types;
using Utilities = Broker.AnalyticsConfig.Types.Utilities;

namespace Broker.AnalyticsConfig.Extensions
{
	internal static class RuleInfoExtensions
	{
		/// <summary>
		/// Converts the first matching value to T. Strings are returned as they are, enums go
		/// through Enum.Parse, and other types go through a static Parse(string, IFormatProvider)
		/// called with the invariant culture, falling back to Parse(string). Any exception is
		/// swallowed and default(T) is returned, so "abc" read as int gives 0.
		/// </summary>
		public static T GetSimpleValue<T>(this RuleInfo self, string name)
		{
			T result = default;

			try
			{
				if (self?.Rule?.Parameters?.SimpleItem.IsValid() != true || name.IsValid() != true)
					return result;

				var value = self.Rule.Parameters.SimpleItem.FirstOrDefault(x => x.Name == name)?.Value;
				if (value.IsValid() != true)
					return result;

				// Ensure non-nullable type
				var type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
				type = type.IsValid() ? type : typeof(T);

				if (type == typeof(string))
				{
					result = (T)(object)value;
				}
				else if (type.IsEnum)
				{
					// Enum.Parse here is case-sensitive and also accepts numeric text such as "2".
					var parsedValue = Enum.Parse(type, value);
					if (parsedValue.IsValid())
						result = (T)parsedValue;
				}
				else
				{
					// For int? the underlying int is searched, so int.Parse is found. The
					// ReturnType check skips any Parse method that returns a different type.
					var method = type.GetMethod("Parse", BindingFlags.Public | BindingFlags.Static, null, new[] { typeof(string), typeof(IFormatProvider) }, null);
					if (method.IsValid() && method.ReturnType == type)
						return (T)method.Invoke(null, new object[] { value, CultureInfo.InvariantCulture });
					method = type.GetMethod("Parse", BindingFlags.Public | BindingFlags.Static, null, new[] { typeof(string) }, null);
					if (method.IsValid() && method.ReturnType == type)
						return (T)method.Invoke(null, new object[] { value });
				}
			}
			catch
			{

			}

			return result;
		}

		/// <summary>
		/// Removes every simple item with the name, not only the first; when none match, the array
		/// is left as it is.
		/// </summary>
		public static void DeleteSimpleValue(this RuleInfo self, string name)
		{
			if (self?.Rule?.Parameters?.SimpleItem.IsValid() != true || name.IsValid() != true)
				return;

			if (self.Rule.Parameters.SimpleItem.Any(x => x.Name == name) != true)
				return;

			var result = self.Rule.Parameters.SimpleItem.Where(x => x.Name != name);

			self.Rule.Parameters.SimpleItem = result.ToArray();
		}

		/// <summary>
		/// Writes the value as invariant-culture text, updating the first item with the name or
		/// appending a new one. The failed-check branch only rejects reference types and enums. For
		/// other value types a default such as 0 still passes and is written as "0".
		/// </summary>
		public static Outcome SetSimpleValue<T>(this RuleInfo self, string name, T value)
		{
			var result = new Outcome();

			if (self?.Rule?.Parameters?.SimpleItem.IsValid() != true || name.IsValid() != true || EqualityComparer<T>.Default.Equals(value, default) == true)
			{
				if (typeof(T).IsValueType == false || typeof(T).IsEnum == true)
				{
					result.Error = "Validation of parameters failed";
					return result;
				}
			}

			var experience = self.Rule.Parameters.SimpleItem.FirstOrDefault(x => x.Name == name);

			if (experience.IsValid() != true)
			{
				experience = new ItemListSimpleItem { Name = name };
				self.Rule.Parameters.SimpleItem = self.Rule.Parameters.SimpleItem.AddToArray(experience);
			}
			experience.Value = Convert.ToString(value, CultureInfo.InvariantCulture);
			result.Success = true;

			return result;
		}

		/// <summary>
		/// Deserializes the outer XML of the first element item with the name into T; returns null
		/// when there is no such item or its XML is empty.
		/// </summary>
		public static T GetElementValue<T>(this RuleInfo self, string name) where T : class
		{
			T result = default;

			if (self?.Rule?.Parameters?.ElementItem.IsValid() != true || name.IsValid() != true)
				return result;

			var value = self.Rule.Parameters.ElementItem.FirstOrDefault(x => x.Name == name);

			if (value?.Any?.OuterXml.IsValid() == true)
				result = Utilities.DeserializeXml<T>(value.Any.OuterXml);

			return result;
		}

		/// <summary>
		/// Collects every element item with the name in array order, skipping those without XML.
		/// </summary>
		public static IReadOnlyList<T> GetElementValues<T>(this RuleInfo self, string name) where T : class
		{
			var result = new List<T>();

			if (self?.Rule?.Parameters?.ElementItem.IsValid() != true || name.IsValid() != true)
				return result;

			foreach (var item in self.Rule.Parameters.ElementItem.Where(x => x.Name == name).OrEmpty())
			{
				if (item?.Any?.OuterXml.IsValid() != true)
					continue;

				T t = Utilities.DeserializeXml<T>(item.Any.OuterXml);

				result.Add(t);
			}

			return result;
		}

		/// <summary>
		/// Drops every element item with the name; unlike DeleteSimpleValue, it rebuilds the array
		/// even when nothing matched.
		/// </summary>
		public static void DeleteElementValue(this RuleInfo self, string name)
		{
			if (self?.Rule?.Parameters?.ElementItem.IsValid() != true || name.IsValid() != true)
				return;

			var result = self.Rule.Parameters.ElementItem.Where(x => x.Name != name);

			self.Rule.Parameters.ElementItem = result.ToArray();
		}

		/// <summary>
		/// Replaces the inner XML of an existing item's element with the given markup. It never
		/// adds an item and returns an error when the name is absent. Malformed markup makes the
		/// InnerXml setter throw.
		/// </summary>
		public static Outcome SetElementValue(this RuleInfo self, string name, string value)
		{
			var result = new Outcome();

			if (self?.Rule?.Parameters?.ElementItem.IsValid() != true || name.IsValid() != true || value.IsValid() != true)
			{
				result.Error = "Validation of parameters failed";
				return result;
			}

			var item = self.Rule.Parameters.ElementItem.FirstOrDefault(x => x.Name == name);
			if (item.IsValid() != true)
			{
				result.Error = "Unable to find the name provided";
				return result;
			}

			item.Any.InnerXml = value;
			result.Success = true;

			return result;
		}

		/// <summary>
		/// Removes every existing item whose name appears among the pairs, then appends one newly
		/// serialized item per pair in input order. Untouched items stay ahead of the new ones, and
		/// a name repeated in values produces repeated items.
		/// </summary>
		public static Outcome SetElementValues<T>(this RuleInfo self, IEnumerable<(string, T)> values)
		{
			var result = new Outcome();

			if (self?.Rule?.Parameters?.ElementItem.IsValid() != true || values.IsValid() != true || values.Any() != true)
			{
				result.Error = "Validation of parameters failed";
				return result;
			}

			// values is enumerated once for each existing item here and again in the loop below.
			var remove = self.Rule.Parameters.ElementItem.Where(x => values.Any(xx => xx.Item1 == x.Name)).ToList();

			var items = self.Rule.Parameters.ElementItem.Except(remove).ToList();

			foreach (var (name, value) in values)
			{
				var item = new ItemListElementItem
				{
					Name = name,
					Any = Utilities.SerializeXmlRaw(value)
				};

				items.Add(item);
			}

			self.Rule.Parameters.ElementItem = items.ToArray();
			result.Success = true;

			return result;
		}

		/// <summary>
		/// Accepts a plain object, which is serialized to one XmlElement, a single XmlElement, or a
		/// sequence of XmlElements. With replaceChildren set and an existing item whose element is
		/// present, every resulting element replaces that element's children. Otherwise only the
		/// first element is kept, either replacing the item's element or forming a new item
		/// appended to the array.
		/// </summary>
		public static Outcome SetElementValue<T>(this RuleInfo self, string name, T value, bool replaceChildren = false) where T : class
		{
			var result = new Outcome();

			if (self?.Rule?.Parameters?.ElementItem.IsValid() != true || name.IsValid() != true || value.IsValid() != true)
			{
				result.Error = "Validation of parameters failed";
				return result;
			}

			var isXmlElement = value is XmlElement;
			var isIEnumerableXmlElement = value is IEnumerable<XmlElement>;

			IEnumerable<XmlElement> serialized = Array.Empty<XmlElement>();

			if (isXmlElement == false && isIEnumerableXmlElement == false)
			{
				serialized = new[] { Utilities.Serialize(value) };
			}
			else if (isIEnumerableXmlElement == true)
			{
				serialized = value as IEnumerable<XmlElement> ?? Array.Empty<XmlElement>();
			}
			else if (isXmlElement == true)
			{
				var node = value as XmlElement;
				if (node.IsValid() == true)
					serialized = new[] { node };
			}

			var item = self.Rule.Parameters.ElementItem.FirstOrDefault(x => x.Name == name);
			if (item.IsValid() == true)
			{
				// Replace child nodes
				if (replaceChildren == true && item.Any.IsValid() == true)
				{
					try
					{
						// Imports into the target's owner document first because AppendChild
						// rejects nodes from another document. Doing this before the removal means
						// a failed import leaves the old children in place.
						var importedNodes = serialized.Select(xml => item.Any.OwnerDocument.ImportNode(xml, true)).ToList();

						if (item.Any.HasChildNodes == true)
						{
							// Removes index 0 repeatedly because ChildNodes is a live list that
							// shrinks with each removal.
							while (item.Any.ChildNodes.Count > 0)
							{
								var child = item.Any.ChildNodes[0];
								item.Any.RemoveChild(child);
							}
						}

						foreach (var imported in importedNodes)
						{
							item.Any.AppendChild(imported);
						}
					}
					catch (Exception ex)
					{
						result.Error = ex.Message;
						return result;
					}
				}
				// Replace value
				else
				{
					// An empty sequence leaves Any null.
					var xml = serialized.FirstOrDefault();
					item.Any = xml;
				}
			}
			else
			{
				item = new ItemListElementItem();

				var xml = serialized.FirstOrDefault();

				item.Name = name;
				item.Any = xml;

				var items = self.Rule.Parameters.ElementItem.ToList();
				items.Add(item);

				self.Rule.Parameters.ElementItem = items.ToArray();
			}

			result.Success = true;

			return result;
		}
	}
}
