/*
 * Tests that drive the analytics-configuration services against simulated cameras named "Unity"
 * and "Welneria". They check reading rules, presets, zones and regions, and editing, adding,
 * saving and deleting them. A static constructor fills one Prism container for the whole class,
 * and each test then reaches services through it. The tests go through a CameraOnvifService built
 * over a CameraModel and assert on the rule XML that model keeps. Edits pass through an
 * IRuleParserService that shares the rule object with the capability. Two further tests pin
 * culture-independent number handling and a poly capability whose camera calls fail.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Xml;
using System.Xml.Linq;
using Broker.AnalyticsConfig.Controls.Ixsario.Overlays.Types;
using Broker.AnalyticsConfig.Controls.Ixsario.Types;
using Broker.AnalyticsConfig.Extensions;
using Broker.AnalyticsConfig.Models.Welneria;
using Broker.AnalyticsConfig.Onvif.Analytics;
using Broker.AnalyticsConfig.Rules;
using Broker.AnalyticsConfig.Rules.Firmware;
using Broker.AnalyticsConfig.Rules.Types;
using Broker.AnalyticsConfig.Rules.Unity;
using Broker.AnalyticsConfig.Rules.Unity.Types.Capabilities;
using Broker.AnalyticsConfig.Rules.Unity.Types.Poly;
using Broker.AnalyticsConfig.Rules.Unity.Types.Poly.Factories.ValueExtractor;
using Broker.AnalyticsConfig.Rules.Welneria;
using Broker.AnalyticsConfig.Rules.Welneria.Types;
using Broker.AnalyticsConfig.Services.RuleParser;
using Broker.AnalyticsConfig.Services.SdkInvoke;
using Broker.Common;
using Broker.Common.Services.Onvif.Types;
using Broker.Common.Services.SdkInvoke;
using Broker.Common.Types;
using OnvifCamera;
using Prism.Ioc;
using Prism.Regions;
using Prism.Unity;
using Xunit;
using static Broker.AnalyticsConfig.Rules.Types.Primitives;

namespace Broker.AnalyticsConfig.Tests;

public class AnalyticsConfigTests
{
    /// <summary>
    /// ONVIF schema namespace; rule, Parameters, SimpleItem and Point elements are looked up in it.
    /// </summary>
    private const string Tt = "http://www.onvif.org/ver10/schema";
    /// <summary>
    /// Namespace of the vendor rule types such as ObjectEnters; it is bound to the "tavg" prefix
    /// when a rule is built by hand.
    /// </summary>
    private const string Tavg = "http://www.galrarel.com/onvif/ver10/galrarel-types";

    /// <summary>
    /// Runs once before any test, so every test shares this container and the services registered
    /// in it.
    /// </summary>
    static AnalyticsConfigTests()
    {
        // The container as the program fills it: the region manager of Prism's base run and the bootstrapper's
        // first-run types (its Run loads WPF styles first, which Mono lacks); then the module's two services, which
        // AnalyticsConfigModule.RegisterTypes registers after its views, whose WPF base types Mono can't load.
        var container = new UnityContainerExtension();
        // Installed before anything resolves, so Utilities.Resolve and the bootstrapper's
        // registrations use this container.
        ContainerLocator.SetContainerExtension(() => container);
        container.RegisterSingleton<IRegionManager, RegionManager>();
        var bootstrapper = new Bootstrapper();
        // IsFirstRun is set to true before RegisterTypes runs, so the first-run registrations are
        // the ones made.
        typeof(Bootstrapper).GetProperty(nameof(Bootstrapper.IsFirstRun))!.SetValue(bootstrapper, true);
        // RegisterTypes is non-public, hence the reflection call with the container passed as its
        // only argument.
        typeof(Bootstrapper).GetMethod("RegisterTypes", BindingFlags.Instance | BindingFlags.NonPublic)!.Invoke(bootstrapper, [container]);
        container.RegisterSingleton<ISdkInvokeService, SdkInvokeService>();
        // Registered with Register rather than as a singleton, so each ParserFor call resolves its
        // own parser.
        container.Register<IRuleParserService, RuleParserService>();
    }

    /// <summary>
    /// The factory is expected to choose UnityFirmware for this model, and the camera holds exactly
    /// one rule.
    /// </summary>
    [Fact]
    public async Task UnityCamera_ListsItsPolyRulesWithTheirSettingsAndZone()
    {
        var onvif = new CameraOnvifService(new CameraModel("Unity"));

        IFirmware firmware = await CameraFactory.CreateFirmware(onvif);
        var rule = Assert.IsType<TavgPolyRule>(Assert.Single(await firmware.GetRules()));
        var model = await rule.Manager.GetModel();

        Assert.IsType<UnityFirmware>(firmware);
        // The rule type is a flags value, so ObjectEnters and Tavg must both be set; PtzPreset "1"
        // ties the rule to a preset.
        Assert.Equal(("Entrance", AnalyticRuleType.ObjectEnters | AnalyticRuleType.Tavg, "1", true, ClassFilters.Person),
            (rule.Name, rule.RuleType, rule.PtzPreset, rule.IsEnabled, rule.ClassFilter));
        // The zone is the square from (1000,1000) to (5000,5000), given as four corners in this
        // order.
        Assert.Equal(new[] { new Point(1000, 1000), new Point(5000, 1000), new Point(5000, 5000), new Point(1000, 5000) },
            Assert.Single(model.Regions).Region);
    }

    /// <summary>
    /// The camera offers three presets in the order Home, Door, Yard.
    /// </summary>
    [Fact]
    public async Task UnityCamera_OffersItsPresetsAndMovesToTheChosenOne()
    {
        var camera = new CameraModel("Unity");
        var firmware = new UnityFirmware(new CameraOnvifService(camera));
        var presets = await firmware.GetPresetsWhichSupportRules();
        var ruleItem = Assert.Single(await firmware.GetRules()).GetItems().Single();

        Assert.True(await firmware.ShouldShowPresets());
        Assert.Equal(new[] { "Home", "Door", "Yard" }, presets.Select(x => x.Name));
        // Moving to Door (index 1) must leave the camera at preset "1".
        Assert.True(await presets[1].GoToPreset());
        Assert.Equal("1", camera.CurrentPreset);
        // The rule item is shown only under the preset matching its PtzPreset "1": Door yes, Yard
        // no.
        Assert.Equal((true, false), (firmware.ShouldShowRuleItem(ruleItem, presets[1]), firmware.ShouldShowRuleItem(ruleItem, presets[2])));
    }

    /// <summary>
    /// Edits made through the parser land in the XML the camera keeps, and the zone is left as it
    /// was.
    /// </summary>
    [Fact]
    public async Task EditedPolyRule_IsWrittenBackIntoTheRuleTheCameraKeeps()
    {
        var camera = new CameraModel("Unity");
        var rule = Assert.IsType<TavgPolyRule>(Assert.Single(await new UnityFirmware(new CameraOnvifService(camera)).GetRules()));
        var parser = ParserFor(rule);

        parser.SetSensitivity(75);
        parser.SetEnabled(false);
        // The capability's CurrentRule is the same object the parser edited, so Update writes the
        // new values.
        var outcome = await rule.Manager.Update(new IxsarioModel(), rule.Capabilities.PolyCapability.CurrentRule);

        Assert.True(outcome.Success, outcome.Error);
        XElement saved = Assert.Single(camera.Rules);
        // Disabling is written as "0", not "false"; the rule's four zone points survive the save.
        Assert.Equal(("75", "0"), (SimpleValue(saved, "Sensitivity"), SimpleValue(saved, "Enabled")));
        Assert.Equal(4, saved.Descendants(XName.Get("Point", Tt)).Count());
    }

    /// <summary>
    /// When Update fails, the rule's name and values return to what they were before the edit.
    /// </summary>
    [Fact]
    public async Task FailedSave_RevertsTheEditOfTheRule()
    {
        var camera = new CameraModel("Unity");
        var rule = Assert.IsType<TavgPolyRule>(Assert.Single(await new UnityFirmware(new CameraOnvifService(camera)).GetRules()));
        // A second rule named Exit is put on the camera first, so renaming Entrance to Exit
        // collides with it and the save is expected to fail.
        camera.CreateRules([new XElement(XName.Get("Rule", Tt), new XAttribute("Name", "Exit"), new XAttribute(XNamespace.Xmlns + "tavg", Tavg),
            new XAttribute("Type", "tavg:ObjectEnters"), new XElement(XName.Get("Parameters", Tt)))]);
        var parser = ParserFor(rule);

        parser.PolyRule!.Value.Name = "Exit";
        parser.SetSensitivity(10);
        var outcome = await rule.Manager.Update(new IxsarioModel(), parser.PolyRule.Value);

        Assert.False(outcome.Success);
        // A fresh parser reads the rule back: name Entrance and sensitivity 60, not the 10 that
        // was tried.
        Assert.Equal(("Entrance", (int?)60), (rule.Name, ParserFor(rule).GetSensitivity()!.Value));
    }

    [Fact]
    public async Task AddedPolyRule_StartsFromTheCameraDefaultsAndIsCreatedWithItsZone()
    {
        var camera = new CameraModel("Unity");
        var onvif = new CameraOnvifService(camera);
        // The new rule is created locally first; the camera only gets it on Update with adding
        // set.
        var rule = Assert.IsType<TavgPolyRule>(await PolyRules.NewPolyRule(onvif, new XmlQualifiedName("ObjectEnters", Tavg), "Lobby"));
        var parser = ParserFor(rule);
        var drawn = new IxsarioModel();
        drawn.Regions.Add(new RegionOverlay([new Point(0, 0), new Point(2000, 0), new Point(2000, 2000)], Controls.Ixsario.Types.Primitives.ClassTypes.Person));

        // Before any edit the parser reports the camera's defaults: sensitivity 50 and duration 2.
        Assert.Equal(((int?)50, (int?)2), (parser.GetSensitivity()!.Value, parser.GetDuration()!.Value));
        // The drawn triangle is copied into the rule's region parameter before saving.
        parser.GetRoi()!.Value.SetTavgUiValues(drawn);
        var outcome = await rule.Manager.Update(drawn, parser.PolyRule!.Value, adding: true);

        Assert.True(outcome.Success, outcome.Error);
        XElement saved = camera.Rules.Single(x => (string)x.Attribute("Name") == "Lobby");
        // Sensitivity keeps its default "50", and the three points of the triangle are written.
        Assert.Equal(("50", 3), (SimpleValue(saved, "Sensitivity"), saved.Descendants(XName.Get("Point", Tt)).Count()));
    }

    [Fact]
    public async Task WelneriaZone_IsSavedFromTheTemplateReadBackAndDeleted()
    {
        var camera = new CameraModel("Welneria");
        var onvif = new CameraOnvifService(camera);
        IFirmware firmware = await CameraFactory.CreateFirmware(onvif);
        var zone = (DetectionZone)WelneriaRules.NewObjectInZoneRule(
            new NewRuleArgs(onvif, firmware, DetectionZone.RuleTypes[0], "Yard", null)).GetItems().Single();
        var drawn = new IxsarioModel();
        drawn.Regions.Add(new RegionOverlay([new Point(100, 100), new Point(900, 100), new Point(900, 900)], Controls.Ixsario.Types.Primitives.ClassTypes.Person));

        // Updated with a copy of the zone model, so the template item itself is not changed by the
        // save.
        var outcome = await zone.Manager.Update(drawn, zone.Model.Copy<DetectionZoneModel>(), adding: true);
        var read = Assert.IsType<ObjectInZoneRule>(Assert.Single(await firmware.GetRules()));
        var readZone = Assert.Single(read.Zones);
        var deleted = await readZone.Manager.Delete();

        Assert.IsType<WelneriaFirmware>(firmware);
        Assert.True(outcome.Success, outcome.Error);
        // The template is expected to write XSize as "10000"; the name and three points are read
        // back from the camera.
        Assert.Equal(("Yard", 3, "10000"), (readZone.Name, readZone.Polygon.Count, SimpleValue(camera.Rules.Single(), "XSize")));
        Assert.True(deleted);
        // After the delete the rule itself remains, with no zones in it.
        Assert.Empty(Assert.IsType<ObjectInZoneRule>(Assert.Single(await firmware.GetRules())).Zones);
    }

    [Fact]
    public async Task WelneriaZone_NamedWithXmlCharacters_IsCreatedUnderThatName()
    {
        var onvif = new CameraOnvifService(new CameraModel("Welneria"));
        IFirmware firmware = await CameraFactory.CreateFirmware(onvif);
        // A name with &, quotes and spaces must survive being placed in rule XML unchanged.
        var rule = WelneriaRules.NewObjectInZoneRule(new NewRuleArgs(onvif, firmware, DetectionZone.RuleTypes[0], "Gate & \"Yard\"", null));

        Assert.NotNull(rule);
        Assert.Equal("Gate & \"Yard\"", Assert.Single(rule.GetItems()).Name);
    }

    [Fact]
    public void NumericValues_AreWrittenAndReadTheSameInEveryCulture()
    {
        CultureInfo culture = Thread.CurrentThread.CurrentCulture;
        // de-DE writes decimals with a comma, so any culture-sensitive formatting or parsing would
        // show up as "0,7" or as wrong values.
        Thread.CurrentThread.CurrentCulture = CultureInfo.GetCultureInfo("de-DE");
        try
        {
            var info = new RuleInfo(new Config { Name = "r", Type = new XmlQualifiedName("ObjectInZone", "urn:schemas-dranetia-com:onvif:advanced_analytics:1"),
                Parameters = new ItemList { SimpleItem = [], ElementItem = [] } });
            // The value must be stored as "0.7", not the German "0,7", and read back as 0.7f.
            info.SetSimpleValue("MinimumConfidence", 0.7f);
            var range = new ParameterOptionsExtractor().GetFloatRange(
                XElement.Parse($"<tt:FloatRange xmlns:tt='{Tt}'><tt:Min>0.1</tt:Min><tt:Max>1.5</tt:Max></tt:FloatRange>"));

            Assert.Equal(("0.7", 0.7f), (info.Rule.Parameters.SimpleItem.Single().Value, info.GetSimpleValue<float>("MinimumConfidence")));
            Assert.Equal((0.1f, 1.5f), (range.Min, range.Max));
        }
        finally
        {
            // Restored in finally so later tests on this thread keep their culture even when an
            // assertion fails.
            Thread.CurrentThread.CurrentCulture = culture;
        }
    }

    [Fact]
    public async Task PolyCapability_WhoseCameraCallsFail_StillAnswersWithoutARule()
    {
        var info = new RuleInfo(new Config { Name = "r", Type = new XmlQualifiedName("ObjectEnters", Tavg), Parameters = new ItemList() });
        // A null camera service makes every camera call inside the capability fail.
        var capability = new PolyCapability(new CameraRuleArgs(null!, info));

        // Read on another task so a hang shows up as a timeout instead of blocking the test run.
        var read = Task.Run(() => capability.CurrentRule);

        // WhenAny returns the read task only if it finishes within 10 s.
        Assert.Same(read, await Task.WhenAny(read, Task.Delay(TimeSpan.FromSeconds(10))));
        Assert.Null(await read);
    }

    /// <summary>
    /// Gives a parser edit access to the very rule object the capability returned, so saving that
    /// object saves the edits.
    /// </summary>
    private static IRuleParserService ParserFor(IRuleItem rule)
    {
        var parser = Utilities.Resolve<IRuleParserService>();
        var polyRule = (NamedPolyRule)rule.Capabilities.PolyCapability.CurrentRule;
        // The Lazy returns the object captured above rather than fetching CurrentRule again.
        parser.PolyRule = new Lazy<NamedPolyRule>(() => polyRule);
        return parser;
    }

    /// <summary>
    /// Single throws when the rule holds no SimpleItem of that name or more than one, so a missing
    /// parameter fails the test.
    /// </summary>
    private static string SimpleValue(XElement rule, string name) =>
        (string)rule.Descendants(XName.Get("SimpleItem", Tt)).Single(x => (string)x.Attribute("Name") == name).Attribute("Value");
}
