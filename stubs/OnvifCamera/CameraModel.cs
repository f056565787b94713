// Stand-in camera (no device here): an ONVIF analytics camera held in memory.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace OnvifCamera
{
    /// <summary>
    /// One camera's state: the rule types it supports with their options, its configured rules and
    /// its PTZ presets, loaded from Cameras.xml. Rules are created, modified and deleted as an ONVIF
    /// rule engine does, so a saved rule is what the next read returns.
    /// </summary>
    public class CameraModel
    {
        public static readonly XNamespace Tt = "http://www.onvif.org/ver10/schema";
        public static readonly XNamespace Tan = "http://www.onvif.org/ver20/analytics/wsdl";

        private readonly object _lock = new();
        private readonly List<XElement> _rules;

        public CameraModel(string kind = "Unity")
        {
            using Stream stream = typeof(CameraModel).Assembly.GetManifestResourceStream("OnvifCamera.Cameras.xml")!;
            XElement camera = XDocument.Load(stream).Root!.Elements("Camera").Single(x => (string)x.Attribute("Kind") == kind);

            Kind = kind;
            Model = (string)camera.Attribute("Model");
            Width = (int)camera.Attribute("Width");
            Height = (int)camera.Attribute("Height");
            SupportedRules = camera.Element("SupportedRules")!.Elements().Select(WithScope).ToList();
            RuleOptions = camera.Element("RuleOptions")!.Elements().Select(WithScope).ToList();
            Presets = camera.Element("Presets")!.Elements().Select(WithScope).ToList();
            _rules = camera.Element("Rules")!.Elements().Select(WithScope).Select(Normalize).ToList();
        }

        public string Kind { get; }
        public string Model { get; }
        public int Width { get; }
        public int Height { get; }
        public string ProfileToken => "Profile_1";
        public string AnalyticsToken => "VideoAnalytics_1";
        public IReadOnlyList<XElement> SupportedRules { get; }
        public IReadOnlyList<XElement> RuleOptions { get; }
        public IReadOnlyList<XElement> Presets { get; }
        public string? CurrentPreset { get; private set; }

        /// <summary>Copies of the configured rules (tt:Rule elements).</summary>
        public IReadOnlyList<XElement> Rules
        {
            get
            {
                lock (_lock)
                    return _rules.Select(x => new XElement(x)).ToList();
            }
        }

        /// <summary>The rule type a rule or description names, resolved against its own namespaces.</summary>
        public static XmlQualifiedName TypeOf(XElement element, string attribute = "Type") => QName(element, (string)element.Attribute(attribute));

        public static XmlQualifiedName QName(XElement scope, string? prefixed)
        {
            if (string.IsNullOrEmpty(prefixed))
                return XmlQualifiedName.Empty;
            var parts = prefixed!.Split(':');
            return parts.Length == 2
                ? new XmlQualifiedName(parts[1], scope.GetNamespaceOfPrefix(parts[0])?.NamespaceName)
                : new XmlQualifiedName(prefixed, scope.GetDefaultNamespace().NamespaceName);
        }

        /// <summary>Adds rules; fails without change when a name is taken or a type is not supported.</summary>
        public string? CreateRules(IEnumerable<XElement> rules)
        {
            lock (_lock)
            {
                var list = rules.ToList();
                foreach (XElement rule in list)
                {
                    var name = (string)rule.Attribute("Name");
                    if (string.IsNullOrEmpty(name) || _rules.Any(x => (string)x.Attribute("Name") == name))
                        return $"Rule '{name}' already exists";
                    if (!SupportedRules.Any(x => TypeOf(x, "Name") == TypeOf(rule)))
                        return $"Rule type '{TypeOf(rule)}' is not supported";
                }

                _rules.AddRange(list.Select(Normalize));
                return null;
            }
        }

        /// <summary>Replaces rules of the same name; fails without change when one is missing.</summary>
        public string? ModifyRules(IEnumerable<XElement> rules)
        {
            lock (_lock)
            {
                var list = rules.ToList();
                if (list.FirstOrDefault(x => IndexOf((string)x.Attribute("Name")) < 0) is { } missing)
                    return $"Rule '{(string)missing.Attribute("Name")}' does not exist";

                foreach (XElement rule in list)
                    _rules[IndexOf((string)rule.Attribute("Name"))] = Normalize(rule);
                return null;
            }
        }

        public string? DeleteRules(IEnumerable<string> names)
        {
            lock (_lock)
            {
                var list = names.ToList();
                if (list.FirstOrDefault(x => IndexOf(x) < 0) is { } missing)
                    return $"Rule '{missing}' does not exist";

                _rules.RemoveAll(x => list.Contains((string)x.Attribute("Name")));
                return null;
            }
        }

        public bool GoToPreset(string? token)
        {
            if (!Presets.Any(x => (string)x.Attribute("token") == token))
                return false;
            CurrentPreset = token;
            return true;
        }

        public void GoToHome() => CurrentPreset = null;

        /// <summary>A JPEG frame whose shade follows the preset the camera looks at.</summary>
        public byte[] Snapshot()
        {
            var shade = 64 + 48 * Presets.ToList().FindIndex(x => (string)x.Attribute("token") == CurrentPreset);
            using var bitmap = new Bitmap(64, 36);
            using (var graphics = Graphics.FromImage(bitmap))
                graphics.Clear(Color.FromArgb(shade, shade, shade));
            using var stream = new MemoryStream();
            bitmap.Save(stream, ImageFormat.Jpeg);
            return stream.ToArray();
        }

        /// <summary>A detached copy that declares the prefixes its QName values use.</summary>
        private static XElement WithScope(XElement element)
        {
            var copy = new XElement(element);
            foreach (XAttribute declaration in element.Document!.Root!.Attributes().Where(x => x.IsNamespaceDeclaration && copy.Attribute(x.Name) == null))
                copy.Add(new XAttribute(declaration));
            return copy;
        }

        private int IndexOf(string name) => _rules.FindIndex(x => (string)x.Attribute("Name") == name);

        /// <summary>Stores a rule as tt:Rule with its type written against the rule's own prefix.</summary>
        private static XElement Normalize(XElement rule)
        {
            XmlQualifiedName type = TypeOf(rule);
            var copy = new XElement(Tt + "Rule", rule.Attributes().Where(x => x.Name != "Type"), rule.Nodes());
            var prefix = rule.GetPrefixOfNamespace(type.Namespace) ?? "rt";
            copy.SetAttributeValue(XNamespace.Xmlns + prefix, type.Namespace);
            copy.SetAttributeValue("Type", $"{prefix}:{type.Name}");
            return copy;
        }
    }
}
