using System;
using Broker.Milestone.Services.MipVersion.Types.Primitives;

namespace Broker.Milestone.Services.MipVersion
{
    /// <summary>
    /// Answers how the installed platform version compares with a release.
    /// </summary>
    public interface IMipVersionService
    {
        bool IsNewerThan(MipVersionId id);

        bool IsEqualOrNewerThan(MipVersionId id);

        bool IsEqualOrNewerThan(MipVersionId id, Action trueAction, Action falseAction);
    }
}
