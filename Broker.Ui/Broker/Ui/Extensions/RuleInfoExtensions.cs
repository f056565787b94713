using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml;
using Broker.Common.Extensions;
using Broker.Common.Services.Onvif.Types;
using Broker.Common.Types;
using Broker.AnalyticsConfig.Onvif.Analytics;
using Broker.Ui.Types;

namespace Broker.Ui.Extensions
{
    /// <summary>
    /// The extensions used to alleviate verbosity when attempting to set/get rule values.
    /// </summary>
    internal static class RuleInfoExtensions
    {
        /// <summary>
        /// The extension method to get a simple value from the rule given the names.
        /// </summary>
        /// <typeparam name="T">The type of object to parse the value</typeparam>
        /// <param name="self">The rule to extend.</param>
        /// <param name="name">The name of the simple item to look for.</param>
        /// <returns>A <strong>T</strong> with any included value; otherwise a default(T).</returns>
        public static T GetSimpleValue<T>(this RuleInfo self, string name)
        {
            T retVal = default;

            try
            {
                if (!self?.Rule?.Parameters?.SimpleItem.IsValid() ?? true) return retVal;
                if (!name.IsValid()) return retVal;

                var value = self.Rule.Parameters.SimpleItem.FirstOrDefault(x => x.Name == name)?.Value;
                if (!value.IsValid()) return retVal;

                if (typeof(T) == typeof(string)) retVal = (T)(object)value;
                else if (typeof(T).IsEnum)
                {
                    var val = Enum.Parse(typeof(T), value);
                    if (val.IsValid())
                        retVal = (T)val;
                }
                else
                {
                    var method = typeof(T).GetMethod("Parse", BindingFlags.Static | BindingFlags.Public, null, new[] { typeof(string) }, null);
                    if (method.IsValid())
                    {
                        var val = method.Invoke(null, new object[] { value });
                        if (val.IsValid())
                            retVal = (T)val;
                    }
                }
            }
            catch
            {
            }

            return retVal;
        }

        /// <summary>
        /// The extension method to delete a simple value from the rule given the names.
        /// </summary>
        /// <param name="self">The rule to extend.</param>
        /// <param name="name">The name of the simple item to look for.</param>
        public static void DeleteSimpleValue(this RuleInfo self, string name)
        {
            if (!self?.Rule?.Parameters?.SimpleItem.IsValid() ?? true) return;
            if (!name.IsValid()) return;

            var items = self.Rule.Parameters.SimpleItem.Where(x => x.Name != name);
            self.Rule.Parameters.SimpleItem = items.ToArray();
        }

        /// <summary>
        /// The extension method to set a simple value in the rule given the name/value pair.
        /// </summary>
        /// <typeparam name="T">The object which implements ToString().</typeparam>
        /// <param name="self">The rule to extend.</param>
        /// <param name="name">The name of the simple item to look for.</param>
        /// <param name="value">The value to set in the simple item.</param>
        /// <returns>The outcome of the call.</returns>
        public static Outcome SetSimpleValue<T>(this RuleInfo self, string name, T value)
        {
            var retVal = new Outcome();

            if ((!self?.Rule?.Parameters?.SimpleItem.IsValid() ?? true) || !name.IsValid() || value == null)
            {
                retVal.Error = "Validation of parameters failed";
                return retVal;
            }

            var targetItem = self.Rule.Parameters.SimpleItem.FirstOrDefault(x => x.Name == name);
            if (!targetItem.IsValid())
            {
                targetItem = new ItemListSimpleItem { Name = name };
                var items = self.Rule.Parameters;
                items.SimpleItem = self.Rule.Parameters.SimpleItem.Append(targetItem).ToArray();
            }


            targetItem.Value = value.ToString();
            retVal.Success = true;

            return retVal;
        }

