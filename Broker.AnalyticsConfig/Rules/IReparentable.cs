/*
 * Declares one operation that attaches an implementer to a different IRule.
 */
namespace Broker.AnalyticsConfig.Rules
{
    interface IReparentable
    {
        void ReparentTo(IRule rule);
    }
}
