using System;
using System.Threading;

namespace Broker.Common.Extensions
{
    public static class CancellationTokenExtensions
    {
        /// <summary>
        /// A token that ends after the timeout when the token given can never be cancelled and the
        /// condition holds; otherwise the token given. Dispose the scope when done.
        /// </summary>
        public static CancellationScope ApplyTimeoutIfDefaultAndConditionMet(this CancellationToken self, TimeSpan timeout,
            Func<CancellationToken, bool> condition)
        {
            if (self.CanBeCanceled || !condition(self))
            {
                return new CancellationScope(self, null);
            }

            var cts = new CancellationTokenSource(timeout);
            return new CancellationScope(cts.Token, cts);
        }
    }

    public sealed class CancellationScope : IDisposable
    {
        private readonly CancellationTokenSource? _source;

        internal CancellationScope(CancellationToken token, CancellationTokenSource? source)
        {
            Token = token;
            _source = source;
        }

        public CancellationToken Token { get; }

        public void Dispose() => _source?.Dispose();
    }
}