        /// <summary>
        /// The extension method to return the requested element item value.
        /// </summary>
        /// <typeparam name="T">The expected type of object to return.</typeparam>
        /// <param name="self">The <strong>RuleInfo</strong> to check. </param>
        /// <param name="name">The name to search for.</param>
        /// <returns>An expected <strong>T</strong> object; otherwise a default(T).</returns>
        public static T GetElementValue<T>(this RuleInfo self, string name) where T : class
        {
            T retVal = default;

            if ((!self?.Rule?.Parameters?.ElementItem.IsValid() ?? true) || !name.IsValid()) return retVal;
            var item = self.Rule.Parameters.ElementItem.FirstOrDefault(x => x.Name == name);
            if (item?.Any?.OuterXml.IsValid() ?? false)
                retVal = Utilities.DeserializeXml<T>(item.Any.OuterXml);

            return retVal;
        }

        /// <summary>
        /// The extension method to get a collection of element item values attached to a rule.
        /// </summary>
        /// <typeparam name="T">The expected type to convert to.</typeparam>
        /// <param name="self">The rule info.</param>
        /// <param name="name">The element item name.</param>
        /// <returns>A <strong>IReadOnlyList&lt;T&gt;</strong>.</returns>
        public static IReadOnlyList<T> GetElementValues<T>(this RuleInfo self, string name) where T : class
        {
            var retVal = new List<T>();

            if ((!self?.Rule?.Parameters?.ElementItem.IsValid() ?? true) || !name.IsValid()) return retVal;

            var list = self.Rule.Parameters.ElementItem.Where(x => x.Name == name).OrEmpty();

            foreach (var item in list)
            {
                if (item?.Any?.OuterXml.IsValid() ?? false)
                {
                    var rule = Utilities.DeserializeXml<T>(item.Any.OuterXml);
                    retVal.Add(rule);
                }

            }

            return retVal;
        }

        /// <summary>
        /// The extension method to delete a element value from the rule given the names.
        /// </summary>
        /// <param name="self">The rule to extend.</param>
        /// <param name="name">The name of the element item to look for.</param>
        public static void DeleteElementValue(this RuleInfo self, string name)
        {
            if (!self?.Rule?.Parameters?.ElementItem.IsValid() ?? true) return;
            if (!name.IsValid()) return;

            var items = self.Rule.Parameters.ElementItem.Where(x => x.Name != name);
            self.Rule.Parameters.ElementItem = items.ToArray();
        }



        /// <summary>
        /// The extension method to set a element value in the rule given the name/value pair.
        /// </summary>
        /// <param name="self">The rule to extend.</param>
        /// <param name="name">The name of the element item to look for.</param>
        /// <param name="value">The value to set in the element item.</param>
        /// <returns>The outcome of the call.</returns>
        public static Outcome SetElementValue(this RuleInfo self, string name, string value)
        {
            var retVal = new Outcome();

            if ((!self?.Rule?.Parameters?.ElementItem.IsValid() ?? true) || !name.IsValid() || !value.IsValid())
            {
                retVal.Error = "Validation of parameters failed";
                return retVal;
            }

            var targetItem = self.Rule.Parameters.ElementItem.FirstOrDefault(x => x.Name == name);
            if (!targetItem.IsValid())
            {
                retVal.Error = "Unable to find the name provided";
                return retVal;
            }


            targetItem.Any.InnerXml = value;
            retVal.Success = true;

            return retVal;
        }

