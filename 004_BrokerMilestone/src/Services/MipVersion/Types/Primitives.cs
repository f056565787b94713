namespace Broker.Milestone.Services.MipVersion.Types
{
	public class Primitives
	{
		public enum MipVersionId
		{
			Unknown,
			Older,
			TwentyFourR1,
			Newer
		}
	}
}
