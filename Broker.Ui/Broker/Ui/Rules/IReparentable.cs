/*
 * Lets an object be attached to a different parent IRule.
 */
namespace Broker.Ui.Rules
{
  internal interface IReparentable
  {
    void ReparentTo(IRule rule);
  }
}
