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

        /// <summary>
        /// The result of one device; false records it as not configured.
        /// </summary>
        public HaloConfigResult(HaloItem item, bool success)
            : this(item.Name)
        {
            Success = success;
        }

        public string Name { get; }
        public List<string> Errors { get; } = new List<string>();
        /// <summary>
        /// True when Errors fails the IsValid check or holds no entries.
        /// </summary>
        public bool Success
        {
            get => !Errors.IsValid() || !Errors.Any();
            set
            {
                Errors.Clear();
                if (!value)
                    Errors.Add($"{Name} was not configured.");
            }
        }
    }
}
