/*
 * Holds one named setup result whose error list, filled by callers after construction, decides
 * whether setup succeeded.
 */
using Broker.Common.Extensions;
using System.Collections.Generic;

namespace Milestone.Accelerator.Features.Halo.Types
{
    public record HaloConfigResult
    {
        public HaloConfigResult(string name)
        {
            Name = name;
        }

        public string Name { get; }
        public List<string> Errors { get; } = new List<string>();
        /// <summary>
        /// True when Errors fails the IsValid check or holds no entries.
        /// </summary>
        public bool Success => !Errors.IsValid() || !Errors.Any();
    }
}
