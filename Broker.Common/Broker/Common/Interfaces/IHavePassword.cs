/*
 * Exposes a nullable password together with a Clear method.
 */
namespace Broker.Common.Interfaces {
    public interface IHavePassword {
        string? Password { get; }

        void Clear();
    }
}