        /// <summary>
        /// The extension method to set/create a element value(s) in the rule given the name/value pair.
        /// </summary>
        /// <typeparam name="T">The type of object to set.</typeparam>
        /// <param name="self">The rule to extend.</param>
        /// <param name="values">A collection of names and values to set.</param>
        /// <returns>The outcome of the call.</returns>
        public static Outcome SetElementValues<T>(this RuleInfo self, IEnumerable<(string name, T value)> values)
        {
            var retVal = new Outcome();

            if ((!self?.Rule?.Parameters?.ElementItem.IsValid() ?? true) || !values.IsValid() || !values.Any())
            {
                retVal.Error = "Validation of parameters failed";
                return retVal;
            }

            var targetItems = self.Rule.Parameters.ElementItem.Where(x => values.Any(xx => xx.name == x.Name));

            var existingItems = self.Rule.Parameters.ElementItem.Except(targetItems).ToList();

            foreach (var (name, value) in values)
            {
                var item = new ItemListElementItem { Name = name, Any = Utilities.SerializeXmlRaw(value) };
                existingItems.Add(item);
            }

            self.Rule.Parameters.ElementItem = existingItems.ToArray();
            retVal.Success = true;

            return retVal;
        }

        /// <summary>
        /// The extension method to set/create a element value in the rule given the name/value pair.
        /// </summary>
        /// <typeparam name="T">The type of object to set.</typeparam>
        /// <param name="self">The rule to extend.</param>
        /// <param name="name">The name of the element item to look for.</param>
        /// <param name="value">The value to set in the element item.</param>
        /// <param name="replaceChildren">Whether to replace the children of the specific node or overwrite all existing content(<b>Default</b>)</param>
        /// <returns>The outcome of the call.</returns>
        public static Outcome SetElementValue<T>(this RuleInfo self, string name, T value, bool replaceChildren = false) where T : class
        {
            var retVal = new Outcome();

            if ((!self?.Rule?.Parameters?.ElementItem.IsValid() ?? true) || !name.IsValid() || !value.IsValid())
            {
                retVal.Error = "Validation of parameters failed";
                return retVal;
            }

            var isType = value is XmlElement;
            var isCollection = value is IEnumerable<XmlElement>;
            IEnumerable<XmlElement> newElements = null;

            if (!isType && !isCollection)
            {
                var e = Utilities.Serialize(value);
                newElements = new List<XmlElement> { e };
            }
            else if (isCollection)
                newElements = value as IEnumerable<XmlElement>;
            else if (isType)
                newElements = new List<XmlElement> { value as XmlElement };

            var targetItem = self.Rule.Parameters.ElementItem.FirstOrDefault(x => x.Name == name);
            if (targetItem.IsValid())
            {
                if (replaceChildren && targetItem.Any.IsValid())
                {
                    try
                    {
                        var importedNodes = newElements.Select(newNOde => targetItem.Any.OwnerDocument.ImportNode(newNOde, true)).ToList();

                        if (targetItem.Any.HasChildNodes)
                        {
                            while (targetItem.Any.ChildNodes.Count > 0)
                            {
                                var c = targetItem.Any.ChildNodes[0];
                                targetItem.Any.RemoveChild(c);
                            }
                        }

                        foreach (var newChild in importedNodes)
                        {
                            targetItem.Any.AppendChild(newChild);
                        }
                    }
                    catch (Exception ex)
                    {
                        retVal.Error = ex.Message;
                        return retVal;
                    }
                }
                else
                {
                    // set the xml doc
                    var x = newElements.FirstOrDefault();
                    targetItem.Any = x;
                }
            }
            else
            {
                targetItem = new ItemListElementItem();

                var any = newElements.FirstOrDefault();
                targetItem.Name = name;
                targetItem.Any = any;

                // since the ElementItems will be an auto-generated class, 
                // we need to temporarily promote it to a List/ToArray since
                // we cannot perform Add/AddRange to the array directly.
                var temp = self.Rule.Parameters.ElementItem.ToList();
                temp.Add(targetItem);
                self.Rule.Parameters.ElementItem = temp.ToArray();
            }


            retVal.Success = true;

            return retVal;
        }

        /// <summary>
        /// The most rules of this type the camera takes, or null when it sets no limit.
        /// </summary>
        public static int? MaxInstances(this ConfigDescription self)
        {
            return int.TryParse(self?.maxInstances, out var maxInstances) ? maxInstances : null;
        }
    }
}
