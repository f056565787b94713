/*
 * Async setup and teardown, with a flag showing setup state.
 */
namespace Broker.Common.Interfaces {
    using System.Threading.Tasks;

    public interface IHasLifecycle {
        bool IsSetup { get; }
        Task Setup();
        Task Teardown();
    }
}
