/*
 * Platform release ids; MIP24_2 has the same value as Newer.
 */
namespace Broker.Milestone.Services.MipVersion.Types
{
	namespace Primitives
	{
		public enum MipVersionId
		{
			Unknown,
			Older,
			_2023R2,
			TwentyFourR1,
			Newer,
			MIP24_2 = Newer
		}
	}
}
