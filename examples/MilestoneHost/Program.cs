// Does the host's part for the two plug-ins: creates each plug-in definition as the host does (by reflection),
// calls Init, sends the logged-on message, lists what it registered, runs one forensic search over metadata
// recorded here, and calls Close. Under Mono (no WPF) it reports the step where WPF stops it.
using System.Reflection;
using System.Threading;
using VideoOS.Platform;
using VideoOS.Platform.Data;
using VideoOS.Platform.Messaging;
using VideoOS.Platform.Search;

var server = new ServerId("XPCO", "localhost", 80, Guid.NewGuid());
var hardwareId = Guid.NewGuid();
var hardware = new Item(new FQID(server, Guid.Empty, hardwareId, FolderType.No, Kind.Hardware), "Camera hardware");
hardware.Properties["Model"] = "ONVIF camera";
hardware.Properties["Address"] = "http://127.0.0.1:8080/";
hardware.Properties["UserName"] = "admin";
hardware.Properties["Password"] = "admin";
hardware.Properties["ProductId"] = "Onvif";
var camera = new Item(new FQID(server, hardwareId, Guid.NewGuid(), FolderType.No, Kind.Camera), "Entrance");
var metadata = new Item(new FQID(server, hardwareId, Guid.NewGuid(), FolderType.No, Kind.Metadata), "Entrance metadata");
camera.Related.Add(metadata);
metadata.Related.Add(camera);
foreach (var item in new[] { hardware, camera, metadata })
    Configuration.Instance.Add(item);

// One person walking left to right across the scene for 5 s, as the recording server holds it.
var start = DateTime.UtcNow.AddMinutes(-10);
for (var i = 0; i <= 5; i++)
{
    var x = -0.8 + 0.3 * i;
    MetadataPlaybackSource.Record(metadata, start.AddSeconds(i), $@"<tt:MetadataStream xmlns:tt=""http://www.onvif.org/ver10/schema""><tt:VideoAnalytics>
<tt:Frame UtcTime=""{start.AddSeconds(i):yyyy-MM-ddTHH:mm:ss.fffZ}""><tt:Object ObjectId=""7""><tt:Appearance><tt:Shape>
<tt:BoundingBox left=""{x - 0.1:F2}"" top=""0.4"" right=""{x + 0.1:F2}"" bottom=""-0.4""/><tt:CenterOfGravity x=""{x:F2}"" y=""0""/></tt:Shape>
<tt:Class><tt:Type Likelihood=""0.9"">Human</tt:Type></tt:Class></tt:Appearance></tt:Object></tt:Frame></tt:VideoAnalytics></tt:MetadataStream>");
}

EnvironmentManager.Instance.MasterSite = new Item(new FQID(server, Guid.Empty, server.Id, FolderType.No, Kind.Server), "Site");
EnvironmentManager.Instance.EnvironmentProduct = "24.2";

Run(EnvironmentType.SmartClient, "Milestone.ForensicSearch", definition =>
{
    var agent = definition.SearchAgentPlugins.First();
    Step("search agent Init", agent.Init);
    var search = agent.CreateSearchDefinition(new SearchScope());
    search.Init();
    // The user picks the object type filter (Human and Vehicle are checked by default).
    var objectType = agent.SearchFilterCategory?.SearchFilters.FirstOrDefault(x => x.Name.StartsWith("02."));
    if (objectType != null)
        search.SearchCriteria.AddFilterValue(objectType);
    var found = 0;
    search.SearchResultsReadyEvent += (_, e) =>
    {
        foreach (var result in e.Results)
            Console.WriteLine($"  result: {result.Title} {result.BeginTime:T}-{result.EndTime:T} on {result.Item?.Name}");
        found += e.Results.Count;
    };
    Step("search", () => search.StartSearch(new SearchInput
    {
        SessionId = Guid.NewGuid(), From = start.AddMinutes(-1), To = start.AddMinutes(1), Items = new[] { camera },
        SortOrder = SearchSortOrder.TimeAscending
    }, CancellationToken.None));
    Console.WriteLine($"  {found} result(s)");
    search.Close();
    agent.Close();
});

Run(EnvironmentType.Administration, "Milestone.AnalyticsConfig", definition =>
{
    foreach (var tab in definition.TabPlugins)
        Console.WriteLine($"  tab {tab.Name} visible for camera: {tab.IsVisible(Kind.Camera, camera)}");
});

// The pano view item (Smart Client) and the accelerator's tree (Management Client): what they register.
Run(EnvironmentType.SmartClient, "Milestone.ClientViews", _ => { });
Run(EnvironmentType.Administration, "Milestone.Accelerator", _ => { });

static void Run(EnvironmentType environment, string assembly, Action<PluginDefinition> use)
{
    Console.WriteLine($"{assembly} in {environment}:");
    EnvironmentManager.Instance.EnvironmentType = environment;
    PluginDefinition definition = null;
    if (!Step("create definition", () => definition = (PluginDefinition)Activator.CreateInstance(
            PluginType(Assembly.Load(assembly)), true)))
        return;
    if (!Step("Init", definition.Init))
        return;
    Step("logged on", () => EnvironmentManager.Instance.SendMessage(new Message(MessageId.System.ApplicationLoggedOnIndication)));
    Console.WriteLine($"  {definition.Name}: view items {definition.ViewItemPlugins.Count}, settings {definition.SettingsPanelPlugins.Count}, " +
                      $"search agents {definition.SearchAgentPlugins.Count()}, search controls {definition.SearchUserControlsPlugins.Count()}, " +
                      $"tree nodes {definition.ItemNodes.Count}, tabs {definition.TabPlugins.Count}, background {definition.BackgroundPlugins.Count}");
    use(definition);
    Step("logged off", () => EnvironmentManager.Instance.SendMessage(new Message(MessageId.System.ApplicationLoggedOffIndication)));
    Step("Close", definition.Close);
}

// The plug-in's definition class, found among the types the host can load (on Mono its WPF types cannot be).
static Type PluginType(Assembly assembly)
{
    Type[] types;
    try
    {
        types = assembly.GetTypes();
    }
    catch (ReflectionTypeLoadException e)
    {
        types = e.Types.Where(x => x != null).ToArray();
    }

    return types.Single(x =>
    {
        try
        {
            return typeof(PluginDefinition).IsAssignableFrom(x) && !x.IsAbstract;
        }
        catch (TypeLoadException)
        {
            return false;
        }
    });
}

static bool Step(string name, Action action)
{
    try
    {
        action();
        Console.WriteLine($"  {name}: ok");
        return true;
    }
    catch (Exception e)
    {
        var inner = e is TargetInvocationException { InnerException: { } x } ? x : e;
        Console.WriteLine($"  {name}: stopped by {inner.GetType().Name}: {inner.Message.Split('\n')[0]}");
        return false;
    }
}
