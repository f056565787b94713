/*
 * Start and stop hooks for an object whose work runs between its StartUp and ShutDown calls.
 */
namespace Broker.AnalyticsConfig.Types
{
  public interface IHasLifetime
  {
    void StartUp();

    void ShutDown();
  }
}
