using System;

namespace Milestone.ForensicSearch.Support
{
    /// <summary>
    /// Marks a type that is created by the host (by reflection), not by this code.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    internal sealed class UsedImplicitlyAttribute : Attribute
    {
    }
}
