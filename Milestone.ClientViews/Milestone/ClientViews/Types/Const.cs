namespace Milestone.ClientViews.Types;

/// <summary>
/// Identifiers the client views hand to the Smart Client.
/// </summary>
internal static class Const
{
    /// <summary>Id of the pano view item (its view item plug-in).</summary>
    public static readonly Guid PanoViewFeatureId = Guid.Parse("F202B233-FA79-48B3-A08B-E5DBC42B82BE");
}
